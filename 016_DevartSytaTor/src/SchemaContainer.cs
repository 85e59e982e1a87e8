namespace Devart.SytaTor
{
	/// <summary>
	/// A schema of a connection as DbObjectManager lists it: the folders of its objects are its
	/// children.
	/// </summary>
	public class SchemaContainer : IContainerObject
	{
		public SchemaContainer(IDataConnectionSupport connectionSupport, string name)
		{
			ConnectionSupport = connectionSupport;
			Name = name;
		}

		public IDataConnectionSupport ConnectionSupport { get; internal set; }

		public string Name { get; }

		public override string ToString() => Name;
	}
}
