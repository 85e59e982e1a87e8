using System;
using System.Xml.Serialization;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of a clob data for Oracle database.
	/// </summary>
	/// <remarks>An instance of the OracleClobGeneratorOptions class is used to set options for the generation of a clob data for Oracle database. There are various options, including length of string to generate.</remarks>
	[Serializable]
	public class OracleClobGeneratorOptions : OracleStringGeneratorOptions
	{
		/// <summary>
		/// Initializes a new instance of the OracleClobGeneratorOptions class. 
		/// </summary>
		/// <remarks>This constructor is used for debug purpose. New instance with default values is created</remarks>
		public OracleClobGeneratorOptions()
			: this(null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the OracleClobGeneratorOptions class with the specified column.
		/// </summary>
		/// <param name="container">The concrete container.</param>
		/// <param name="column">The concrete column used in data generation process.</param>
		public OracleClobGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
			// The default maximum length is applied after the base constructor, so it replaces
			// whatever length the base read from the column.
			MaxStringLenght = defaultMaxLength;
		}

		/// <summary>
		/// Returns possible string length max allowed length
		/// </summary>
		/// <param name="column">The DgColumn to get max allowed string length from</param>
		/// <returns>maximum string length allowed</returns>
		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			// The column is ignored: every CLOB column reports the same 4000-character ceiling,
			// whatever its declared size.
			const int lenght = 4000;
			return lenght;
		}
	}
}
