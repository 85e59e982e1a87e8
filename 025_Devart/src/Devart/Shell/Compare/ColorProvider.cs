using System;
using System.Drawing;
using Microsoft.Win32;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// Gives the colours the compare controls paint with, taken from the system colours, and tells
	/// when the user changes the system colour scheme.
	/// </summary>
	public class ColorProvider
	{
		/// <summary>
		/// Raised after the colours have changed; controls then read them again.
		/// </summary>
		public event EventHandler Changed;

		public ColorProvider()
		{
			SystemEvents.UserPreferenceChanged += this.OnUserPreferenceChanged;
		}

		public Color GetColor(ColorIndex index)
		{
			switch (index)
			{
				case ColorIndex.MainBackground:
					return SystemColors.Control;
				case ColorIndex.EditorBackground:
					return SystemColors.Window;
				case ColorIndex.EditorForeground:
					return SystemColors.WindowText;
				case ColorIndex.ControlBorder:
					return SystemColors.ControlDark;
				default:
					throw new ArgumentOutOfRangeException("index");
			}
		}

		/// <summary>
		/// A pen of the colour. It is a shared system pen that follows the system colour; it must
		/// not be disposed.
		/// </summary>
		public Pen GetPen(ColorIndex index)
		{
			return SystemPens.FromSystemColor(GetColor(index));
		}

		private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			if (e.Category != UserPreferenceCategory.Color)
				return;
			EventHandler handler = this.Changed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
