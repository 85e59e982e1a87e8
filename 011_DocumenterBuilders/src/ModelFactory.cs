/*
 * Builds Oracle object models for tests and turns Oracle database objects into documenter doc
 * models. ModelFactory creates a model of a given type, fills in fixed identity values and links
 * it to a server or to a schema under a server. The cluster, column and database link builders
 * each have two ways to build: an empty template whose property values are all null, and a filled
 * version read from a real model. The cluster builder hands its columns to ColumnModelBuilder and
 * its indexes to IndexDocBuilder, so nested column and index doc models are owned by the cluster's
 * doc model. None of these builders adds dependency links.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ModelBuilder;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
  /// <summary>
  /// Static helper that produces ready-linked Oracle models without a live connection.
  /// </summary>
  internal static class ModelFactory
  {
    /// <summary>
    /// Creates a TModel with a fixed root and parent UID and a UID chosen by the type's simple
    /// name. When schemaName is empty or null, the model hangs directly off a server model;
    /// otherwise it is built as model, then schema, then server. For OracleTriggerModel, args[0]
    /// must be the target name as a string and args[1] a DbObjectType; other types ignore args.
    /// </summary>
    internal static TModel CreateModel<TModel>(string name, string schemaName = null, params object[] args) where TModel : DbObjectModel
    {
      // Reflection requires TModel to have a public constructor that accepts an ObjectModelName
      // and a second argument that can be null; any other signature makes CreateInstance throw.
      TModel model = (TModel)Activator.CreateInstance(typeof(TModel), new object[2]
      {
        new ObjectModelName(null, null),
        null
      });
      model.Name = name;
      model.RootUID = "server";
      model.ParentUID = "serverUID";
      // Matches on the exact simple type name, so a type whose name is not listed keeps whatever
      // UID its constructor gave it.
      switch (typeof(TModel).Name)
      {
        case "OracleRoleModel":
          model.UID = "role";
          break;
        case "OracleProfileModel":
          model.UID = "profile";
          break;
        // Besides the UID, a user model also gets a fixed "LOCKED" account status.
        case "OracleUserModel":
          model.UID = "profile";
          (model as OracleUserModel).AccountStatus = "LOCKED";
          break;
        case "OracleFunctionModel":
          model.UID = "function";
          break;
        case "OracleMaterializedViewModel":
          model.UID = "materializedView";
          break;
        // A materialized view log's master reference takes the same name as the log itself.
        case "OracleMaterializedViewLogModel":
          model.UID = "materializedViewLog";
          (model as OracleMaterializedViewLogModel).Master = new DbObjectReference
          {
            Name = name
          };
          break;
        case "OracleObjectTypeModel":
          model.UID = "objectType";
          break;
        case "OracleProcedureModel":
          model.UID = "procedure";
          break;
        case "OraclePackageModel":
          model.UID = "package";
          break;
        case "OracleSequenceModel":
          model.UID = "sequence";
          break;
        case "OracleSynonymModel":
          model.UID = "synonym";
          break;
        case "OracleTableModel":
          model.UID = "view";
          break;
        case "OracleViewModel":
          model.UID = "view";
          break;
        // A trigger gets fixed text values, is enabled, and has the widest possible date range:
        // created at DateTime.MinValue and modified at DateTime.MaxValue.
        case "OracleTriggerModel":
          model.UID = "trigger";
          OracleTriggerModel trigger = (model as OracleTriggerModel);
          trigger.Enabled = true;
          trigger.TriggerOn = "triggedOn";
          trigger.ReferencingName = "triggerReferencingName";
          trigger.Event = "triggerEvent";
          trigger.Timing = "triggerTiming";
          trigger.WhenClause = "triggerWhenClause";
          trigger.Created = DateTime.MinValue;
          trigger.LastModified = DateTime.MaxValue;
          // The casts throw if args has fewer than two items or holds the wrong types. For
          // example, args of ("EMP", DbObjectType.Table) gives a target named EMP of type Table
          // inside a schema named "triggerSchema".
          trigger.Target = new DbObjectReference
          {
            Name = (string)args[0],
            ObjectType = ((DbObjectType)args[1]),
            Parent = new DbObjectReference
            {
              Name = "triggerSchema",
              ObjectType = DbObjectType.Schema
            }
          };
          break;
      }
      // With no schema name, the parent is a server-typed reference whose object is a bare server
      // model, and the method returns early.
      if (string.IsNullOrEmpty(schemaName))
      {
        model.Parent = new DbObjectReference
        {
          ObjectType = DbObjectType.Server
        };
        model.Parent.Object = new OracleServerModel(null);
        return model;
      }
      // The parent reference is typed as Database, but its Object is set to the schema model
      // below.
      model.Parent = new DbObjectReference
      {
        ObjectType = DbObjectType.Database
      };
      // Keeps the interface view of the same reference object, so setting Object here changes
      // model.Parent.
      IDbObjectReference schemaReference = model.Parent;
      OracleSchemaModel schema = new OracleSchemaModel(new ObjectModelName(null, null), null);
      schema.Name = schemaName;
      schema.UID = "schema";
      schema.RootUID = "server";
      schema.ParentUID = "serverUID";
      // The schema's parent must be set before the final step, which reaches through
      // model.Parent.Object.Parent; without it that chain would hit a null reference.
      schema.Parent = new DbObjectReference
      {
        ObjectType = DbObjectType.Server
      };
      schemaReference.Object = ((IDbObjectModel)schema);
      // Finishes the chain by placing a server model behind the schema's server reference.
      model.Parent.Object.Parent.Object = new OracleServerModel(null);
      return model;
    }
  }
  /// <summary>
  /// Builds documenter models for Oracle clusters. The text cache passed in is used only when the
  /// SQL script property is added.
  /// </summary>
  internal class ClusterModelBuilder : IModelBuilder, IEmptyModelBuilder
  {
    private ITextCache textCache;
    public ClusterModelBuilder(ITextCache textCache)
    {
      this.textCache = textCache;
    }
    /// <summary>
    /// Empty template: the same property keys and labels as the filled overload, all with null
    /// values, plus placeholder members for columns, indexes, the SQL script and UsedBy.
    /// </summary>
    public IDocModel Build(IDocModel owner)
    {
      DocModel docModel = new DocModel("Cluster");
      docModel.Owner = owner;
      docModel.AddProperty(new IncludableProperty("Type", null, PresentationType.Text, DocumenterSR.PropertyNameType));
      docModel.AddProperty(new IncludableProperty("IndexName", null, PresentationType.Text, OracleDocumenterSR.PropertyNameIndexName));
      docModel.AddProperty(new IncludableProperty("Compression", null, PresentationType.Text, OracleDocumenterSR.PropertyNameCompression));
      docModel.AddProperty(new IncludableProperty("ObjectBased", null, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectBased));
      docModel.AddProperty(new IncludableProperty("ObjectName", null, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectName));
      docModel.AddProperty(new IncludableProperty("ObjectOwner", null, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectOwner));
      docModel.AddProperty(new IncludableProperty("ObjectIdentifierIsPrimaryKey", null, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectIdentifierIsPrimaryKey));
      docModel.AddProperty(new IncludableProperty("Temporary", null, PresentationType.Text, OracleDocumenterSR.PropertyNameTemporary));
      docModel.AddProperty(new IncludableProperty("TemporarySession", null, PresentationType.Text, OracleDocumenterSR.PropertyNameTemporarySession));
      docModel.AddProperty(new IncludableProperty("RowMovement", null, PresentationType.Text, OracleDocumenterSR.PropertyNameRowMovement));
      docModel.AddProperty(new IncludableProperty("ReadOnly", null, PresentationType.Text, OracleDocumenterSR.PropertyNameReadOnly));
      docModel.AddProperty(new IncludableProperty("Status", null, PresentationType.Text, OracleDocumenterSR.PropertyNameStatus));
      docModel.AddProperty(new IncludableProperty("SingleTable", null, PresentationType.Text, OracleDocumenterSR.PropertyNameSingleTable));
      docModel.AddProperty(new IncludableProperty("Size", null, PresentationType.Text, OracleDocumenterSR.PropertyNameSize));
      docModel.AddProperty(new IncludableProperty("NumberOfKeys", null, PresentationType.Text, OracleDocumenterSR.PropertyNameNumberOfKeys));
      docModel.AddProperty(new IncludableProperty("HashFunction", null, PresentationType.Text, OracleDocumenterSR.PropertyNameHashFunction));
      docModel.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.Text, DocumenterSR.PropertyNameOwner));
      docModel.AddProperty(new IncludableProperty("Created", null, PresentationType.Text, DocumenterSR.PropertyNameCreated));
      docModel.AddProperty(new IncludableProperty("LastModified", null, PresentationType.Text, DocumenterSR.PropertyNameLastModified));
      docModel.AddMember(new IncludableProperty("Columns", null, PresentationType.Collection, true, DocumenterSR.PropertyNameColumns));
      docModel.AddMember(new IncludableProperty("Indexes", null, PresentationType.Collection, true, DocumenterSR.PropertyNameIndexes));
      docModel.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));
      docModel.AddMember(new IncludableProperty("UsedBy", null, PresentationType.Dependencies, true, DocumenterSR.PropertyNameUsedBy));
      return docModel;
    }
    /// <summary>
    /// Fills a cluster doc model from an OracleClusterModel; the cast throws if a different model
    /// type is passed. Property keys match the empty template, so both layouts line up.
    /// </summary>
    public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
    {
      OracleClusterModel cluster = (OracleClusterModel)model;
      DocModel docModel = new DocModel("Cluster");
      docModel.Id = cluster.UID;
      docModel.Name = cluster.Name;
      docModel.ImageId = 1034;
      docModel.Owner = owner;
      docModel.AddProperty(new IncludableProperty("Type", cluster.ClusterType, PresentationType.Text, DocumenterSR.PropertyNameType));
      docModel.AddProperty(new IncludableProperty("IndexName", cluster.IndexName, PresentationType.Text, OracleDocumenterSR.PropertyNameIndexName));
      // Compression and ReadOnly go through GetValueOrNotSupported rather than being passed
      // directly like the other values.
      docModel.AddProperty(new IncludableProperty("Compression", cluster.Compression.GetValueOrNotSupported(), PresentationType.Text, OracleDocumenterSR.PropertyNameCompression));
      docModel.AddProperty(new IncludableProperty("ObjectBased", cluster.IsObjectBased, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectBased));
      docModel.AddProperty(new IncludableProperty("ObjectName", cluster.ObjectName, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectName));
      docModel.AddProperty(new IncludableProperty("ObjectOwner", cluster.ObjectOwner, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectOwner));
      docModel.AddProperty(new IncludableProperty("ObjectIdentifierIsPrimaryKey", cluster.ObjectIdentifierIsPrimaryKey, PresentationType.Text, OracleDocumenterSR.PropertyNameObjectIdentifierIsPrimaryKey));
      docModel.AddProperty(new IncludableProperty("Temporary", cluster.IsTemporary, PresentationType.Text, OracleDocumenterSR.PropertyNameTemporary));
      docModel.AddProperty(new IncludableProperty("TemporarySession", cluster.IsTemporarySession, PresentationType.Text, OracleDocumenterSR.PropertyNameTemporarySession));
      docModel.AddProperty(new IncludableProperty("RowMovement", cluster.RowMovement, PresentationType.Text, OracleDocumenterSR.PropertyNameRowMovement));
      docModel.AddProperty(new IncludableProperty("ReadOnly", cluster.ReadOnly.GetValueOrNotSupported(), PresentationType.Text, OracleDocumenterSR.PropertyNameReadOnly));
      docModel.AddProperty(new IncludableProperty("Status", cluster.Status, PresentationType.Text, OracleDocumenterSR.PropertyNameStatus));
      docModel.AddProperty(new IncludableProperty("SingleTable", cluster.IsSingleTable, PresentationType.Text, OracleDocumenterSR.PropertyNameSingleTable));
      docModel.AddProperty(new IncludableProperty("Size", cluster.Size, PresentationType.Text, OracleDocumenterSR.PropertyNameSize));
      // The NumberOfKeys entry is filled from the cluster's HashKey.
      docModel.AddProperty(new IncludableProperty("NumberOfKeys", cluster.HashKey, PresentationType.Text, OracleDocumenterSR.PropertyNameNumberOfKeys));
      docModel.AddProperty(new IncludableProperty("HashFunction", cluster.HashFunction, PresentationType.Text, OracleDocumenterSR.PropertyNameHashFunction));
      // OwnerName stores the owner doc model itself, not a string.
      docModel.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.Text, DocumenterSR.PropertyNameOwner));
      docModel.AddProperty(new IncludableProperty("Created", cluster.CreateDate, PresentationType.Text, DocumenterSR.PropertyNameCreated));
      docModel.AddProperty(new IncludableProperty("LastModified", cluster.ModifyDate, PresentationType.Text, DocumenterSR.PropertyNameLastModified));
      ColumnModelBuilder columnBuilder = new ColumnModelBuilder();
      // Columns are built with the new doc model as their owner, so system columns are left out as
      // BuildColumns does.
      docModel.AddMember(new IncludableProperty("Columns", columnBuilder.BuildColumns(cluster.Columns, docModel), PresentationType.Collection, true, DocumenterSR.PropertyNameColumns));
      IndexDocBuilder indexBuilder = new IndexDocBuilder();
      // Only members whose type is Index are documented as indexes.
      docModel.AddMember(new IncludableProperty("Indexes", indexBuilder.BuildIndexDocs(cluster.Members.GetMembersOfType(DbObjectType.Index), docModel), PresentationType.Collection, true, DocumenterSR.PropertyNameIndexes));
      // context must not be null here, because its Container and ConnectionSupport are read to add
      // the SQL script member.
      ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, cluster, docModel);
      return docModel;
    }
    /// <summary>
    /// Clusters add no dependency links; the method does nothing.
    /// </summary>
    public void BuildDependencies(IDocModel docModel, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
    {
    }
  }
  /// <summary>
  /// Builds a doc model for each Oracle column. The cluster builder uses it through BuildColumns.
  /// </summary>
  internal class ColumnModelBuilder : IModelBuilder
  {
    /// <summary>
    /// context is not read, so BuildColumns can pass null. The model must be an OracleColumnModel,
    /// and its DataType reference must not be null.
    /// </summary>
    public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
    {
      OracleColumnModel column = (OracleColumnModel)model;
      DocModel docModel = new DocModel("Column");
      docModel.Owner = owner;
      // The Name property is expected to exist already on a new DocModel. If GetProperty returns
      // null, setting Value throws, and the cast throws if the result is not a Property.
      Property nameProperty = (Property)docModel.GetProperty("Name");
      nameProperty.Value = column.Name;
      nameProperty.Visible = true;
      // When the referenced object is not an OracleDataTypeModel, dataType is null. Length,
      // Precision and Scale then become null, while DataType still shows the reference name.
      OracleDataTypeModel dataType = column.DataType.Object as OracleDataTypeModel;
      docModel.AddProperty(new IncludableProperty("DataType", column.DataType.Name, PresentationType.Text, DocumenterSR.PropertyNameDataType));
      docModel.AddProperty(new IncludableProperty("Length", dataType?.Length, PresentationType.Text, DocumenterSR.PropertyNameLength));
      docModel.AddProperty(new IncludableProperty("Precision", dataType?.Precision, PresentationType.Text, DocumenterSR.PropertyNamePrecision));
      docModel.AddProperty(new IncludableProperty("Scale", dataType?.Scale, PresentationType.Text, DocumenterSR.PropertyNameScale));
      docModel.AddProperty(new IncludableProperty("CharUsed", column.CharUsed, PresentationType.Text, OracleDocumenterSR.PropertyNameCharUsed));
      return docModel;
    }
    public void BuildDependencies(IDocModel docModel, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
    {
    }
    /// <summary>
    /// Builds column doc models in input order and skips system columns. The list capacity is the
    /// input count, which is the most items it can end up holding. For example, three columns with
    /// one system column give a list of two.
    /// </summary>
    public IncludableList<IDocModel> BuildColumns(IList<IColumnModel> columns, IDocModel owner)
    {
      IncludableList<IDocModel> result = new IncludableList<IDocModel>(columns.Count);
      foreach (IDbObjectModel column in columns)
      {
        if (!column.IsSystem)
        {
          // The null context is acceptable because Build never reads it.
          result.Add(Build(column, owner, null));
        }
      }
      return result;
    }
  }
  /// <summary>
  /// Builds documenter models for Oracle database links, using the text cache only for the SQL
  /// script member.
  /// </summary>
  internal class DatabaseLinkModelBuilder : IModelBuilder, IEmptyModelBuilder
  {
    private ITextCache textCache;
    public DatabaseLinkModelBuilder(ITextCache textCache)
    {
      this.textCache = textCache;
    }
    /// <summary>
    /// Empty template with the same property keys as the filled overload, all with null values, and
    /// a placeholder SQL script member.
    /// </summary>
    public IDocModel Build(IDocModel owner)
    {
      DocModel docModel = new DocModel("DatabaseLink");
      docModel.Owner = owner;
      docModel.AddProperty(new IncludableProperty("OwnerName", null, PresentationType.Text, DocumenterSR.PropertyNameOwner));
      docModel.AddProperty(new IncludableProperty("ConnectTo", null, PresentationType.Text, OracleDocumenterSR.PropertyNameConnectTo));
      docModel.AddProperty(new IncludableProperty("ServiceName", null, PresentationType.Text, OracleDocumenterSR.PropertyNameServiceName));
      docModel.AddProperty(new IncludableProperty("Created", null, PresentationType.Text, DocumenterSR.PropertyNameCreated));
      docModel.AddMember(new IncludableProperty("SqlScript", null, PresentationType.SqlScript, true, DocumenterSR.PropertyNameSqlScript));
      return docModel;
    }
    /// <summary>
    /// Fills the link's doc model; the cast throws for other model types, and context must not be
    /// null because the script step reads it.
    /// </summary>
    public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
    {
      OracleDatabaseLinkModel databaseLink = (OracleDatabaseLinkModel)model;
      DocModel docModel = new DocModel("DatabaseLink");
      docModel.Id = databaseLink.UID;
      docModel.ImageId = 1035;
      docModel.Name = databaseLink.Name;
      docModel.Owner = owner;
      // As with clusters, OwnerName holds the owner doc model object.
      docModel.AddProperty(new IncludableProperty("OwnerName", owner, PresentationType.Text, DocumenterSR.PropertyNameOwner));
      docModel.AddProperty(new IncludableProperty("ConnectTo", databaseLink.ConnectTo, PresentationType.Text, OracleDocumenterSR.PropertyNameConnectTo));
      docModel.AddProperty(new IncludableProperty("ServiceName", databaseLink.ServiceName, PresentationType.Text, OracleDocumenterSR.PropertyNameServiceName));
      docModel.AddProperty(new IncludableProperty("Created", databaseLink.CreateDate, PresentationType.Text, DocumenterSR.PropertyNameCreated));
      ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, databaseLink, docModel);
      return docModel;
    }
    /// <summary>
    /// Database links add no dependency links; the method does nothing.
    /// </summary>
    public void BuildDependencies(IDocModel docModel, IDictionary<DbObjectType, IEnumerable<IDocModel>> models)
    {
    }
  }
}
