/*
 * Exposes an IPv4 address generator's lower and upper address as bindable strings that write
 * straight through to the options object.
 */
using System.ComponentModel;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of an IPv4 address generator: the range of its addresses.
	/// </summary>
	public class IP4AddressOptionsViewModel : GeneratorOptionsViewModel
	{
		public IP4AddressOptionsViewModel(IGeneratorOptions options)
			: base(options)
		{
		}

		/// <summary>
		/// Casts the base class's options on every access, so options must be an
		/// IP4AddressGeneratorOptions.
		/// </summary>
		private IP4AddressGeneratorOptions AddressOptions => (IP4AddressGeneratorOptions)options;

		[Bindable(true)]
		public string MinAddress
		{
			get => AddressOptions.MinAddress;
			set
			{
				// The value is stored as given, then the change is raised so bound editors
				// refresh.
				AddressOptions.MinAddress = value;
				OnPropertyChanged(nameof(MinAddress));
			}
		}

		[Bindable(true)]
		public string MaxAddress
		{
			get => AddressOptions.MaxAddress;
			set
			{
				AddressOptions.MaxAddress = value;
				OnPropertyChanged(nameof(MaxAddress));
			}
		}
	}
}
