using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of XML documents for Oracle XMLTYPE columns.
	/// </summary>
	[Serializable]
	public class OracleXmlGeneratorOptions : XmlGeneratorOptions
	{
		public OracleXmlGeneratorOptions()
		{
		}

		public OracleXmlGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		/// <summary>
		/// An XMLTYPE is kept as a LOB: the length the catalog gives is its locator's, so every
		/// XMLTYPE column takes documents of up to 4000 characters, as CLOB columns do.
		/// </summary>
		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			return 4000;
		}
	}
}
