using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.CompileManager.Oracle;

namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// The objects the last search found, split by status.
	/// </summary>
	internal class CompileManagerResults
	{
		public IList<CompileObject> InvalidObjects { get; } = new List<CompileObject>();

		public IList<CompileObject> ValidObjects { get; } = new List<CompileObject>();

		/// <summary>
		/// The invalid objects, then the valid ones.
		/// </summary>
		public IList<CompileObject> GetObjects()
		{
			return InvalidObjects.Concat(ValidObjects).ToList();
		}
	}
}
