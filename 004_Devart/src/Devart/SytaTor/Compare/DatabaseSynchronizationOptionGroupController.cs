using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The controller of a synchronization's options; an option of the comparison's options the
	/// group carries takes its default from them.
	/// </summary>
	public class DatabaseSynchronizationOptionGroupController : CompareOptionGroupController
	{
		public override object GetDefaultValue(object context, IOptionGroup group, string name)
		{
			if (group is DatabaseSynchronizationOptionGroup synchronization && synchronization.ComparisonOptions != null
				&& !OptionGroupDeclares(group, name))
			{
				return synchronization.ComparisonOptions.GetDefaultValue(name);
			}
			return base.GetDefaultValue(context, group, name);
		}

		/// <summary>
		/// The folder on the server the LOB files go through.
		/// </summary>
		protected string GetFileStoragePath(IOptionGroup group, object context)
		{
			return group.IsOptionSupported("FileStoragePath") ? group.GetValue<string>("FileStoragePath") : null;
		}

		private static bool OptionGroupDeclares(IOptionGroup group, string name)
		{
			return ((IOptionGroup)System.Activator.CreateInstance(group.GetType(), true)).IsOptionSupported(name);
		}
	}
}
