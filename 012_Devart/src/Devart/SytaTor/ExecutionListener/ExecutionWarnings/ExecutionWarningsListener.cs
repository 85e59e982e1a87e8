using System;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.ExecutionListener.Interfaces;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// A provider's execution listener, exported by the provider's part: before a script runs, it
	/// has the provider's IExecutionWarningsParser parse the text once for each category of the
	/// rules that are on.
	/// </summary>
	public abstract class ExecutionWarningsListener
	{
		protected ExecutionWarningsListener(Guid providerId)
		{
			ProviderId = providerId;
		}

		public Guid ProviderId { get; }

		/// <summary>
		/// What the script runner calls before it runs text on a connection of the provider: each
		/// exported listener of that provider checks the text. An ExecutionWarningException stops
		/// the run; its message names the table and the line.
		/// </summary>
		public static void BeforeExecute(Guid providerId, string text)
		{
			foreach (Type type in ServiceManager.Exports.Where(t => typeof(ExecutionWarningsListener).IsAssignableFrom(t)).ToList())
			{
				var listener = (ExecutionWarningsListener)Activator.CreateInstance(type, true);
				if (listener.ProviderId == providerId)
				{
					listener.Check(text);
				}
			}
		}

		public void Check(string text)
		{
			ExecutionWarningsOptions options = ExecutionWarningsOptions.Current;
			IExecutionWarningsParser parser = ServiceManager.GetContainer(ProviderId).Resolve<IExecutionWarningsParser>();
			foreach (Guid categoryId in options.GetDefinitions(ProviderId).Select(d => d.CategoryId).Distinct().ToList())
			{
				parser.Parse(new ParsingContext(options, ProviderId, categoryId, text));
			}
		}

		private class ParsingContext : IParsingContext
		{
			public ParsingContext(ExecutionWarningsOptions options, Guid providerId, Guid categoryId, string text)
			{
				Options = options;
				ProviderId = providerId;
				CategoryId = categoryId;
				Text = text;
			}

			public ExecutionWarningsOptions Options { get; }

			public Guid ProviderId { get; }

			public Guid CategoryId { get; }

			public string Text { get; }
		}
	}
}
