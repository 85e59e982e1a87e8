using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// One typed part of a searched name: its text, whether it is a call (with an argument list),
	/// the kinds it may name and its member modifier.
	/// </summary>
	public class NamePart
	{
		public string Text { get; set; }

		public bool IsFunction { get; set; }

		public BitSet AllowedTypes { get; set; }

		public string MemberModifier { get; set; }
	}
}
