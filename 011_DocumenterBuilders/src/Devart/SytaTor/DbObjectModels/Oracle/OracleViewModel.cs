/*
 * Keeps per-kind lists of a view's members as they change. Each column member goes into Columns,
 * and each trigger goes into Triggers once, whether it arrives as a member or as a dependency.
 * Both properties return the private lists themselves, so the hooks below and any caller holding
 * them share one list. The class also holds Oracle view attributes, a constraint and the
 * definition text.
 */
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A view. Its Columns follow its column members, its Triggers the (INSTEAD OF) triggers that
	/// come to depend on it; its query is kept in the text cache.
	/// </summary>
	public class OracleViewModel : DbObjectModel
	{
		/// <summary>
		/// Filled in the order members are added, with no duplicate check.
		/// </summary>
		private readonly List<IDbObjectModel> columns = new List<IDbObjectModel>();
		/// <summary>
		/// Fed by both OnMemberAdded and OnDependencyAdded, which is why both check Contains before
		/// adding.
		/// </summary>
		private readonly List<IDbObjectModel> triggers = new List<IDbObjectModel>();

		public OracleViewModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.View)
		{
		}

		public IList<IDbObjectModel> Columns
		{
			get
			{
				return columns;
			}
		}

		public IList<IDbObjectModel> Triggers
		{
			get
			{
				return triggers;
			}
		}

		public IList<string> OriginalColumnNames { get; } = new List<string>();

		public string Status { get; set; }

		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }

		public string Description { get; set; }

		public bool? IsEditioning { get; set; }

		public string OidText { get; set; }

		public string TypeText { get; set; }

		public string ViewType { get; set; }

		public string ViewTypeOwner { get; set; }

		public string Restrictions { get; set; }

		public OracleCheckConstraintModel Constraint { get; set; }

		private string definitionText;

		/// <summary>
		/// The source: the text cache's (SchemaSource), else the text set.
		/// </summary>
		public string DefinitionText
		{
			// Each read asks the cache again; the stored text is used when TextCache is null or
			// its lookup returns null.
			get { return TextCache?.GetText(this, OracleDbObjectExtendedProperties.SchemaSource) ?? definitionText; }
			set { definitionText = value; }
		}

		protected override void OnMemberAdded(IDbObjectModel member)
		{
			// The base hook runs first, then the member is sorted by its Type; members of any
			// other type go into neither list.
			base.OnMemberAdded(member);
			if (member.Type == DbObjectType.Column)
			{
				columns.Add(member);
			}
			else if (member.Type == DbObjectType.Trigger && !triggers.Contains(member))
			{
				triggers.Add(member);
			}
		}

		protected override void OnMemberRemoved(IDbObjectModel member)
		{
			// Mirrors OnMemberAdded for columns and triggers; List.Remove simply returns false
			// when the member is absent.
			base.OnMemberRemoved(member);
			if (member.Type == DbObjectType.Column)
			{
				columns.Remove(member);
			}
			else if (member.Type == DbObjectType.Trigger)
			{
				triggers.Remove(member);
			}
		}

		protected override void OnDependencyAdded(IDbObjectModel model)
		{
			base.OnDependencyAdded(model);
			// The Contains check keeps a trigger that is already a member from being listed twice.
			if (model.Type == DbObjectType.Trigger && !triggers.Contains(model))
			{
				triggers.Add(model);
			}
		}
	}
}
