/*
 * Extends the generic trigger with Oracle's trigger definition: its target, event and timing,
 * status, referencing name, WHEN clause, action type, update-column and follow lists, and creation
 * and change times.
 */
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleTriggerModel : TriggerModel
	{
		public OracleTriggerModel(ObjectModelName name, ILocation location)
			: base(name, location)
		{
		}

		public string DefinitionText { get; set; }

		public string TriggerOn { get; set; }

		public string Event { get; set; }

		public string Timing { get; set; }

		public string TimingObject { get; set; }

		public string Status { get; set; }

		public string ReferencingName { get; set; }

		public string WhenClause { get; set; }

		public string ActionType { get; set; }

		/// <summary>
		/// Not initialized, so it is null until set.
		/// </summary>
		public List<string> UpdateColumns { get; set; }

		public List<string> FollowTriggers { get; set; }

		public DateTime Created { get; set; }

		public DateTime LastModified { get; set; }
	}
}
