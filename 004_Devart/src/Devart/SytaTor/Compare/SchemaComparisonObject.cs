namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// An object of a schema comparison: its source and target (either null when the object is on
	/// one side only) and the state their DDL texts give.
	/// </summary>
	public class SchemaComparisonObject : IComparisonObject
	{
		public SchemaComparisonObject(ComparedObject source, ComparedObject target, ComparisonState state)
		{
			Source = source;
			Target = target;
			State = state;
			Include = state != ComparisonState.Equal;
		}

		public ComparedObject Source { get; }

		public ComparedObject Target { get; }

		public string Name => (Source ?? Target).Name;

		public string ObjectType => (Source ?? Target).ObjectType;

		public ComparisonState State { get; }

		public bool Include { get; set; }

		public string SourceDdl => Source?.Ddl;

		public string TargetDdl => Target?.Ddl;
	}
}
