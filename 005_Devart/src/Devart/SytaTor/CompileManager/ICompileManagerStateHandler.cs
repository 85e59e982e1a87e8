using Devart.SytaTor.CompileManager.Oracle;

namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// Takes each object's compile state as it changes.
	/// </summary>
	internal interface ICompileManagerStateHandler
	{
		void HandleState(CompileManagerState state);
	}
}
