namespace Devart.SytaTor
{
	/// <summary>
	/// A credential's name and value.
	/// </summary>
	internal class Credential : ICredential
	{
		private readonly string value;

		public Credential(string name, string value)
		{
			Name = name;
			this.value = value;
		}

		public string Name { get; }

		public string GetValue() => value;
	}
}
