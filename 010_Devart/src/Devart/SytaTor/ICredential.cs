namespace Devart.SytaTor
{
	/// <summary>
	/// One value a connection logs on with, by name ("User Id", "Password").
	/// </summary>
	public interface ICredential
	{
		string Name { get; }

		string GetValue();
	}
}
