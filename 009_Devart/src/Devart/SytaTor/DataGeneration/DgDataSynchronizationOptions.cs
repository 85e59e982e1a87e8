using System;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The base of a provider's population options: an option group with what is made of the
	/// population (SynchronizeType); the subclass declares the other options. Two groups of the same class are equal here; the subclass compares their values.
	/// </summary>
	[Serializable]
	public abstract class DgDataSynchronizationOptions : OptionGroupBase
	{
		[Persistent]
		public SynchronizeType SynchronizeType { get; set; }

		public override bool Equals(object obj)
		{
			return obj != null && obj.GetType() == GetType();
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
	}
}
