using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor
{
	/// <summary>
	/// How the data grids show dates and time stamps (the data comparison's rows).
	/// </summary>
	[OptionGroup(Name = "DataEditor")]
	public class DataEditorOptionGroup : OptionGroupBase
	{
		public DataEditorOptionGroup()
		{
			SetDefaults();
		}

		[Persistent, DefaultValue("yyyy-MM-dd HH:mm:ss")]
		public string DateTimeEditFormat { get; set; }

		[Persistent, DefaultValue("yyyy-MM-dd HH:mm:ss.fffffff")]
		public string TimeStampFormat { get; set; }
	}
}
