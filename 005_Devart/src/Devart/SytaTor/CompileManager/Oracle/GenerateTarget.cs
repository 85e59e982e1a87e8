/*
 * Builds a compile script: the connection's script header, two line breaks, then one statement per
 * object ending in a semicolon. Script is assigned only after the loop, so a cancellation partway
 * through leaves it unchanged.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Devart.SytaTor;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class GenerateTarget : CompileTargetBase
	{
		private readonly CompileScriptGenerator _scriptGenerator = new CompileScriptGenerator();

		private IList<CompileObject> _objects;

		public string Script { get; private set; }

		public GenerateTarget(CompileManagerModel model, IList<CompileObject> objects)
			: base(model)
		{
			_objects = objects;
		}

		protected override void Perform(CancellationToken token)
		{
			StringBuilder stringBuilder = new StringBuilder(SytaTorUtils.GenerateScriptHeader(_model.GetDataSource().GetConnection(), false));
			stringBuilder.AppendLine();
			stringBuilder.AppendLine();
			// Cancellation is checked before each statement is added.
			foreach (CompileObject item in _objects)
			{
				token.ThrowIfCancellationRequested();
				stringBuilder.Append(_scriptGenerator.BuildCompileStatement(item)).AppendLine(";");
			}
			Script = stringBuilder.ToString();
		}
	}
}
