using System;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of two sides (providers) under options; Compare fills Result.
	/// </summary>
	public interface IStorageComparison : IDisposable
	{
		IIocContainer Container { get; }

		IMetadataProvider SourceProvider { get; set; }

		IMetadataProvider TargetProvider { get; set; }

		IOptionGroup Options { get; set; }

		ComparisonResult Result { get; }

		void Compare();
	}
}
