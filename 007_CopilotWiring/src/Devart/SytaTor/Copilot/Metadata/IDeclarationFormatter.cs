using System.Collections.Generic;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// Writes declarations of a kind as the text a tool answers with.
	/// </summary>
	public interface IDeclarationFormatter
	{
		string Format(BitSet type, IEnumerable<IDeclaration> declarations);
	}
}
