using System;
using Devart.Shell;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor
{
	/// <summary>
	/// A hierarchy of a connection's objects whose refreshes read in the background: RefreshStarted
	/// as one starts, then Refreshed or AsyncError on the thread that started it.
	/// </summary>
	public interface IDataConnectionHierarchy : IHierarchy
	{
		event EventHandler<NodeEventArgs> RefreshStarted;

		event EventHandler Refreshed;

		event EventHandler<HierarchyAsyncErrorEventArgs> AsyncError;

		IDataConnectionSupport ConnectionSupport { get; }

		/// <summary>
		/// The objects read: the user's own, or all.
		/// </summary>
		SchemaType SchemaType { get; set; }

		bool IsRefreshing { get; }

		/// <summary>
		/// Forgets the nodes read.
		/// </summary>
		void ClearHierarchy();

		/// <summary>
		/// Ends the refresh running: waits for it and takes in what it read, or cancels it.
		/// </summary>
		void StopRefresh(bool wait);
	}
}
