using System.Threading;

namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// Reads the owner's objects again into its storage.
	/// </summary>
	internal abstract class Updater
	{
		protected Updater(CompileManagerDataStore owner)
		{
			Owner = owner;
		}

		protected CompileManagerDataStore Owner { get; }

		public void Update(CancellationToken token)
		{
			UpdateCore(token);
		}

		protected abstract void UpdateCore(CancellationToken token);
	}
}
