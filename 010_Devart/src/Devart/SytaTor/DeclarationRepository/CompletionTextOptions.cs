using System;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// How a declaration's name is inserted; IsDeclaringMember, a member that declares others (a
	/// record made of columns).
	/// </summary>
	[Flags]
	public enum CompletionTextOptions
	{
		None = 0,
		IsDeclaringMember = 1
	}
}
