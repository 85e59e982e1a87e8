/*
 * Holds the loaded objects and, separately, the selected ones. Both lists are created empty and
 * can be changed but not replaced from outside.
 */
using System.Collections.Generic;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileObjectCollection
	{
		public IList<CompileObject> Objects { get; private set; }

		public IList<CompileObject> SelectedObjects { get; private set; }

		public CompileObjectCollection()
		{
			Objects = new List<CompileObject>();
			SelectedObjects = new List<CompileObject>();
		}
	}
}
