using System.Drawing;
using Devart.Shell;
using Devart.Shell.Core.Collections;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;

namespace Devart.SytaTor.SqlComplete.Workspace
{
	/// <summary>
	/// What completion works on for one editor: its lines, its environment and a loader of its
	/// connection's dictionary; detects contexts at a caret and makes the features' providers.
	/// </summary>
	public class SqlCompleteWorkspace
	{
		private readonly IIocContainer container;

		public SqlCompleteWorkspace(IIocContainer container, ISqlCompleteEnvironmentDescriptor environment)
		{
			this.container = container;
			Environment = environment;
			Lines = new StringListEx();
			if (environment.ConnectionSupport != null)
			{
				Loader = container.Resolve<IDeclarationRepository>().CreateLoader(environment.ConnectionSupport);
			}
		}

		public ISqlCompleteEnvironmentDescriptor Environment { get; }

		public StringListEx Lines { get; }

		public IIncompletesStorage Loader { get; }

		public EntireContext GetContext(SqlCompleteFeature feature, Point caret, bool isSelectionExists)
		{
			var settings = new ContextHelperCreationSettings { IsSelectionExists = isSelectionExists };
			IContextHelper helper = container.Resolve<IContextHelperFactory>().CreateHelper(feature, settings);
			return helper.GetContext(Lines, caret, Environment);
		}

		/// <summary>
		/// The provider registered under the name, made with the arguments its constructor takes
		/// after the container.
		/// </summary>
		public ISqlCompleteViewModelProvider CreateProvider(string name, params object[] args)
		{
			return container.Resolve<ISqlCompleteViewModelProvider>(name, args);
		}
	}
}
