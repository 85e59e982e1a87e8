using System;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// A view model whose sequential increment is edited as days and a time.
	/// </summary>
	public interface IDateTimeSequentialDistributionViewModel
	{
		int SequentialDateValue { get; set; }

		int MinSequentialDateValue { get; }

		int MaxSequentialDateValue { get; }

		TimeSpan SequentialTimeValue { get; set; }

		bool SupportSequentialDistributionMode { get; }

		bool SupportDateSequentialDistributionMode { get; }
	}
}
