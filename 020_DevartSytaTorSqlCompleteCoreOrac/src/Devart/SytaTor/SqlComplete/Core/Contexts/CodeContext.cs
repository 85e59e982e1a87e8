using System;
using System.Collections.Generic;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A context made of type sets. The adjustments a factory registers for a context class
	/// (CodeContextsFactory.AddTypesToContext/RemoveTypesFromContext) apply at the first use of
	/// the sets, to the class and its subclasses: additions, then removals.
	/// </summary>
	public class CodeContext : ICodeContext
	{
		private BitSet typeFilter;
		private BitSet ownerTypes;
		private BitSet localOwnersTypes;
		private List<Predicate<KeywordItem>> keywordFilters = new List<Predicate<KeywordItem>>();
		private Dictionary<string, object> properties = new Dictionary<string, object>();
		private bool sharedTypesApplied;

		public CodeContext(CodeContexts id)
			: this(id, null, null, null)
		{
		}

		public CodeContext(CodeContexts id, BitSet types)
			: this(id, types, null, null)
		{
		}

		public CodeContext(CodeContexts id, BitSet types, BitSet ownerTypes)
			: this(id, types, ownerTypes, null)
		{
		}

		public CodeContext(CodeContexts id, BitSet types, BitSet ownerTypes, BitSet localOwnersTypes)
		{
			Id = id;
			typeFilter = types;
			this.ownerTypes = ownerTypes;
			this.localOwnersTypes = localOwnersTypes;
		}

		public CodeContexts Id { get; }

		public BitSet TypeFilter
		{
			get
			{
				ApplySharedTypes();
				return typeFilter ?? DeclarationType.None;
			}
		}

		public BitSet OwnerTypes
		{
			get
			{
				ApplySharedTypes();
				return ownerTypes ?? DeclarationType.None;
			}
		}

		public BitSet LocalOwnersTypes
		{
			get
			{
				ApplySharedTypes();
				return localOwnersTypes ?? DeclarationType.None;
			}
		}

		public T GetProperty<T>(string name)
		{
			object value;
			return properties.TryGetValue(name, out value) && value is T ? (T)value : default(T);
		}

		public void SetProperty(string name, object value)
		{
			properties[name] = value;
		}

		public void AddType(BitSet types, BitSet ownerTypes = null, BitSet localOwnersTypes = null, Predicate<KeywordItem> keywordFilter = null)
		{
			typeFilter = Union(typeFilter, types);
			this.ownerTypes = Union(this.ownerTypes, ownerTypes);
			this.localOwnersTypes = Union(this.localOwnersTypes, localOwnersTypes);
			if (keywordFilter != null)
			{
				keywordFilters.Add(keywordFilter);
			}
		}

		public void RemoveTypes(BitSet types, BitSet ownerTypes = null, BitSet localOwnersTypes = null)
		{
			typeFilter = Except(typeFilter, types);
			this.ownerTypes = Except(this.ownerTypes, ownerTypes);
			this.localOwnersTypes = Except(this.localOwnersTypes, localOwnersTypes);
		}

		/// <summary>
		/// A declaration is offered when its type is listed here or it can qualify a name here.
		/// </summary>
		public virtual bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters)
		{
			if (declaration == null || (object)declaration.Type == null)
			{
				return false;
			}
			return !IsEmpty(declaration.Type & Union(TypeFilter, OwnerTypes));
		}

		/// <summary>
		/// A keyword is offered when a filter added with AddType accepts it, or the context does
		/// not exclude it.
		/// </summary>
		public virtual bool IsKeywordAllowed(KeywordItem item)
		{
			ApplySharedTypes();
			foreach (Predicate<KeywordItem> filter in keywordFilters)
			{
				if (filter(item))
				{
					return true;
				}
			}
			return !ExcludeFunction(item);
		}

		public virtual object Clone()
		{
			var clone = (CodeContext)MemberwiseClone();
			CopyTo(clone);
			return clone;
		}

		/// <summary>
		/// Copies the sets, keyword filters and properties into another context.
		/// </summary>
		public void CopyTo(CodeContext target)
		{
			ApplySharedTypes();
			target.typeFilter = typeFilter;
			target.ownerTypes = ownerTypes;
			target.localOwnersTypes = localOwnersTypes;
			target.keywordFilters = new List<Predicate<KeywordItem>>(keywordFilters);
			target.properties = new Dictionary<string, object>(properties);
			target.sharedTypesApplied = true;
		}

		/// <summary>
		/// Whether a keyword is left out of this context's list. Places that name an object take no
		/// keywords.
		/// </summary>
		protected virtual bool ExcludeFunction(KeywordItem item)
		{
			return true;
		}

		internal static BitSet Union(BitSet first, BitSet second)
		{
			if (IsEmpty(first))
			{
				return second;
			}
			return IsEmpty(second) ? first : first | second;
		}

		internal static BitSet Except(BitSet set, BitSet removed)
		{
			if (IsEmpty(set) || IsEmpty(removed))
			{
				return set;
			}
			BitSet result = DeclarationType.None;
			foreach (BitSet bit in set.Split())
			{
				if (IsEmpty(bit & removed))
				{
					result = result | bit;
				}
			}
			return result;
		}

		internal static bool IsEmpty(BitSet set)
		{
			return (object)set == null || set.IsEmpty;
		}

		private void ApplySharedTypes()
		{
			if (sharedTypesApplied)
			{
				return;
			}
			sharedTypesApplied = true;
			CodeContextsFactory.ApplySharedTypes(this);
		}
	}
}
