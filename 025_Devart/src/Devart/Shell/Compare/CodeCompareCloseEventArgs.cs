using System;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// Represents a data for Close event
	/// </summary>
	public class CodeCompareCloseEventArgs : EventArgs
	{
		/// <summary>
		/// Path to the file with code comparison results
		/// </summary>
		public readonly string resultFilePath;

		/// <summary>
		/// An empty path, not null, is used when there is no result file.
		/// </summary>
		public CodeCompareCloseEventArgs()
			: this(string.Empty)
		{
		}

		public CodeCompareCloseEventArgs(string resultFilePath)
		{
			this.resultFilePath = resultFilePath;
		}

		/// <summary>
		/// Exposes the same value as the public readonly field.
		/// </summary>
		public string ResultFilePath
		{
			get { return resultFilePath; }
		}
	}
}
