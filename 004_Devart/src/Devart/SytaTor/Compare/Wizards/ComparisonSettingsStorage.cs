using System;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The settings a comparison had as its wizard started (its sides and a copy of its options),
	/// which the wizard's controller compares with those the user chose.
	/// </summary>
	public class ComparisonSettingsStorage
	{
		public IMetadataProvider SourceProvider { get; set; }

		public IMetadataProvider TargetProvider { get; set; }

		public IOptionGroup Options { get; set; }

		public void Save(IStorageComparison comparison)
		{
			SourceProvider = comparison.SourceProvider;
			TargetProvider = comparison.TargetProvider;
			Options = comparison.Options is ICloneable cloneable ? (IOptionGroup)cloneable.Clone() : comparison.Options;
		}
	}
}
