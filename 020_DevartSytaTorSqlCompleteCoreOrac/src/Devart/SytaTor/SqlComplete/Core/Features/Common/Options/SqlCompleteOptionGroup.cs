using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Options
{
	/// <summary>
	/// SQL completion options: the case of inserted keywords, identifiers and variables, and how
	/// inserted columns are qualified.
	/// </summary>
	public class SqlCompleteOptionGroup : OptionGroupBase
	{
		public SqlCompleteOptionGroup(IIocContainer container)
		{
			SetDefaults();
		}

		[Persistent, DefaultValue(TextCase.Upper)]
		public TextCase TextCase_Keyword { get; set; }

		[Persistent, DefaultValue(TextCase.AsIs)]
		public TextCase TextCase_Identifier { get; set; }

		[Persistent, DefaultValue(TextCase.AsIs)]
		public TextCase TextCase_Variable { get; set; }

		[Persistent, DefaultValue(false)]
		public bool QualifyColumnName { get; set; }

		[Persistent, DefaultValue(QualificationType.TableName)]
		public QualificationType QualificationType { get; set; }
	}
}
