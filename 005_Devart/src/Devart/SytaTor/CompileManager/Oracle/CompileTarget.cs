/*
 * Compiles each object in order on the model's connection with one shared SQL executor, and
 * reports progress to the model's state handler. Each object is reported twice through the same
 * state instance: first as Started, then as Completed or Failed. Cancellation is checked only
 * before each object begins, and it surfaces as an exception out of Perform.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Devart.SytaTor;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileTarget : CompileTargetBase
	{
		private const OutputLevel CompileOutputLevel = (OutputLevel)4;

		private IEnumerable<CompileObject> _objects;

		private readonly CompileScriptGenerator _scriptGenerator = new CompileScriptGenerator();

		public CompileTarget(CompileManagerModel model, IEnumerable<CompileObject> objects)
			: base(model)
		{
			_objects = objects;
		}

		protected override void Perform(CancellationToken token)
		{
			ISqlExecutor sqlExecutor = ServiceManager.GetContainer(_model.GetDataSource().GetConnection().Provider).Resolve<ISqlExecutor>(new object[0]);
			sqlExecutor.Name = "Compile";
			sqlExecutor.ConnectionSupport = _model.GetDataSource().GetConnection();
			sqlExecutor.ShowErrorMessages = false;
			sqlExecutor.OutputLevel = CompileOutputLevel;
			foreach (CompileObject item in _objects)
			{
				token.ThrowIfCancellationRequested();
				CompileManagerState state = new CompileManagerState();
				state.CompileObject = item;
				state.Stage = CompileStage.Initializing;
				state.Status = CompileStatus.Started;
				NotifyStateChanged(state);
				// A fresh error provider per object keeps messages from one compile out of the
				// next object's result.
				CompileErrorProvider errorProvider = new CompileErrorProvider(_model.GetDocument(), item);
				try
				{
					// The executor is reused, so its moniker, error provider and SQL are reset for
					// every object.
					sqlExecutor.Moniker = ((IDocument)_model.GetDocument()).Moniker;
					sqlExecutor.ErrorProvider = errorProvider;
					sqlExecutor.Sql = _scriptGenerator.BuildCompileStatement(item);
					sqlExecutor.Start(true);
					if (errorProvider.HasErrors)
					{
						// Errors reported through the provider fail the object without an
						// exception; their collected text becomes the error.
						state.Error = new MessageException(errorProvider.Errors);
						state.Status = CompileStatus.Failed;
						state.IsMessage = true;
					}
					else
					{
						state.Status = CompileStatus.Completed;
					}
				}
				catch (Exception ex)
				{
					state.IsMessage = ServiceManager.GetService<IErrorReportService>().IsMessageException(this, ex);
					state.Status = CompileStatus.Failed;
					state.Error = ex;
				}
				finally
				{
					NotifyStateChanged(state);
				}
				item.SetState(CompileObjectState.Processed);
			}
		}
	}
}
