using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// An entry the member list offers: a name and its kind (a DeclarationType).
	/// </summary>
	public interface ICompletionItem
	{
		string Name { get; }

		BitSet Type { get; }
	}
}
