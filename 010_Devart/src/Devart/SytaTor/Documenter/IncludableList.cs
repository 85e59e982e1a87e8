using System.Collections.Generic;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// A list shown in a document (columns, keys, …) that may be left out of it.
	/// </summary>
	public class IncludableList<T> : List<T>, IIncludable
	{
		public IncludableList(int capacity)
			: base(capacity)
		{
		}

		public bool Included { get; set; } = true;
	}
}
