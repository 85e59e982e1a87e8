/*
 * Adds DependsOn and UsedBy list properties to documentation models, based on the dependency graph
 * of database objects. Build first walks the object model and converts each supported node into an
 * IDbObject. It then asks the dependency builder registered as "Database" for their dependencies
 * and stores each edge in a DependencyCollection keyed by DocModelIdentifier. Next it flattens the
 * documentation model into lists per object type. Every model whose type is supported gets its
 * edges attached, sorted by type and name. The supported types come from groupNames, which derived
 * classes fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.Compare;
using Devart.SytaTor.DbObjects;
using Devart.Shell;

namespace Devart.SytaTor.Documenter
{
	public abstract class DependeciesBuilder : IDependenciesBuilder
	{
		IIocContainer container;
		/// <summary>
		/// Converts object model nodes into IDbObject instances that the dependency builder
		/// accepts.
		/// </summary>
		IDbObjectTransformer dbObjectCreater;
		ISchemaObjectNameConverter nameConverter;
		/// <summary>
		/// Holds keys of the form ObjectType.FullName already collected in the current Build, so an
		/// object met twice in the tree is described once.
		/// </summary>
		HashSet<string /* objectName */> diagrammedObjects;
		/// <summary>
		/// Object type names that get described and receive dependency properties. This class
		/// starts it empty and never adds to it, so without entries from a derived class nothing is
		/// described or attached.
		/// </summary>
		protected HashSet<string> groupNames;

		public DependeciesBuilder(IIocContainer container)
		{
			this.container = container;
			dbObjectCreater = container.Resolve<IDbObjectTransformer>();
			nameConverter = container.Resolve<ISchemaObjectNameConverter>();
			groupNames = new HashSet<string>();
			diagrammedObjects = new HashSet<string>();
		}

		public void Build(IDbObjectModel model, IDocModel docModel, string database,
			IDataConnectionSupport connectionSupport)
		{
			DependencyCollection<DocModelIdentifier> dependencies = BuildDependencies(model, database, connectionSupport);

			IDictionary<string, IList<IDocModel>> collections = new Dictionary<string, IList<IDocModel>>();
			ExtractCollections(collections, docModel);

			foreach (KeyValuePair<string /* ObjectType */, IList<IDocModel>> p in collections)
				foreach (IDocModel m in p.Value)
				{
					DocModelIdentifier identifier = new DocModelIdentifier(m);
					// A null result skips the model; this happens when no list exists for its type
					// or no item has the same Id.
					IDocModel docModelListItem = GetDocModelFromIdentifier(identifier, collections);

					if (docModelListItem != null)
					{
						try
						{
							if (IsSupportedDependsOn(docModelListItem.ObjectType))
							{
								IEnumerable<DocModelIdentifier> doSource = dependencies.DependsOn(identifier);
								// The property is added even when there are no edges, as an empty
								// list, so every supported model carries DependsOn.
								docModelListItem.AddMember(new IncludableProperty("DependsOn",
									doSource.Any()
										? OrderByObjectType(GetListOfDependencies(docModelListItem, doSource, collections))
										: Enumerable.Empty<object>(),
									PresentationType.List,
									true,
									DocumenterSR.PropertyNameDependsOn));
							}

							if (IsSupportedUsedBy(docModelListItem.ObjectType))
							{
								IEnumerable<DocModelIdentifier> ubSource = dependencies.UsedBy(identifier);
								docModelListItem.AddMember(new IncludableProperty("UsedBy",
									ubSource.Any()
										? OrderByObjectType(GetListOfDependencies(docModelListItem, ubSource, collections))
										: Enumerable.Empty<object>(),
									PresentationType.List,
									true,
									DocumenterSR.PropertyNameUsedBy));
							}
						}
						catch (Exception e)
						{
							throw new DocumenterException(e.Message);
						}
					}
				}
		}

		protected virtual bool IsSupportedDependsOn(string objectType)
		{
			return groupNames.Contains(objectType);
		}

		protected virtual bool IsSupportedUsedBy(string objectType)
		{
			return groupNames.Contains(objectType);
		}

		/// <summary>
		/// Visits the node before its children and recurses through the whole member tree.
		/// </summary>
		protected virtual void FillDescribedObjects(IDbObjectModel model,
			IDictionary<string, IList<IDbObject>> describedObjects, IServerInformation serverInformation)
		{
			FillDescribedObject(model, describedObjects, serverInformation);

			foreach (IDbObjectModel child in model.Members.GetMembers())
				FillDescribedObjects(child, describedObjects, serverInformation);
		}

		protected virtual void ExtractCollections(IDictionary<string, IList<IDocModel>> collections, IDocModel docModel)
		{
			DocModelUtils.ExtractCollections(collections, docModel);
		}

		/// <summary>
		/// By default only self-edges are rejected, such as an object listed as depending on
		/// itself. Overrides can also use info and the described objects to filter further.
		/// </summary>
		protected virtual bool ValidateDependency(DocModelIdentifier dependentModel, DocModelIdentifier sourceModel,
			DependencyInfo info, IDictionary<string, IList<IDbObject>> objects)
		{
			return !sourceModel.Equals(dependentModel);
		}

		protected virtual IDocModel GetDocModelFromIdentifier(DocModelIdentifier identifier,
			IDictionary<string, IList<IDocModel>> collections)
		{
			IList<IDocModel> collection;
			return !collections.TryGetValue(identifier.ObjectType, out collection)
				? null
				: collection.FirstOrDefault(m => identifier.Id == m.Id);
		}

		protected virtual IEnumerable<object> GetListOfDependencies(IDocModel model,
			IEnumerable<DocModelIdentifier> dependencies, IDictionary<string, IList<IDocModel>> collections)
		{
			return dependencies.Select(i => GetItemOfDependency(model, i, collections)).ToArray();
		}

		protected virtual bool IsSupportedObject(IDbObjectModel model, string objectType)
		{
			return groupNames.Contains(objectType);
		}

		/// <summary>
		/// Result items are either IDocModel or DocModelIdentifier, and OrderByObjectType sorts
		/// both kinds together.
		/// </summary>
		protected virtual object GetItemOfDependency(IDocModel model, DocModelIdentifier identifier,
			IDictionary<string, IList<IDocModel>> collections)
		{
			IList<IDocModel> collection;
			if (collections.TryGetValue(identifier.ObjectType, out collection))
			{
				IDocModel res = collection.FirstOrDefault(m => identifier.Id == m.Id);
				if (res != null)
					return res;
			}

			//we don't want to fail here or lose dependency
			return identifier;
		}

		protected void FillDescribedObject(IDbObjectModel model, IDictionary<string, IList<IDbObject>> describedObjects,
			IServerInformation serverInformation)
		{
			// This type string serves both as the supported-type test and as the key in the
			// described-objects dictionary.
			string type = DbObjectType.ToString(model.Type, true);
			if (!IsSupportedObject(model, type))
				return;

			IDbObject dbObject = null;
			try
			{
			dbObject = dbObjectCreater.ToDbObjectFromModel(model, serverInformation);
			}
			catch (Exception e)
			{
				throw new DocumenterException(e.Message);
			}
			// HashSet.Add returns false for a key already present, so a second object with the
			// same type and full name is dropped.
			if (!diagrammedObjects.Add(string.Format("{0}.{1}", dbObject.ObjectType, dbObject.FullName)))
				return;

			IList<IDbObject> list = null;

			if (!describedObjects.TryGetValue(type, out list))
				describedObjects[type] = list = new List<IDbObject>();

			list.Add(dbObject);
		}

		private DependencyCollection<DocModelIdentifier> BuildDependencies(IDbObjectModel model, string database,
			IDataConnectionSupport connectionInfo)
		{
			// Clearing here makes the duplicate check start fresh on every Build call on the same
			// instance.
			diagrammedObjects.Clear();
			IDictionary<string, IList<IDbObject>> describedObjects = new Dictionary<string, IList<IDbObject>>();
			FillDescribedObjects(model, describedObjects, connectionInfo.ServerInformation);

			// The builder is set up for exactly one database and for the objects just collected,
			// with status bar updates turned off.
			IDependencyBuilder builder = container.Resolve<IDependencyBuilder>("Database");
			builder.UpdateStatusBar = false;
			builder.Initialize(new[] { database }, describedObjects, connectionInfo, connectionInfo.ServerInformation, null);
			IDictionary<IDbObject, IList<DependencyInfo>> c;
			try
			{
				c = builder.BuildDependencies();
			}
			catch (Exception e)
			{
				throw new DocumenterException(e.Message);
			}
			DependencyCollection<DocModelIdentifier> collection = new DependencyCollection<DocModelIdentifier>();
			foreach (KeyValuePair<IDbObject, IList<DependencyInfo>> item in c)
			{
				DocModelIdentifier iti = new DocModelIdentifier(item.Key);
				foreach (DependencyInfo info in item.Value)
				{
					DocModelIdentifier ids = new DocModelIdentifier(info.DependsOn);
					// The edge is stored with info.DependsOn as the source and item.Key as the
					// dependent, so both DependsOn(dependent) and UsedBy(source) return it.
					if (ValidateDependency(iti, ids, info, describedObjects))
						collection.Add(ids, iti);
				}
			}

			return collection;
		}

		/// <summary>
		/// The sort key is the type followed by the name. For example, an identifier of type View
		/// named Sales gives ViewSales, and a model of type Table named Orders gives TableOrders,
		/// which sorts first. Only the concrete DocModel class is matched; other items sort by
		/// ToString.
		/// </summary>
		private IEnumerable<object> OrderByObjectType(IEnumerable<object> source)
		{
			return source.OrderBy(i =>
			{
				DocModelIdentifier id = i as DocModelIdentifier;
				if (id != null)
					return id.ObjectType + id.Name;

				DocModel m = i as DocModel;
				if (m != null)
					return m.ObjectType + m.Name;

				return i.ToString();
			});
		}
	}
}
