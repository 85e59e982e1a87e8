using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.Interfaces;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Data;
using Devart.SytaTor.Utils;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.Shell;
namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Oracle values for the shared text and BLOB limits are set once, in the static constructor
	/// below.
	/// </summary>
	[Serializable]
	public class OracleLoremIpsumGeneratorOptions: Devart.SytaTor.DataGeneration.Options.LoremIpsumGeneratorOptions //base for some types
	{

		/// <summary>
		/// Static constructor
		/// </summary>
		static OracleLoremIpsumGeneratorOptions()
		{
			// These fields are static, so from this class's first use they apply to every object
			// sharing them, not just Oracle options.
			suggestedLengthWhenToBig = 1000;
			blobMaxLength = 1000;
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public OracleLoremIpsumGeneratorOptions() : base() { }

		/// <summary>
		/// Construct Lorem Ipsum generator with column specified.
		/// </summary>
		/// <param name="column">Database column</param>
		public OracleLoremIpsumGeneratorOptions(IIocContainer container, DgColumn column) : base(container, column) { }

		/// <summary>
		/// Gets maximum string length allowed
		/// </summary>
		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			// The BLOB check needs a container; without one a BLOB column falls through to the
			// capped length below.
			if (Container != null && Container.Resolve<IDgColumnTypeHelper>().IsBlob(column.DataType))
			{
				return 4000;
			}
			int length = base.GetMaxStringAllowedLenght(column);
			// Longer columns are cut to the suggested length, e.g. a base length of 4000 becomes
			// 1000.
			if (length > suggestedLengthWhenToBig)
			{
				length = suggestedLengthWhenToBig;
			}
			return length;
		}
	}
}
