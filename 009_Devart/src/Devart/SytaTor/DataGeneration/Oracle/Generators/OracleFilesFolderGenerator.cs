/*
 * Binds FilesFolderGenerator to Oracle character and binary column types without changing its
 * behaviour; the constructor only forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// Lists text types such as VARCHAR2 and NCLOB next to binary types such as BLOB and RAW, uses
	/// .* for table and column at priority 0, and sets OracleFilesFolderGeneratorOptions as the
	/// options type.
	/// </summary>
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("RAW")]
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("LONG")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[Guid("968184A9-B027-4F1D-B12F-471210AFC509")]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Options.OracleFilesFolderGeneratorOptions))]
	public class OracleFilesFolderGenerator : FilesFolderGenerator
	{
		public OracleFilesFolderGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
