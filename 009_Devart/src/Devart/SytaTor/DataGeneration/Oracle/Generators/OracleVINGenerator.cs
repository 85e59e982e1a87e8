/*
 * Wraps the base VIN generator for Oracle under a fixed COM GUID. It declares no attributes beyond
 * the GUID and forwards its options unchanged.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;


namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[Guid("e5395d24-e5d3-4fed-8834-481e5c12ee9a")]
	public class OracleVINGenerator : VINGenerator {
		public OracleVINGenerator(IGeneratorOptions options): base(options) { }
	}
}
