using System;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Where an export has got to: what it does (Text), the step of the steps it has.
	/// </summary>
	public class SchemaExportProgressEventArgs : EventArgs
	{
		public SchemaExportProgressEventArgs(string text, int position, int count)
		{
			Text = text;
			Position = position;
			Count = count;
		}

		public string Text { get; }

		public int Position { get; }

		public int Count { get; }
	}
}
