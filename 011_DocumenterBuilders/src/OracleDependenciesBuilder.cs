/*
 * Attaches "DependsOn" and "UsedBy" lists to the Oracle documentation models of one object model.
 * Build first indexes the doc-model tree by object type and Id. It then collects dependencies from
 * table foreign keys, table and materialized-view clusters, and sequence column defaults. It also
 * collects materialized-view log masters, synonym database links, and pairs parsed from the script
 * by DependencyLoader. Every pair goes into one DependencyCollection, with the referenced item
 * passed first and the referencing doc model second. The last loop reads that collection back for
 * each indexed doc model and adds the list properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.Shell;
using Devart.Shell.Common;

namespace DocumenterBuilders
{
	internal class OracleDependenciesBuilder : IDependenciesBuilder
	{
		private IDbObjectUIDGenerator _uidGenerator;

		/// <summary>
		/// Object-type names whose doc models receive a "DependsOn" list; Trigger is only here, so
		/// triggers list what they use but get no "UsedBy".
		/// </summary>
		private static HashSet<string> _userDependencies;

		/// <summary>
		/// Object-type names whose doc models receive a "UsedBy" list; Sequence and Cluster are
		/// only here, so they show their users but no "DependsOn".
		/// </summary>
		private static HashSet<string> _objectDependencies;

		static OracleDependenciesBuilder()
		{
			_userDependencies = new HashSet<string>();
			_userDependencies.Add("Database");
			_userDependencies.Add("Table");
			_userDependencies.Add("View");
			_userDependencies.Add("MaterializedView");
			_userDependencies.Add("Procedure");
			_userDependencies.Add("Function");
			_userDependencies.Add("Package");
			_userDependencies.Add("Trigger");
			_userDependencies.Add("User");
			_userDependencies.Add("Synonym");
			_userDependencies.Add("ObjectType");
			_userDependencies.Add("CollectionType");
			_userDependencies.Add("UserTableType");
			_objectDependencies = new HashSet<string>();
			_objectDependencies.Add("Database");
			_objectDependencies.Add("Table");
			_objectDependencies.Add("View");
			_objectDependencies.Add("MaterializedView");
			_objectDependencies.Add("Procedure");
			_objectDependencies.Add("Function");
			_objectDependencies.Add("Package");
			_objectDependencies.Add("User");
			_objectDependencies.Add("Synonym");
			_objectDependencies.Add("Sequence");
			_objectDependencies.Add("ObjectType");
			_objectDependencies.Add("CollectionType");
			_objectDependencies.Add("UserTableType");
			_objectDependencies.Add("Cluster");
		}

		public OracleDependenciesBuilder(IIocContainer container)
		{
			_uidGenerator = container.Resolve<IDbObjectUIDGenerator>();
		}

		public void Build(IDbObjectModel objectModel, IDocModel docModel, string script, IDataConnectionSupport connectionSupport)
		{
			// Every lookup below goes through this index, so a doc model that is not in the tree
			// can never be a dependency endpoint.
			IDictionary<DbObjectType, IDictionary<string, IDocModel>> index = GetDocModelIndex(docModel);
			DependencyCollection<object> dependencyCollection = new DependencyCollection<object>();
			// Each section runs only when doc models of that type exist, so no table work is done
			// if tables were not documented.
			if (index.ContainsKey(Devart.SytaTor.DbObjectType.Table))
			{
				foreach (OracleTableModel item in objectModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.Table))
				{
					IDocModel docModelObject = GetDocModelObject(item, index);
					if (docModelObject == null)
					{
						continue;
					}
					// Only foreign-key constraints produce dependencies; other constraint kinds
					// are filtered out.
					System.Collections.Generic.IEnumerable<OracleForeignKeyModel> enumerable = ((System.Collections.IEnumerable)((TableModel)item).Constraints).OfType<OracleForeignKeyModel>();
					foreach (OracleForeignKeyModel item2 in enumerable)
					{
						IDocModel docModel2 = GetDocModel(((ForeignKeyModel)item2).TargetTable, index);
						if (docModel2 == null)
						{
							// A referenced object with no doc model is still listed, as a
							// name/type identifier instead of a link.
							dependencyCollection.Add((object)GetDocModelDependency(((ForeignKeyModel)item2).TargetTable), docModelObject);
						}
						else
						{
							dependencyCollection.Add(docModel2, docModelObject);
						}
					}
					// Clustered tables depend on their cluster; a cluster with an empty name is
					// treated as no cluster.
					if ((object)((OracleBaseTableModel)item).Cluster != null && !string.IsNullOrEmpty(((OracleBaseTableModel)item).Cluster.Name))
					{
						IDocModel docModel3 = GetDocModel(((OracleBaseTableModel)item).Cluster, index);
						if (docModel3 == null)
						{
							dependencyCollection.Add((object)GetDocModelDependency(((OracleBaseTableModel)item).Cluster), docModelObject);
						}
						else
						{
							dependencyCollection.Add(docModel3, docModelObject);
						}
					}
					// Columns whose default value is a sequence make the table depend on that
					// sequence.
					System.Collections.Generic.IEnumerable<IDbObjectReference> enumerable2 = ((System.Collections.IEnumerable)((TableModel)item).Columns).Cast<OracleColumnModel>().Where((OracleColumnModel c) => c.SequenceAsDefaultValue != null).Select((OracleColumnModel c) => c.SequenceAsDefaultValue);
					foreach (IDbObjectReference item3 in enumerable2)
					{
						IDocModel docModel4 = GetDocModel(item3, index);
						if (docModel4 == null)
						{
							dependencyCollection.Add((object)GetDocModelDependency(item3), docModelObject);
						}
						else
						{
							dependencyCollection.Add(docModel4, docModelObject);
						}
					}
				}
			}
			if (index.ContainsKey(Devart.SytaTor.DbObjectType.MaterializedView))
			{
				foreach (OracleMaterializedViewModel item4 in objectModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.MaterializedView))
				{
					if ((object)((OracleBaseTableModel)item4).Cluster == null || string.IsNullOrEmpty(((OracleBaseTableModel)item4).Cluster.Name))
					{
						continue;
					}
					IDocModel docModelObject2 = GetDocModelObject(item4, index);
					if (docModelObject2 != null)
					{
						IDocModel docModel5 = GetDocModel(((OracleBaseTableModel)item4).Cluster, index);
						if (docModel5 == null)
						{
							dependencyCollection.Add((object)GetDocModelDependency(((OracleBaseTableModel)item4).Cluster), docModelObject2);
						}
						else
						{
							dependencyCollection.Add(docModel5, docModelObject2);
						}
					}
				}
			}
			if (index.ContainsKey(Devart.SytaTor.DbObjectType.MaterializedViewLog))
			{
				foreach (OracleMaterializedViewLogModel item5 in objectModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.MaterializedViewLog))
				{
					// A log with an empty master name has nothing to point at and is skipped.
					if (string.IsNullOrEmpty(item5.Master.Name))
					{
						continue;
					}
					IDocModel byUID = GetByUID(((DbObjectModel)item5).Type, ((DbObjectModel)item5).UID, index);
					if (byUID != null)
					{
						IDocModel docModel6 = GetDocModel(item5.Master, index);
						if (docModel6 == null)
						{
							// An unresolved master is always labelled as a Table.
							dependencyCollection.Add((object)new DocModelIdentifier(item5.Master.Name, Devart.SytaTor.DbObjectType.ToString(Devart.SytaTor.DbObjectType.Table, true), null), byUID);
						}
						else
						{
							dependencyCollection.Add(docModel6, byUID);
						}
					}
				}
			}
			// Synonym links are resolved only when the model holds database links at all; the
			// DbLink text itself is used as the lookup UID.
			if (index.ContainsKey(Devart.SytaTor.DbObjectType.Synonym) && objectModel.Members.HasMemberOfType(Devart.SytaTor.DbObjectType.DatabaseLink))
			{
				foreach (OracleSynonymModel item6 in objectModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.Synonym))
				{
					if (!string.IsNullOrEmpty(item6.DbLink))
					{
						IDocModel docModelObject3 = GetDocModelObject(item6, index);
						if (docModelObject3 != null)
						{
							IDocModel docModelByUid = GetByUID(Devart.SytaTor.DbObjectType.DatabaseLink, item6.DbLink, index);
							if (docModelByUid == null)
							{
								dependencyCollection.Add((object)new DocModelIdentifier(item6.DbLink, Devart.SytaTor.DbObjectType.ToString(Devart.SytaTor.DbObjectType.DatabaseLink, true), null), docModelObject3);
							}
							else
							{
								dependencyCollection.Add(docModelByUid, docModelObject3);
							}
						}
					}
				}
			}
			try
			{
				// Pairs from the script are resolved by UID. A source without a doc model is
				// dropped, an unresolved target becomes an identifier, and a pair whose ends
				// resolve to the same doc model is skipped, so nothing lists itself.
				foreach (DependencyPair item7 in new DependencyLoader().GetDependencies(script, connectionSupport, _uidGenerator))
				{
					IDocModel sourceModel = FindDocModel(item7.Source, index);
					if (sourceModel == null)
					{
						continue;
					}
					IDocModel targetModel = FindDocModel(item7.Target, index);
					if (targetModel == null)
					{
						dependencyCollection.Add((object)GetEndpointDependency(item7.Target), sourceModel);
					}
					else if (targetModel != sourceModel)
					{
						dependencyCollection.Add(targetModel, sourceModel);
					}
				}
			}
			catch (Exception innerException)
			{
				// Any loader failure is rethrown as a DocumenterException that carries only the
				// original message.
				throw new DocumenterException(innerException.Message);
			}
			foreach (KeyValuePair<DbObjectType, IDictionary<string, IDocModel>> item8 in index)
			{
				foreach (IDocModel value in item8.Value.Values)
				{
					if (_userDependencies.Contains(value.ObjectType))
					{
						System.Collections.Generic.IEnumerable<object> enumerable3 = dependencyCollection.DependsOn(value);
						// Entries are sorted by type name and then object name before being stored
						// as an array.
						value.AddMember((IProperty)new IncludableProperty("DependsOn", ((System.Collections.Generic.IEnumerable<object>)ApplySortOrder(enumerable3)).ToArray(), PresentationType.List, true, DocumenterSR.PropertyNameDependsOn));
					}
					if (_objectDependencies.Contains(value.ObjectType))
					{
						System.Collections.Generic.IEnumerable<object> enumerable4 = dependencyCollection.UsedBy(value);
						value.AddMember((IProperty)new IncludableProperty("UsedBy", ((System.Collections.Generic.IEnumerable<object>)ApplySortOrder(enumerable4)).ToArray(), PresentationType.List, true, DocumenterSR.PropertyNameUsedBy));
					}
				}
			}
		}

		/// <summary>
		/// Maps each object type to a dictionary from doc-model Id to doc model; the lookups
		/// compare those Ids with object UIDs.
		/// </summary>
		public static IDictionary<DbObjectType, IDictionary<string, IDocModel>> GetDocModelIndex(IDocModel model)
		{
			Dictionary<DbObjectType, IDictionary<string, IDocModel>> dictionary = new Dictionary<DbObjectType, IDictionary<string, IDocModel>>();
			CollectDocModels(model, dictionary);
			return dictionary;
		}

		/// <summary>
		/// Walks the member properties recursively. A non-empty DocModelCollection is filed under
		/// the type of its first object, and all of its objects go into that bucket. An empty
		/// collection is descended into instead. A repeated Id makes Dictionary.Add throw.
		/// </summary>
		public static void CollectDocModels(IDocModel model, IDictionary<DbObjectType, IDictionary<string, IDocModel>> index)
		{
			foreach (IProperty member in model.Members)
			{
				if (!(member.Value is DocModelCollection docModelCollection))
				{
					continue;
				}
				IDocModel docModel = System.Linq.Enumerable.FirstOrDefault<IDocModel>(docModelCollection.Objects);
				if (docModel != null)
				{
					IDictionary<string, IDocModel> value = null;
					Devart.SytaTor.DbObjectType fromString = Devart.SytaTor.DbObjectType.FromString(docModel.ObjectType);
					if (index.ContainsKey(fromString))
					{
						value = index[fromString];
					}
					else
					{
						value = new Dictionary<string, IDocModel>();
						index.Add(fromString, value);
					}
					foreach (DocModel @object in docModelCollection.Objects)
					{
						value.Add(@object.Id, @object);
					}
				}
				else
				{
					CollectDocModels(docModelCollection, index);
				}
			}
		}

		private DocModelIdentifier GetDocModelDependency(IDbObjectReference dependency)
		{
			// Full-name parts are joined with dots, so parts "HR" and "EMP" give "HR.EMP", paired
			// with the type's display string.
			return new DocModelIdentifier(string.Join(".", (IEnumerable<string>)dependency.GetFullName()), Devart.SytaTor.DbObjectType.ToString(dependency.ObjectType, true), null);
		}

		private DocModelIdentifier GetEndpointDependency(DependencyEndpoint endpoint)
		{
			return GetDocModelDependency(endpoint.Reference);
		}

		private IDocModel GetDocModel(IDbObjectReference dependency, IDictionary<DbObjectType, IDictionary<string, IDocModel>> index)
		{
			// A resolved reference uses its object's UID; otherwise the UID is generated from the
			// reference itself, so it can match doc models of objects the reference did not
			// resolve.
			string uid = ((dependency.Object == null) ? _uidGenerator.Generate(dependency) : dependency.Object.UID);
			return GetByUID(dependency.ObjectType, uid, index);
		}

		private IDocModel GetDocModelObject(IDbObjectModel model, IDictionary<DbObjectType, IDictionary<string, IDocModel>> index)
		{
			return GetByUID(model.Type, model.UID, index);
		}

		private IDocModel FindDocModel(DependencyEndpoint endpoint, IDictionary<DbObjectType, IDictionary<string, IDocModel>> index)
		{
			// The endpoint type may combine several flags. Each single flag is tried in turn and
			// the first hit wins. Body types are mapped to their specification, because doc models
			// are indexed under ObjectType and Package.
			foreach (BitSet bit in ((BitSet)endpoint.Reference.ObjectType).Split())
			{
				DbObjectType type = (DbObjectType)bit;
				if (type == Devart.SytaTor.DbObjectType.ObjectTypeBody)
				{
					type = Devart.SytaTor.DbObjectType.ObjectType;
				}
				else if (type == Devart.SytaTor.DbObjectType.PackageBody)
				{
					type = Devart.SytaTor.DbObjectType.Package;
				}
				IDocModel found = GetByUID(type, endpoint.Uid, index);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private IDocModel GetByUID(DbObjectType type, string uid, IDictionary<DbObjectType, IDictionary<string, IDocModel>> index)
		{
			// Returns null when either the type bucket or the UID is missing.
			if (index.TryGetValue(type, out IDictionary<string, IDocModel> value) && value.TryGetValue(uid, out var value2))
			{
				return value2;
			}
			return null;
		}

		private IEnumerable<object> ApplySortOrder(IEnumerable<object> dependendies)
		{
			// The sort key is the type string followed by the name, for example "Table" + "EMP" =
			// "TableEMP", which groups entries by type and then by name; other objects sort by
			// ToString.
			return dependendies.OrderBy((object i) => ((i is DocModelIdentifier docModelIdentifier) ? (docModelIdentifier.ObjectType + docModelIdentifier.Name) : ((!(i is DocModel docModel)) ? i.ToString() : (docModel.ObjectType + docModel.Name))));
		}
	}
}
