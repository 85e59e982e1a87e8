/*
 * A settable fractional-second range, read-only allowed and default bounds beside it, and a flag
 * for whether the fraction is randomized.
 */
namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The fractional-second part of date-time values.
	/// </summary>
	public interface ITimeFractionOptions
	{
		decimal MinFraction { get; set; }

		decimal MaxFraction { get; set; }

		decimal MinAllowedFraction { get; }

		decimal MaxAllowedFraction { get; }

		decimal DefaultMinFraction { get; }

		decimal DefaultMaxFraction { get; }

		bool IsRandomizeFraction { get; set; }
	}
}
