/*
 * Wraps a string generator's options for data binding: the minimum and maximum length and the
 * characters, with each setter writing through and raising its change, plus a read-only upper
 * bound.
 */
using System.ComponentModel;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of a string generator: the lengths of its strings and their characters.
	/// </summary>
	public class StringOptionsViewModel : GeneratorOptionsViewModel
	{
		public StringOptionsViewModel(IGeneratorOptions options)
			: base(options)
		{
		}

		private StringGeneratorOptions StringOptions => (StringGeneratorOptions)options;

		/// <summary>
		/// The upper bound that StringGeneratorSettingsView reads to cap both length spinners.
		/// </summary>
		public int MaxAllowedLength => StringOptions.MaxAllowedStringLength;

		[Bindable(true)]
		public int MinLength
		{
			get => StringOptions.MinStringLength;
			set
			{
				StringOptions.MinStringLength = value;
				OnPropertyChanged(nameof(MinLength));
			}
		}

		[Bindable(true)]
		public int MaxLength
		{
			// MaxLength maps to the options' MaxStringLenght property.
			get => StringOptions.MaxStringLenght;
			set
			{
				StringOptions.MaxStringLenght = value;
				OnPropertyChanged(nameof(MaxLength));
			}
		}

		[Bindable(true)]
		public string Characters
		{
			get => StringOptions.Characters;
			set
			{
				StringOptions.Characters = value;
				OnPropertyChanged(nameof(Characters));
			}
		}
	}
}
