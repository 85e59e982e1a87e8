using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common
{
	/// <summary>
	/// A keyword offered in the member list: its token number and its text.
	/// </summary>
	public class KeywordItem : ICompletionItem
	{
		public KeywordItem(int token, string text)
		{
			Token = token;
			Text = text;
		}

		public int Token { get; }

		public string Text { get; }

		public string Name
		{
			get { return Text; }
		}

		public BitSet Type
		{
			get { return DeclarationType.Keyword; }
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
