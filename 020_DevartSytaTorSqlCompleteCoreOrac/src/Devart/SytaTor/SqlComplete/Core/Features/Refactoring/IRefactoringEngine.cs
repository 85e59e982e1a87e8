namespace Devart.SytaTor.SqlComplete.Core.Features.Refactoring
{
	/// <summary>
	/// Renames and other rewrites of a script; no rewrite is offered yet.
	/// </summary>
	public interface IRefactoringEngine
	{
	}
}
