/*
 * Limits generated string length for Oracle columns to the column's declared length, capped at
 * 1000.
 */
using System;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	using Devart.SytaTor.Data;
	using Devart.SytaTor.DataGeneration;
	using Devart.SytaTor.DataGeneration.Generators;
	using Devart.SytaTor.Interfaces;
	using Devart.Shell;
	/// <summary>
	/// String Generator options
	/// </summary>
	[Serializable()]
	public class OracleStringGeneratorOptions : Devart.SytaTor.DataGeneration.Options.StringGeneratorOptions
	{
		#region Constructors

		protected const int defaultMaxLength = 1000;

		public OracleStringGeneratorOptions()
			: this(null, null)
		{ }

		public OracleStringGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{ }

		/// <summary>
		/// Example: a declared length of 4000 gives 1000, and 50 gives 50. The column must not be
		/// null, because its DataType is read without a check.
		/// </summary>
		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			if (column.DataType.Length <= defaultMaxLength)
				return column.DataType.Length;

			return defaultMaxLength;
		}


	}
	#endregion

}
