namespace Devart.SytaTor
{
	/// <summary>
	/// What a command's instance (the explorer's selected node) stands for.
	/// </summary>
	public static class PopupProviderUtils
	{
		/// <summary>
		/// The node's object; with databaseOnly, null unless it is a database.
		/// </summary>
		public static IDbObject GetDbObject(object instance, bool databaseOnly)
		{
			IDbObject dbObject = instance as IDbObject;
			return databaseOnly && !(dbObject is IDatabase) ? null : dbObject;
		}

		/// <summary>
		/// The node's folder; with an item type, null unless the folder holds that type.
		/// </summary>
		public static IDbObjectCollection GetDbCollection(object instance, string itemType)
		{
			IDbObjectCollection collection = instance as IDbObjectCollection;
			return itemType != null && collection?.ItemType != itemType ? null : collection;
		}

		/// <summary>
		/// The connection of the node (a connection, or an object below one); with databaseOnly,
		/// null unless the node is a database.
		/// </summary>
		public static IDataConnectionSupport GetConnectionSupportByObject(object instance, bool databaseOnly)
		{
			if (databaseOnly && !(instance is IDatabase))
			{
				return null;
			}
			return instance as IDataConnectionSupport ?? (instance as IDataConnection)?.ConnectionSupport ?? (instance as IConnectionProvider)?.ConnectionSupport;
		}
	}
}
