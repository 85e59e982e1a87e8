using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Reads the schemas of a schema mapping's providers (read gives the source's and the target's),
	/// then tells how it ended (done, with the error, if any) on the main window's thread; a
	/// cancelled reading tells nothing.
	/// </summary>
	internal class SchemaDescribeOperation : Devart.Shell.Common.AsyncOperation.AsyncOperation
	{
		private readonly Func<IList<string>[]> read;

		public SchemaDescribeOperation(Func<IList<string>[]> read, Action<SchemaDescribeOperation, Exception> done) : base(ServiceManager.SyncInvoke, true)
		{
			this.read = read;
			Done += (sender, e) =>
			{
				if (!e.Cancelled)
				{
					done(this, e.Error);
				}
			};
		}

		/// <summary>
		/// The schemas read: the source's, then the target's.
		/// </summary>
		public IList<string>[] Schemas { get; private set; }

		protected override void DoWork()
		{
			Schemas = read();
		}
	}
}
