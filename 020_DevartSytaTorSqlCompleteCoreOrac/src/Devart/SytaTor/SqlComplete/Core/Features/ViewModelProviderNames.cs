/*
 * Seven string constants, one per editor feature; each value is the constant's own name followed
 * by "ViewModelProvider".
 */
namespace Devart.SytaTor.SqlComplete.Core.Features
{
	/// <summary>
	/// The names the features' view model providers are registered under.
	/// </summary>
	public static class ViewModelProviderNames
	{
		public const string MemberList = "MemberListViewModelProvider";
		/// <summary>
		/// Same text as the SmartTagViewModelProvider class name, so renaming that class does not
		/// change this key.
		/// </summary>
		public const string SmartTag = "SmartTagViewModelProvider";
		public const string Navigation = "NavigationViewModelProvider";
		public const string Highlight = "HighlightViewModelProvider";
		public const string ParameterInfo = "ParameterInfoViewModelProvider";
		public const string QuickInfo = "QuickInfoViewModelProvider";
		public const string AutoFormat = "AutoFormatViewModelProvider";
	}
}
