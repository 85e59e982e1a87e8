using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;
using Devart.SytaTor.SqlComplete.Core.Search;

namespace Devart.SytaTor.SqlComplete.Core.Features.Navigation
{
	/// <summary>
	/// Go to definition: the declaration the name at the caret means, and the path to the schema
	/// object that defines it.
	/// </summary>
	public class NavigationViewModelProvider : ISqlCompleteViewModelProvider
	{
		private readonly IIocContainer container;
		private readonly ISqlCompleteEnvironmentDescriptor environment;
		private IDeclaration current;

		public NavigationViewModelProvider(IIocContainer container, ISqlCompleteEnvironmentDescriptor environment)
		{
			this.container = container;
			this.environment = environment;
		}

		/// <summary>
		/// The declaration at the caret; null when the name there means nothing.
		/// </summary>
		public IDeclaration Declaration { get; private set; }

		public void Initialize(EntireContext context)
		{
			Declaration = null;
			if (context?.CodeContext == null || string.IsNullOrEmpty(context.Prefix))
			{
				return;
			}
			string[] names = context.InputName.Concat(new[] { context.Prefix }).ToArray();
			// A name where the context offers nothing (a statement's first word) may be any schema
			// object.
			BitSet types = context.CodeContext.TypeFilter;
			if (types == null || types.IsEmpty)
			{
				types = DeclarationType.SchemaLevelObjects;
			}
			IIncompletesStorage loader = container.Resolve<IDeclarationRepository>().CreateLoader(environment.ConnectionSupport);
			IList<IDeclaration> declarations = container.Resolve<IDeclarationResolver>(environment).FindDeclarations(names, context.Position,
				environment.LegalScopes, environment.GetDefaultOwners(context.Position), types, loader, context.CodeContext);
			Declaration = declarations.FirstOrDefault(d => string.Equals(d.Name, context.Prefix, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The path to the definition of the declaration at the caret; null when there is none
		/// or it is not a schema object or a member of one.
		/// </summary>
		public NavigationPath GetPath()
		{
			if (Declaration == null)
			{
				return null;
			}
			current = Declaration;
			return GetPathToDefinition(Declaration);
		}

		/// <summary>
		/// The path to a schema object of the owner of the declaration being navigated.
		/// </summary>
		protected NavigationPath GetPathToObject(string name, string objectType)
		{
			IDeclaration schema = GetSchema(current);
			return schema == null ? null : new NavigationPath(schema.Name, name, objectType, null);
		}

		protected virtual NavigationPath GetPathToDefinition(IDeclaration declaration)
		{
			IDeclaration owner = declaration;
			while (owner.Parent != null && owner.Parent.Type != DeclarationType.Database)
			{
				owner = owner.Parent;
			}
			if (owner.Parent == null)
			{
				return null;
			}
			NavigationPath path = GetPathToObject(owner.Name, DeclarationType.ToDbObjectConstant(owner.Type));
			if (path == null || owner == declaration)
			{
				return path;
			}
			return new NavigationPath(path.Owner, path.Name, path.ObjectType, declaration.Name);
		}

		private static IDeclaration GetSchema(IDeclaration declaration)
		{
			for (IDeclaration parent = declaration?.Parent; parent != null; parent = parent.Parent)
			{
				if (parent.Type == DeclarationType.Database)
				{
					return parent;
				}
			}
			return null;
		}
	}
}
