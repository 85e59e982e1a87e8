namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// The INMEMORY settings of a table or column; the others mean something only when InMemory
	/// is set.
	/// </summary>
	public class InMemoryObjectOptions
	{
		public bool InMemory { get; set; }

		public InMemoryCompressionTargetType InMemoryCompressionTarget { get; set; }

		public InMemoryCompressionLevelType InMemoryCompressionLevel { get; set; }

		public InMemoryPriorityType InMemoryPriority { get; set; }

		public InMemoryDistributeType InMemoryDistribute { get; set; }

		public InMemoryDuplicateType InMemoryDuplicate { get; set; }
	}
}
