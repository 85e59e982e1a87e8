/*
 * Event data of export progress: a row count fixed at creation, and a Cancel flag that a handler
 * may set.
 */
using System;

namespace Devart.SytaTor.DataExportImport.DataExport
{
	public class DataExportProgressEventArgs : EventArgs
	{
		public DataExportProgressEventArgs(int rows)
		{
			Rows = rows;
		}

		public int Rows { get; }

		public bool Cancel { get; set; }
	}
}
