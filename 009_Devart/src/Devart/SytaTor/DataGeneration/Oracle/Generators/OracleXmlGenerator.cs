/*
 * Registers the base XML generator as the primary generator for Oracle XMLTYPE columns. It is
 * flagged as a base generator, matches every table and column at priority 1, and takes its name
 * and description from the Oracle resources.
 */
using System;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgInfo(Name = "GeneratorNameXml", ResourceSource = typeof(OracleDataGeneratorSR), Description = "GeneratorDescriptionXml", IsBaseGenerator = true)]
	[DgOptionsType(typeof(OracleXmlGeneratorOptions))]
	[DgMatchPattern(Table = @".*", Column = @".*", Priority = 1)]
	[DgGeneratedType("XMLTYPE")]
	[Guid("7A1C709E-D90A-409C-A5E8-16F51C348FAD")]
	public class OracleXmlGenerator : XmlGenerator {
		/// <summary>
		/// Only forwards the options, so XML content comes from the base class.
		/// </summary>
		public OracleXmlGenerator(IGeneratorOptions options)
			: base(options) {
		}
	}
}
