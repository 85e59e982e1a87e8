using System.ComponentModel;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// What a generator's options view edits: the options' nulls (INullableOptions), unique values
	/// (IUniqueableOptions) and value distribution (IValueDistributionOptions: random by a seed, or
	/// sequential by the increment of IIncrementOptions, which GetValueDistributionView's view edits).
	/// A generator's own view model adds its options' own values.
	/// </summary>
	public class GeneratorOptionsViewModel : INotifyPropertyChanged
	{
		protected readonly IGeneratorOptions options;

		public GeneratorOptionsViewModel(IGeneratorOptions options)
		{
			this.options = options;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IGeneratorOptions Options => options;

		public IIncrementOptions IncrementOptions => options as IIncrementOptions;

		public bool SupportsNulls => options is INullableOptions;

		public bool SupportsUnique => options is IUniqueableOptions;

		public bool SupportsDistribution => options is IValueDistributionOptions;

		[Bindable(true)]
		public bool AllowNulls
		{
			get => (options as INullableOptions)?.AllowNulls ?? false;
			set
			{
				((INullableOptions)options).AllowNulls = value;
				OnPropertyChanged(nameof(AllowNulls));
			}
		}

		[Bindable(true)]
		public int NullProportion
		{
			get => (options as INullableOptions)?.NullProportion ?? 0;
			set
			{
				((INullableOptions)options).NullProportion = value;
				OnPropertyChanged(nameof(NullProportion));
			}
		}

		[Bindable(true)]
		public bool Unique
		{
			get => (options as IUniqueableOptions)?.Unique ?? false;
			set
			{
				((IUniqueableOptions)options).Unique = value;
				OnPropertyChanged(nameof(Unique));
			}
		}

		/// <summary>
		/// Sequential values (from the minimum, by the increment), else random ones by the seed.
		/// </summary>
		[Bindable(true)]
		public virtual bool SequentialDistributionMode
		{
			get => (options as IValueDistributionOptions)?.ValueDistributionMode == ValueDistributionMode.Sequential;
			set
			{
				var distribution = (IValueDistributionOptions)options;
				distribution.ValueDistributionMode = value ? ValueDistributionMode.Sequential
					: distribution.ValueDistributionMode == ValueDistributionMode.Sequential ? ValueDistributionMode.RandomBySeed : distribution.ValueDistributionMode;
				OnPropertyChanged(nameof(SequentialDistributionMode));
			}
		}

		[Bindable(true)]
		public int SeedValue
		{
			get => (options as IValueDistributionOptions)?.SeedValue ?? 0;
			set
			{
				((IValueDistributionOptions)options).SeedValue = value;
				OnPropertyChanged(nameof(SeedValue));
			}
		}

		/// <summary>
		/// The editor of the sequential increment; null when the view has none of its own.
		/// </summary>
		public virtual IValueDistributionView GetValueDistributionView()
		{
			return null;
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
