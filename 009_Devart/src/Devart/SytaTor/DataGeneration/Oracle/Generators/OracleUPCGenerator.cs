/*
 * Wraps the base UPC generator for Oracle with a fixed COM GUID. It declares no generated-type,
 * match or options attributes itself and only forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[Guid("6aa836d4-af7c-4132-a850-f191912660a7")]
	public class OracleUPCGenerator : UPCGenerator {
		public OracleUPCGenerator(IGeneratorOptions options)
			: base(options) {
		}
	}
}
