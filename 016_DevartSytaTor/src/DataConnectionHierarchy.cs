using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor
{
	/// <summary>
	/// The objects of a connection as a hierarchy (DbObjectManager's schemas, folders and objects,
	/// unless DoCreateChildren reads others). StartRefresh reads a node's children in the
	/// background on a locked connection; GetChildren reads those not read yet on the caller's
	/// thread. A node is a leaf unless its object is an IContainerObject.
	/// </summary>
	public class DataConnectionHierarchy : IDataConnectionHierarchy, IDisposable
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		private readonly SynchronizationContext context;
		private IList<Node> roots;
		private SchemaType schemaType;
		private RefreshWork refresh;
		private int syncCount;

		public DataConnectionHierarchy(IDataConnectionSupport connectionSupport)
		{
			ConnectionSupport = connectionSupport;
			schemaType = connectionSupport.SchemaType;
			context = SynchronizationContext.Current;
		}

		public event EventHandler<NodeEventArgs> RefreshStarted;

		public event EventHandler Refreshed;

		public event EventHandler<HierarchyAsyncErrorEventArgs> AsyncError;

		public event EventHandler<EventArgs<INode>> NodeDeleted;

		public IDataConnectionSupport ConnectionSupport { get; }

		public virtual SchemaType SchemaType
		{
			get => schemaType;
			set => schemaType = value;
		}

		public bool IsRefreshing => refresh != null;

		public void SetProperty(string name, object value)
		{
			properties[name] = value;
		}

		public object GetProperty(string name)
		{
			properties.TryGetValue(name, out object value);
			return value;
		}

		public void ClearHierarchy()
		{
			StopRefresh(false);
			roots = null;
		}

		/// <summary>
		/// Reads the node's children again (the roots for null), in the background unless
		/// Synchronize holds; a refresh still running is ended first.
		/// </summary>
		public void StartRefresh(INode node)
		{
			StopRefresh(true);
			Node parent = node as Node;
			var work = new RefreshWork { Node = parent, Cancellation = new CancellationTokenSource() };
			refresh = work;
			RefreshStarted?.Invoke(this, new NodeEventArgs(node));
			CancellationToken token = work.Cancellation.Token;
			object entity = parent?.NodeObject;
			work.Task = Task.Run(() => CreateChildren(entity, true, token), token);
			if (syncCount > 0 || context == null)
			{
				Complete(work, true);
				return;
			}
			work.Task.ContinueWith(t => context.Post(state => Complete(work, false), null), TaskScheduler.Default);
		}

		public void StopRefresh(bool wait)
		{
			RefreshWork work = refresh;
			if (work == null)
			{
				return;
			}
			if (!wait)
			{
				work.Cancellation.Cancel();
			}
			Complete(work, true);
		}

		public void Synchronize()
		{
			syncCount++;
		}

		public void RestoreSyncState()
		{
			if (syncCount > 0)
			{
				syncCount--;
			}
		}

		/// <summary>
		/// The node's children (the roots for null), read now when they were not.
		/// </summary>
		public IEnumerable<INode> GetChildren(INode node)
		{
			Node parent = node as Node;
			if (parent == null)
			{
				if (roots == null)
				{
					roots = CreateNodes(null, CreateChildren(null, false, CancellationToken.None));
				}
				return roots.Cast<INode>().ToList();
			}
			if (parent.IsAlwaysLeaf)
			{
				return Enumerable.Empty<INode>();
			}
			if (parent.Children == null)
			{
				parent.Children = CreateNodes(parent, CreateChildren(parent.NodeObject, false, CancellationToken.None));
			}
			return parent.Children.Cast<INode>().ToList();
		}

		/// <summary>
		/// The node of that path (display texts from a root, separated by backslashes), its
		/// ancestors' children read on the way; null when there is none.
		/// </summary>
		public INode ExpandPath(string path, bool select, bool expand, bool createChildren)
		{
			INode found = null;
			foreach (string part in (path ?? string.Empty).Split('\\'))
			{
				found = GetChildren(found).FirstOrDefault(n => n.DisplayText == part);
				if (found == null)
				{
					return null;
				}
			}
			if (createChildren)
			{
				GetChildren(found);
			}
			return found;
		}

		public void Dispose()
		{
			StopRefresh(false);
		}

		/// <summary>
		/// The children of the object (the roots for null) on the command; the command's
		/// connection is locked for the hierarchy's connection.
		/// </summary>
		protected virtual IList DoCreateChildren(IDbCommandExtension command, object entity, bool refresh, CancellationToken token)
		{
			return DbObjectManager.CreateChildren(command, entity as IContainerObject, refresh, SchemaType, token);
		}

		/// <summary>
		/// The children of the object (the roots for null) read by DoCreateChildren.
		/// </summary>
		protected IList CreateChildren(object entity, bool refresh, CancellationToken token)
		{
			var lockContext = ServiceManager.GetContainer(ConnectionSupport.Provider).Resolve<LockConnectionContext>();
			IDbConnectionExtension connection = ConnectionSupport.LockConnection(lockContext.SetDatabase(ConnectionSupport));
			try
			{
				using (IDbCommandExtension command = ConnectionSupport.CreateCommand(null))
				{
					command.Connection = connection;
					return DoCreateChildren(command, entity, refresh, token) ?? new ArrayList();
				}
			}
			finally
			{
				ConnectionSupport.UnlockConnection(connection);
			}
		}

		/// <summary>
		/// The node of the object under parent (null for a root); null leaves the object out.
		/// </summary>
		protected virtual INode CreateNode(INode parent, object entity)
		{
			if (entity is SchemaContainer schema && schema.ConnectionSupport == null)
			{
				schema.ConnectionSupport = ConnectionSupport;
			}
			return new Node(this, parent as Node, entity, GetDisplayText(entity)) { IsAlwaysLeaf = !(entity is IContainerObject) };
		}

		internal void RemoveNode(Node node, bool notify)
		{
			(node.Parent == null ? roots : node.Parent.Children)?.Remove(node);
			if (notify)
			{
				NodeDeleted?.Invoke(this, new EventArgs<INode>(node));
			}
		}

		private static string GetDisplayText(object entity)
		{
			switch (entity)
			{
				case IDbObject dbObject:
					return dbObject.Name;
				case DbObjectCollection collection:
					return collection.Name;
				default:
					return Convert.ToString(entity);
			}
		}

		private IList<Node> CreateNodes(Node parent, IList entities)
		{
			var nodes = new List<Node>();
			foreach (object entity in entities)
			{
				if (CreateNode(parent, entity) is Node node)
				{
					nodes.Add(node);
				}
			}
			return nodes;
		}

		/// <summary>
		/// Takes in what the refresh read (once, on the thread that started it) and tells the
		/// listeners; wait: the refresh is waited for here.
		/// </summary>
		private void Complete(RefreshWork work, bool wait)
		{
			if (work.Completed)
			{
				return;
			}
			if (wait)
			{
				try
				{
					work.Task.Wait();
				}
				catch (AggregateException)
				{
				}
			}
			work.Completed = true;
			if (refresh == work)
			{
				refresh = null;
			}
			if (work.Task.IsFaulted)
			{
				Exception exception = work.Task.Exception.InnerExceptions.Count == 1 ? work.Task.Exception.InnerException : work.Task.Exception;
				AsyncError?.Invoke(this, new HierarchyAsyncErrorEventArgs(work.Node, exception));
				return;
			}
			if (!work.Task.IsCanceled)
			{
				IList<Node> nodes = CreateNodes(work.Node, work.Task.Result);
				if (work.Node == null)
				{
					roots = nodes;
				}
				else
				{
					work.Node.Children = nodes;
				}
			}
			Refreshed?.Invoke(this, EventArgs.Empty);
		}

		private class RefreshWork
		{
			public Node Node;
			public CancellationTokenSource Cancellation;
			public Task<IList> Task;
			public bool Completed;
		}
	}
}
