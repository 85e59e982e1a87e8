using System.Collections.Generic;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The uid of a documentation object: its path from the root, each step "Name[ObjectType]"
	/// ("Root[Project].Servers[Servers].orcl[Server]").
	/// </summary>
	public static class UidHelper
	{
		public static string CreateUid(IDocModel model)
		{
			var steps = new List<string>();
			for (IDocModel step = model; step != null; step = step.Owner)
				steps.Insert(0, string.Format("{0}[{1}]", step.Name ?? step.Id, step.ObjectType));
			return string.Join(".", steps);
		}
	}
}
