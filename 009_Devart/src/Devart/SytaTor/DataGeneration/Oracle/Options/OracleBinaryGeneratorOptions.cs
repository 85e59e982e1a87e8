using System;
using System.Xml.Serialization;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of a sequence of binary data for Oracle database.
	/// </summary>
	/// <remarks>An instance of the OracleBinaryGeneratorOptions class is used to set options for the generation of a sequence of binary data for Oracle database. There are various options, including length of bytes to generate.</remarks>
	[Serializable]
	public class OracleBinaryGeneratorOptions : BinaryGeneratorOptions
	{
		/// <summary>
		/// Initializes a new instance of the OracleBinaryGeneratorOptions class. 
		/// </summary>
		public OracleBinaryGeneratorOptions()
		{			
		}

		/// <summary>
		/// Initializes a new instance of the OracleBinaryGeneratorOptions class with the specified column.
		/// </summary>
		/// <param name="container">The concrete container.</param>
		/// <param name="column">The concrete column used in data generation process.</param>
		public OracleBinaryGeneratorOptions(IIocContainer container, DgColumn column) : base(container, column)
		{			
			// Columns whose declared length is larger than this get a suggested length of 1000
			// bytes instead.
			suggestedLenghtWhenToBig = 1000;
		}
	}
}
