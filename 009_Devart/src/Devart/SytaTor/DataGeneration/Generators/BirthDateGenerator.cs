/*
 * Generates DateTime values for columns whose names contain "birth" or "dob", at priority 90. Each
 * value is a uniformly random day that makes the person's age today fall from MinAge to the
 * greater of MinAge and MaxAge, both inclusive. The range is measured back from today.
 */
using System;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the birth dates of people whose age today is from the options' least to their greatest.
	/// </summary>
	[DgInfo(Name = "GeneratorNameBirthDate", Description = "GeneratorDescriptionBirthDate", ResourceSource = typeof(GeneratorsSR))]
	[DgOptionsType(typeof(BirthDateGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = ".*(birth|dob).*", Priority = 90)]
	public class BirthDateGenerator : DataGenerator<DateTime>
	{
		public BirthDateGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override DateTime GenerateNextRandom(IDgContext context)
		{
			var birthOptions = (BirthDateGeneratorOptions)options;
			// The latest date is exactly MinAge years before today, so that person has just turned
			// MinAge.
			DateTime latest = DateTime.Today.AddYears(-birthOptions.MinAge);
			// The earliest date is one day after today minus (oldest age + 1) years. For example,
			// MinAge 18 and MaxAge 65 give a person who is still 65. Math.Max keeps the range
			// valid when MaxAge is below MinAge.
			DateTime earliest = DateTime.Today.AddYears(-Math.Max(birthOptions.MinAge, birthOptions.MaxAge) - 1).AddDays(1);
			// Random.Next excludes its upper bound, so the +1 lets the latest date itself be
			// drawn.
			return earliest.AddDays(Random.Next(0, (int)(latest - earliest).TotalDays + 1));
		}
	}
}
