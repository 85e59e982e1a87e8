/*
 * Adjusts the core declaration member search for Oracle. Inside instance types it hides the SELF
 * variable, and it refuses a package as local owner when a package body referencing it is already
 * one. Member lookups keep only the method and instance-type scope bits. Matched declarations get
 * extra handling for internal members, for package bodies under the block-generator smart tag, and
 * for database-level synonyms. _publicSynonyms builds up as matches arrive, so results depend on
 * match order: a PUBLIC synonym is dropped only if a same-named object under another database
 * owner was added first.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Utils;
using Devart.SytaTor.SqlComplete.Core.Search;
using Devart.Shell;
using Devart.Shell.Common;

using System;

using Devart.SytaTor.SqlComplete.Core.Features.Common;


using System.Collections.Generic;


namespace Devart.SytaTor.SqlComplete.Core.Oracle.Search
{
	internal class OracleSearchStrategy : DeclarationMembersSearchStrategy
	{
		#region Fields

		/// <summary>
		/// Matches type 102 in OracleSmartTagTextGenerator, the formatted single-stub case.
		/// </summary>
		private const int BlockGeneratorSmartTagType = 102;

		/// <summary>
		/// Holds database-level declarations whose owner is not PUBLIC and that the base handler
		/// added. It is never cleared here, so it grows for the life of the instance.
		/// </summary>
		private readonly List<IDeclaration> _publicSynonyms = new List<IDeclaration>();

		#endregion

		#region Constructor

		public OracleSearchStrategy(IIocContainer container, SearchStrategyParameters parameters)
			: base(container, parameters)
		{
		}

		#endregion

		#region DeclarationMembersSearchStrategy override

		/// <summary>
		/// In instance-type scope, a variable named SELF in any case is rejected before the base
		/// rules are checked.
		/// </summary>
		protected override bool IsDeclarationAllowed(IDeclaration declaration, IDeclarationSearchCriteria criteria)
		{
			return (!InitialScopeType.HasFlag(ScriptScopeType.InInstanceType)
				|| !IsSelfVariable(declaration)) && base.IsDeclarationAllowed(declaration, criteria);
		}

		/// <summary>
		/// True when no local owner is a package body whose referenced declaration is this exact
		/// package object, compared by reference.
		/// </summary>
		private bool ProcIsBodyReferences(IDeclaration package)
		{
			return this.GetLocalOwner((o) => o.Type == DeclarationType.PackageBody &&
				ReferenceEquals(((IDeclarationReference)o).ReferencedDeclaration, package)) == null;
		}

		/// <summary>
		/// The package check applies only when the context is exactly Package and package bodies
		/// are allowed as local owners; everything else goes to the base.
		/// </summary>
		protected override bool IsAvaliableLocalOwner(IDeclaration declaration, BitSet context)
		{
			if (context == DeclarationType.Package && (this.Parameters.AllowedLocalOwnersTypes &
				DeclarationType.PackageBody) != 0)
			{
				return ProcIsBodyReferences(declaration);
			}
			return base.IsAvaliableLocalOwner(declaration, context);
		}

		/// <summary>
		/// True unless the properties report IsRoutineDefined as supported and true. Missing
		/// properties or an unsupported flag count as not defined.
		/// </summary>
		private bool IsDelaradtion(IDeclaration member)
		{
			return member.Properties == null || !member.Properties.IsPropertySupported("IsRoutineDefined") ||
				!member.Properties.GetProperty<bool>("IsRoutineDefined");
		}

		/// <summary>
		/// Overwrites the criteria's scope filter with just the InMethod and InInstanceType bits of
		/// the initial scope. For example, InMethod plus any other flag becomes InMethod alone.
		/// </summary>
		protected override IList<IDeclaration> GetMembers(IDeclaration declaration, IDeclarationSearchCriteria criteria, IIncompletesStorage incompletesStorage)
		{
			ScriptScopeType scopeType = 0;
			if (this.InitialScopeType.HasFlag(ScriptScopeType.InMethod))
				scopeType |= ScriptScopeType.InMethod;
			if (this.InitialScopeType.HasFlag(ScriptScopeType.InInstanceType))
				scopeType |= ScriptScopeType.InInstanceType;
			criteria.ScopeTypeFilter = scopeType;
			return base.GetMembers(declaration, criteria, incompletesStorage);
		}

		protected override void MatchedDeclarationHandler(List<IDeclaration> collection, TreeBasedDeclarationSearchStrategy.DeclarationMatch declarationMatch, IIncompletesStorage incompletesStorage)
		{
			IDeclaration declaration = declarationMatch.Declaration;
			// For an internal member below the root, the node is replaced by a clone that also
			// allows functions. The old node's children are added to the clone so the subtree is
			// kept.
			if ((DeclarationType.InternalMember & declarationMatch.Declaration.Type) != 0 &&
				declarationMatch.Node.Parent != null)
			{
				SearchTreeNode oldNode = declarationMatch.Node;
				declarationMatch.Node = (SearchTreeNode)oldNode.Clone();
				declarationMatch.Node.MembersTypeFilter |= DbObjectType.Function;
				if (oldNode.Children != null)
				{
					foreach (SearchTreeNode child in oldNode.Children)
					{
						declarationMatch.Node.Add(child);
					}
				}
			}
			// Under the block-generator tag, a package body yields its members of the code
			// context's types: first their nested same-type members, then the member itself, each
			// only if not marked as defined. It returns without calling the base handler, so no
			// synonym tracking happens here.
			if (SqlCompleteExtensionUtils.GetSmartTagType(this.Parameters.CodeContext) == BlockGeneratorSmartTagType &&
				declaration.Type == DeclarationType.PackageBody)
			{
				foreach (ICompositeDeclaration member in ((ICompositeDeclaration)declaration).Members.GetMembersByMask(this.Parameters.CodeContext.TypeFilter))
				{
					foreach (IDeclaration innerMember in member.Members.GetMembersOfType(((IDeclaration)member).Type))
					{
						if (this.IsDelaradtion(innerMember))
							collection.Add(innerMember);
					}
					if (this.IsDelaradtion((IDeclaration)member))
						collection.Add((IDeclaration)member);
				}
				return;
			}
			// A PUBLIC synonym is skipped when a same-named declaration, compared
			// case-insensitively, is already recorded.
			if (this.IsPublicSynonym(declaration) && this._publicSynonyms.Exists(decl => string.Compare(decl.Name, declaration.Name, true) == 0))
			{
				return;
			}
			// Comparing counts shows whether the base handler actually added anything for this
			// match.
			int oldCount = collection.Count;
			base.MatchedDeclarationHandler(collection, declarationMatch, incompletesStorage);
			if (oldCount != collection.Count && this.IsOwnerIsDatabase(declaration))
			{
				// Only owners other than PUBLIC are recorded, so PUBLIC synonyms never block each
				// other.
				if (string.Compare(declaration.Parent.Name, "PUBLIC", true) != 0)
					this._publicSynonyms.Add(declaration);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Adds procedures to what the base allows on the stack.
		/// </summary>
		protected override BitSet StackAllowedFilters
		{
			get
			{
				return base.StackAllowedFilters | DeclarationType.Procedure;
			}
		}

		/// <summary>
		/// Widens instance member filters with database, internal member, parameter, package and
		/// sequence types.
		/// </summary>
		protected override BitSet InstanceAllowedMemberFilters
		{
			get
			{
				return base.InstanceAllowedMemberFilters | DeclarationType.Database |
					DeclarationType.InternalMember | DeclarationType.Parameter | DeclarationType.Package |
					DeclarationType.Sequence;
			}
		}

		#endregion

		#region Helpers methods

		private bool IsSelfVariable(IDeclaration decl)
		{
			return decl.Type == DeclarationType.Variable && string.Compare(decl.Name, "SELF", true) == 0;
		}

		private bool IsPublicSynonym(IDeclaration decl)
		{
			return IsOwnerIsDatabase(decl) && decl.Type == DeclarationType.Synonym &&
				string.Compare(decl.Parent.Name, "PUBLIC", true) == 0;
		}

		/// <summary>
		/// A declaration without a parent is never treated as database-owned.
		/// </summary>
		private bool IsOwnerIsDatabase(IDeclaration decl)
		{
			IDeclaration parent = decl.Parent;
			return parent != null && parent.Type == DeclarationType.Database;
		}

		#endregion
	}
}
