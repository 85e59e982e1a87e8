/*
 * Registers the base twaddle text generator for Oracle CHAR, NCHAR, VARCHAR, VARCHAR2, NVARCHAR2,
 * CLOB, NCLOB and LONG columns. It matches any table and column at priority 0 and uses Oracle
 * twaddle options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgOptionsType(typeof(OracleTwaddleGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("NVARCHAR2")]
	[Guid("b1c807d1-8e78-4fe9-9c94-49d72d2d9498")]
	public class OracleTwaddleGenerator : TwaddleGenerator {
		/// <summary>
		/// Only forwards the options, so all text generation comes from the base class.
		/// </summary>
		public OracleTwaddleGenerator(IGeneratorOptions options)
			: base(options) {
		}
	}
}
