/*
 * Base for work run against the compile manager model. Execute runs the subclass's Perform, and
 * NotifyStateChanged forwards states to the model's handler when one is set.
 */
using System.Threading;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal abstract class CompileTargetBase
	{
		protected CompileManagerModel _model;

		protected abstract void Perform(CancellationToken token);

		public CompileTargetBase(CompileManagerModel model)
		{
			_model = model;
		}

		public void Execute(CancellationToken token)
		{
			Perform(token);
		}

		protected void NotifyStateChanged(CompileManagerState state)
		{
			if (_model.GetStateHandler() != null)
			{
				_model.GetStateHandler().HandleState(state);
			}
		}
	}
}
