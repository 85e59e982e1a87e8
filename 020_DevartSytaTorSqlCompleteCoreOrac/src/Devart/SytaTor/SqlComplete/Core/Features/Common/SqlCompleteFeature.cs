namespace Devart.SytaTor.SqlComplete.Core.Features.Common
{
	/// <summary>
	/// The completion features a context helper is made for.
	/// </summary>
	public enum SqlCompleteFeature
	{
		CompletionProposal,
		ParameterInfo,
		QuickInfo,
		Navigation,
		SmartTag,
		Highlight
	}
}
