using System;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// Base of the option sets used when comparing or merging; it tells listeners when an option
	/// changes and copies options from another set.
	/// </summary>
	public abstract class CompareOptionsBase
	{
		/// <summary>
		/// Raised after an option has taken a new value.
		/// </summary>
		public event EventHandler OptionChanged;

		/// <summary>
		/// Copies the options of other into this set; OptionChanged is raised for each option that
		/// changes.
		/// </summary>
		public void Assign(CompareOptionsBase other)
		{
			AssignInternal(other);
		}

		/// <summary>
		/// Derived sets copy their own options here after calling the base.
		/// </summary>
		protected virtual void AssignInternal(CompareOptionsBase other)
		{
		}

		protected virtual void OnOptionChanged()
		{
			EventHandler handler = OptionChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
