using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A stored code object (procedure, function, package, object type, or a body of one); its
	/// source is kept in the text cache.
	/// </summary>
	public abstract class OracleSourceObjectModel : DbObjectModel
	{
		protected OracleSourceObjectModel(ObjectModelName name, ILocation location, DbObjectType type)
			: base(name, location, type)
		{
		}

		public string Status { get; set; }

		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }

		public bool IsWrapped
		{
			get { return Properties.GetProperty<bool>(OracleObjectKey.IsWrapped); }
			set { Properties.SetProperty(OracleObjectKey.IsWrapped, value); }
		}

		public string Overload { get; set; }

		private string definitionText;

		/// <summary>
		/// The source: the text cache's (SchemaSource), else the text set.
		/// </summary>
		public string DefinitionText
		{
			get { return TextCache?.GetText(this, OracleDbObjectExtendedProperties.SchemaSource) ?? definitionText; }
			set { definitionText = value; }
		}
	}
}
