using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The base of the comparison's and synchronization's option controllers: each option shown
	/// and enabled when the group has it, named and described by the group, edited in place.
	/// </summary>
	public abstract class CompareOptionGroupController : OptionGroupController, IOptionGroupController
	{
		public virtual string GetName(object context, IOptionGroup group, string name)
		{
			return null;
		}

		public virtual string GetDisplayText(object context, IOptionGroup group, string name)
		{
			return null;
		}

		public virtual string GetDescription(object context, IOptionGroup group, string name)
		{
			return null;
		}

		public virtual bool HasSpecialEditor(object context, IOptionGroup group, string name)
		{
			return false;
		}

		public virtual bool SetValue(object context, IOptionGroup group, string name, object value, IList<string> optionsToRefresh)
		{
			group.SetValue(name, value);
			return true;
		}

		public virtual bool Edit(object context, IOptionGroup group, string name, IList<string> optionsToRefresh)
		{
			return false;
		}

		public virtual bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, IList<string> optionsToRefresh)
		{
			return true;
		}

		/// <summary>
		/// The side the context (a comparison or a synchronization) changes: its target, or the
		/// source of a synchronization the other way; null for another context.
		/// </summary>
		protected IMetadataProvider GetMetadataProvider(object context)
		{
			switch (context)
			{
				case IDataSynchronization data:
					return data.SourceToTargetDirection ? data.TargetProvider : data.SourceProvider;
				case SchemaSynchronization schema:
					return schema.DestinationProvider;
				case IStorageComparison comparison:
					return comparison.TargetProvider;
				default:
					return null;
			}
		}
	}
}
