/*
 * Drives the Oracle source/target panel and keeps a schema-mapping grid, added below the inherited
 * layout, in step with both destinations. Each destination property change goes through
 * OnDestinationControlPropertyChanged. It filters out states where no mapping can be built,
 * replaces stale metadata providers on Comparison, and then either starts a schema describe on
 * SchemaMapping or reloads the grid. The describe's result arrives through the handlers that the
 * SchemaMapping setter attaches; they pick default schemas, merge pairs saved by a swap, and load
 * the grid. A swap reverses the included pairs, saves them in currentMapping, and replays a
 * Connection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Snapshot;
using Devart.SytaTor.UI;
using Devart.SytaTor.Utils;
using Devart.SytaTor.VersionControl;
using Devart.Shell;
using Devart.Shell.Integration.VisualStudio;
using Devart.Windows.Forms;
using Devart.Windows.Forms.Data;

using Devart.SytaTor.Compare.MetadataProviders;

namespace Devart.SytaTor.Controls
{
	public class OracleSourceTargetControl : SourceTargetControl
	{
		#region Private Constants and Fields

		/// <summary>
		/// Compared case-insensitively in IsSysSchema; a default schema that matches either name
		/// stops both default schemas from being recorded after a describe.
		/// </summary>
		private static readonly string SysSchema = "SYS";
		private static readonly string SystemSchema = "SYSTEM";

		#endregion

		#region Constructor
		
		public OracleSourceTargetControl(StorageTypes types, IIocContainer container) : base(types, container)
		{
			InitializeComponent();
			// Must come after InitializeComponent, which is where the mapping grid is created.
			SchemaMappingControl.SetExcludeList(Constants.ExcludeSchemaList);
		}

		#endregion

		#region Private Fields
		/// <summary>
		/// True only while OnSwapClick runs. It forces schemaMapMode, so property changes raised by
		/// the base swap return early, and it stops a ServerType change from clearing the mapping.
		/// </summary>
		private bool swap;
		private ISchemaMapping schemaMapping;
		/// <summary>
		/// Passed to MapSchemas after a describe; AddToSchemaMap merges the saved swap pairs only
		/// while it is false, and OnSwapClick resets it to false.
		/// </summary>
		private bool tmpSchemaMap;
		/// <summary>
		/// Included pairs captured after a swap. MappingChanged takes them into account, and
		/// AddToSchemaMap merges them into the next describe result and then sets this to null.
		/// </summary>
		private List<SchemaMappingObject> currentMapping;
		private Devart.SytaTor.Compare.Oracle.SchemaMappingControl oracleSchemaMappingControl;
		private IStorageComparison comparison;
		private IOptionGroup options;
		internal Devart.SytaTor.Compare.Oracle.SchemaMappingControl SchemaMappingControl
		{
			get { return oracleSchemaMappingControl; }
			set { oracleSchemaMappingControl = value; }
		}
		#endregion

		#region IDisposable override

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (SchemaMapping != null)
				{
					// Aborts a running describe first; setting the property to null afterwards
					// detaches both event handlers.
					if (SchemaMapping.DescribeInProgress)
					{	
						SchemaMapping.AbortDescribe();
					}	
						
					SchemaMapping = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		
		#region Properties
		
		public ISchemaMapping SchemaMapping
		{
			get
			{
				return schemaMapping;
			}
			// Moves the describe handlers from the old instance to the new one, so only the
			// current mapping's events reach this control; assigning null only detaches them.
			set
			{
				if (schemaMapping != null)
				{
					schemaMapping.DescribeSucceeded -= OnSchemaMappingDescribeSucceeded;
					schemaMapping.DescribeFailed -= OnSchemaMappingDescribeFailed;
				}

				schemaMapping = value;

				if (schemaMapping != null)
				{
					schemaMapping.DescribeSucceeded += OnSchemaMappingDescribeSucceeded;
					schemaMapping.DescribeFailed += OnSchemaMappingDescribeFailed;					
				}
			}
		}

		public IStorageComparison Comparison
		{
			get
			{
				return comparison;
			}
			set
			{
				comparison = value;
			}
		}

		public override bool MappingChanged
		{
			get
			{
				if (SchemaMappingControl == null) 
					return base.MappingChanged;

				// && binds tighter than ||: the result is true when the base reports a change
				// while swap pairs are pending in currentMapping, or whenever the grid itself has
				// pending edits.
				return base.MappingChanged && currentMapping != null || SchemaMappingControl.HasPendingChanges();
			}
		}

		public IOptionGroup Options
		{
			get
			{
				return options;
			}
			set
			{
				options = value;
			}
		}

		#endregion

		#region Methods

		public void AcceptChanges()
		{
			if (SchemaMappingControl != null)
			{
				SchemaMappingControl.AcceptChanges2();
			}
		}
		public void SetTargetToSourceDirection()
		{
			if (SchemaMappingControl != null)
			{
				SchemaMappingControl.SetTargetToSource();
			}
		}
		/// <summary>
		/// 	<para>Gets a new instance of the <see cref = "OracleDestinationChooseControl" /> class.</para>
		/// </summary>
		/// <returns>
		/// 	<para>A new instance of the OracleDestinationChooseControl class.</para>
		/// </returns>
		/// <remarks>
		/// 	<para>The method is used when instantiating the <see cref = "OracleDestinationChooseControl" /> class.</para>
		/// </remarks>
		protected override DestinationChooseControl CreateDestinationControl()
		{
			return new OracleDestinationChooseControl(Container);
		}

		/// <summary>
		/// Reacts to a change on either destination. It first drops changes that must not touch the
		/// mapping, then rebuilds any provider the destination reports as stale, and finally either
		/// requests a fresh describe or reloads the current mapping.
		/// </summary>
		protected override void OnDestinationControlPropertyChanged(object sender, PropertyChangedEventArgs<DestinationProperty> e)
		{
			base.OnDestinationControlPropertyChanged(sender, e);
			if (SchemaMappingControl == null || SourceDestination == null || TargetDestination == null) return;

			// Any of these means no mapping can be built now: a swap is in progress, a database
			// side has no connection, a snapshot side has no path, or a versioned-snapshot side
			// has neither snapshot info nor a file path.
			bool schemaMapMode = swap || IsoraDBProvider() || IsoraDBConClosed()
								|| IsSnapshotOrRepositoryFileEmpty();
			switch (e.PropertyId)
			{
				case DestinationProperty.ServerType:
					// A server type change drops the mapping, except during a swap, where
					// OnSwapClick rebuilds it itself.
					if (!swap)
						SchemaMappingControl.ClearMapping();
					if (schemaMapMode)
						return;
					break;
				case DestinationProperty.Database:
					if (schemaMapMode)
						return;
					// Comparing sender with sourceControl picks which side's provider receives the
					// newly selected schema name.
					SetDefaultDatabaseSchemaProvider(sender == sourceControl);

					break;
				case DestinationProperty.Connection:
				case DestinationProperty.SnapshotPath:
				case DestinationProperty.Schema:
				case DestinationProperty.SnapshotInfo:
				case DestinationProperty.RevisionId:
				case DestinationProperty.FileInVersionControlPath:
					if (schemaMapMode)
						return;
					break;
				// Any other property leaves the mapping alone.
				default:
					return;
			}

			// A fresh describe is needed when either side has no schemas yet or the schema itself
			// changed; it is also forced below whenever a provider is replaced.
			bool schemasMapEmpty = SchemaMapping.MappingData.SourceSchemas.Count == 0 ||
						   SchemaMapping.MappingData.TargetSchemas.Count == 0 ||
						   e.PropertyId == DestinationProperty.Schema;
			if (SourceDestination.NeedChangeProvider(Comparison.SourceProvider))
			{
				// The old provider is disposed before it is replaced; CreateProvider may return
				// null, which the next check handles.
				Comparison.SourceProvider.TryDispose();
				Comparison.SourceProvider = CreateProvider(SourceDestination);
				schemasMapEmpty = true;
			}
			if (TargetDestination.NeedChangeProvider(Comparison.TargetProvider))
			{
				Comparison.TargetProvider.TryDispose();
				Comparison.TargetProvider = CreateProvider(TargetDestination);
				schemasMapEmpty = true;
			}
			// Null means a side is not ready, for example a database with no schema chosen or a
			// snapshot file that failed to open, so the grid is emptied.
			if (Comparison.SourceProvider == null || Comparison.TargetProvider == null)
			{
				SchemaMappingControl.ClearMapping();
				return;
			}
			// Because && binds tighter than ||, the target check applies regardless of
			// schemasMapEmpty, while the source check applies only when a describe would run;
			// either way the update stops without clearing the grid.
			if (schemasMapEmpty && SourceDestination.Type == StorageTypes.OraclePersistSnapshot && !SourceDestination.IsValid
				|| TargetDestination.Type == StorageTypes.OraclePersistSnapshot && !TargetDestination.IsValid)
			{
				return;
			}

			if (schemasMapEmpty)
			{
				// The describe's result comes back through the DescribeSucceeded or DescribeFailed
				// handlers, and those load the grid.
				SchemaMappingControl.BeginRefresh2();
				SchemaMapping.DescribeSchemas(true);
			}
			else
			{
				// Reuses the schema lists already held, without querying the providers again.
				SchemaMappingControl.LoadMapping(SchemaMapping, Options);
			}
		}

		/// <summary>
		/// Copies the selected Database value into the matching side's provider as its schema name;
		/// a provider that is not an OracleDatabaseMetadataProvider is left unchanged.
		/// </summary>
		private void SetDefaultDatabaseSchemaProvider(bool sourceDestination)
		{
			string defaultDatabase = (string)(sourceDestination ? sourceControl : targetControl).CurrentDestination.GetProperty(DestinationProperty.Database);
			OracleDatabaseMetadataProvider dbProvider = (sourceDestination ? Comparison.SourceProvider : Comparison.TargetProvider) as OracleDatabaseMetadataProvider;
			if (dbProvider != null)
				dbProvider.SchemaName = defaultDatabase;
		}

		/// <summary>
		/// Returns true when either side is a database destination whose Connection property is
		/// null; sides of any other type never count.
		/// </summary>
		private bool IsoraDBProvider()
		{
			IDataConnectionSupport connection = null;
			IDataConnectionSupport dbConnection = null;
			if (SourceDestination.Type == StorageTypes.Database)
			{
				connection = (IDataConnectionSupport)SourceDestination.GetProperty(DestinationProperty.Connection);
			}
			if (TargetDestination.Type == StorageTypes.Database)
			{
				dbConnection = (IDataConnectionSupport)TargetDestination.GetProperty(DestinationProperty.Connection);
			}

			if (SourceDestination.Type == StorageTypes.Database && connection == null || TargetDestination.Type == StorageTypes.Database && dbConnection == null)
				return true;
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Returns true when either side is an Oracle snapshot destination with a null or empty
		/// SnapshotPath.
		/// </summary>
		private bool IsoraDBConClosed()
		{
			string spath = string.Empty;
			string tpath = string.Empty;
			if (SourceDestination.Type == StorageTypes.OracleSnapshot)
			{
				spath = SourceDestination.GetProperty(DestinationProperty.SnapshotPath) as string;
			}
			if (TargetDestination.Type == StorageTypes.OracleSnapshot)
			{
				tpath = TargetDestination.GetProperty(DestinationProperty.SnapshotPath) as string;
			}
			if (SourceDestination.Type == StorageTypes.OracleSnapshot && string.IsNullOrEmpty(spath) ||
				TargetDestination.Type == StorageTypes.OracleSnapshot && string.IsNullOrEmpty(tpath))
				return true;
			else
			{
				return false;
			}
		}
		private bool IsSnapshotOrRepositoryFileEmpty()
		{
			// Convert.ToString turns a null path into an empty string, so a missing path and a
			// blank path count alike.
			Func<IDestination, bool> isEmptySnapshotInfoOrRepoInfo =
				destination => destination.Type == StorageTypes.OraclePersistSnapshot &&
					destination.GetProperty(DestinationProperty.SnapshotInfo) == null &&
					string.IsNullOrEmpty(Convert.ToString(destination.GetProperty(DestinationProperty.FileInVersionControlPath)));

			return isEmptySnapshotInfoOrRepoInfo(SourceDestination) || isEmptySnapshotInfoOrRepoInfo(TargetDestination);
		}

		/// <summary>
		/// While the mapping grid exists, connection changes are left to
		/// OnDestinationControlPropertyChanged instead of the base handler.
		/// </summary>
		protected override void OnConnectionPropertyChanged(object sender)
		{
			if (SchemaMappingControl == null)
				base.OnConnectionPropertyChanged(sender);
		}

        #endregion

        /// <summary>
        /// Order matters: swap is set before the base swap so its notifications are ignored, the
        /// grid's edits are accepted before the map is reversed, and the Connection change is
        /// replayed after swap is cleared so providers and mapping are rebuilt.
        /// </summary>
        protected override void OnSwapClick()
		{
			swap = true;
			base.OnSwapClick();
			if (SchemaMappingControl != null)
			{
				tmpSchemaMap = false;
				
				AcceptChanges();

				// Reverses the mapping data in place, then saves its included pairs for
				// AddToSchemaMap to merge after the next describe.
				SwapSchemaMapping(schemaMapping.MappingData.SchemasMap);
				currentMapping = GetAllSchemas(schemaMapping.MappingData.SchemasMap);
			}
			swap = false;
			OnDestinationControlPropertyChanged(sourceControl, new PropertyChangedEventArgs<DestinationProperty>(DestinationProperty.Connection));
		}

		/// <summary>
		/// Builds a reversed pair from the first object of each included list, removes the entries
		/// keyed by each reversed pair's target schema, and then adds each pair under its source
		/// schema. If that key already exists, the existing entry is marked included and given the
		/// new target instead. Excluded entries are not copied.
		/// </summary>
		private static void SwapSchemaMapping(IDictionary<string, IList<SchemaMappingObject>> schemaMap)
		{
			IDictionary<string, IList<SchemaMappingObject>> copiedMapping = new Dictionary<string, IList<SchemaMappingObject>>(StringComparer.InvariantCulture);
			foreach (IList<SchemaMappingObject> mappingObjectList in schemaMap.Values)
			{
				if (mappingObjectList[0].Included)
				{
					SchemaMappingObject newMappingObject =
						new SchemaMappingObject(mappingObjectList[0].TargetSchema, mappingObjectList[0].SourceSchema);
					List<SchemaMappingObject> newMappingList = new List<SchemaMappingObject>();
					newMappingList.Add(newMappingObject);
					copiedMapping.Add(mappingObjectList[0].TargetSchema, newMappingList);
				}
			}

			foreach (IList<SchemaMappingObject> mappingObjectList in copiedMapping.Values)
			{
				schemaMap.Remove(mappingObjectList[0].TargetSchema);
			}

			foreach (IList<SchemaMappingObject> mappingObjectList in copiedMapping.Values)
			{
				IList<SchemaMappingObject> existentMappingObjectList;
				if (!schemaMap.TryGetValue(mappingObjectList[0].SourceSchema, out existentMappingObjectList))
				{
					schemaMap.Add(mappingObjectList[0].SourceSchema, mappingObjectList);
				}
				else
				{
					schemaMap[mappingObjectList[0].SourceSchema][0].Included = true;
					schemaMap[mappingObjectList[0].SourceSchema][0].TargetSchema = mappingObjectList[0].TargetSchema;
				}
			}
		}

		/// <summary>
		/// Picks the provider by destination type. It returns null when a side cannot be read yet:
		/// a database with no schema selected, a snapshot file that raises
		/// InvalidSnapshotException, or any other type. The versioned-snapshot provider is only
		/// configured here.
		/// </summary>
		private IMetadataProvider CreateProvider(IDestination destination)
		{
			if (destination.Type == StorageTypes.Database)
			{
				string schemaName = (string)destination.GetProperty(DestinationProperty.Database);
				if (string.IsNullOrEmpty(schemaName)) 
					return null;

				var connectionSupport = (IDataConnectionSupport)destination.GetProperty(DestinationProperty.Connection);
				return new OracleDatabaseMetadataProvider(schemaName, connectionSupport);
			}
			else if (destination.Type == StorageTypes.OracleSnapshot)
			{
				try
				{
					var snapshotProvider = new OracleSnapshotMetadataProvider(Container, (string) destination.GetProperty(DestinationProperty.SnapshotPath));
					// Opening here makes a bad snapshot file fail now, where the failure maps to
					// null.
					snapshotProvider.Open();
					return snapshotProvider;
				}
				catch (InvalidSnapshotException)
				{
					return null;
				}
			}
			else if (destination.Type == StorageTypes.OraclePersistSnapshot)
			{
				var provider = new OracleVersionedSnapshotMetadataProvider();
				provider.RepositoryInfo = (IRepositoryInfo)destination.GetProperty(DestinationProperty.SnapshotInfo);
				provider.RevisionId = Convert.ToString(destination.GetProperty(DestinationProperty.RevisionId));
				provider.FileInVersionControlPath = Convert.ToString(destination.GetProperty(DestinationProperty.FileInVersionControlPath));
				return provider;
			}
			return null;
		}

		/// <summary>
		/// Grows the inherited layout to three rows and puts the mapping grid in the new middle
		/// row, spanning both columns at 100 percent height so it takes the space left over.
		/// </summary>
		private void InitializeComponent()
		{
			this.SchemaMappingControl = new Devart.SytaTor.Compare.Oracle.SchemaMappingControl();
			this.tlpLayout.SuspendLayout();
			this.SuspendLayout();
			// Table

			this.tlpLayout.RowCount = 3;
			this.tlpLayout.RowStyles[0].SizeType = SizeType.AutoSize;
			this.tlpLayout.RowStyles.Insert(1, new RowStyle());
			this.tlpLayout.RowStyles[1].SizeType = SizeType.Percent;
			this.tlpLayout.RowStyles[1].Height = 100;
			this.tlpLayout.SetColumnSpan(this.SchemaMappingControl, 2);
			this.tlpLayout.Controls.Add(this.SchemaMappingControl, 0, 1);
			this.SchemaMappingControl.Stick(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)
					.Indent(AnchorStyles.Top, 1);

			// SchemaMappingControl
			
			this.SchemaMappingControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.SchemaMappingControl.TabIndex = 0;
			this.SchemaMappingControl.Name = "schemaMappingControl";
			this.tlpLayout.ResumeLayout(true);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private static bool IsSysSchema(string schemaName)
		{
			return string.Compare(schemaName, SysSchema, StringComparison.InvariantCultureIgnoreCase) == 0
				|| string.Compare(schemaName, SystemSchema, StringComparison.InvariantCultureIgnoreCase) == 0;
		}

		/// <summary>
		/// Ignores a cancelled describe. When the describe left the map empty and neither default
		/// schema is SYS or SYSTEM, both providers' default schemas are recorded; otherwise both
		/// are cleared. Saved swap pairs are merged next, MapSchemas builds the final mapping, and
		/// the grid is reloaded.
		/// </summary>
		private void OnSchemaMappingDescribeSucceeded(object sender, EventArgs e)
		{
			if (((Devart.Shell.Common.AsyncOperation.AsyncOperation)sender).CancelRequested)
				return;

			bool schemaMapState = false;
			// Example: database sides on schemas HR and HR2 with an empty map record HR and HR2 as
			// defaults, while a side on SYSTEM leaves both defaults empty.
			if (SchemaMapping.MappingData.SchemasMap.Count == 0)
			{
				string defaultSourceSchema = GetDefaultSchemaName(Comparison.SourceProvider);
				string defaultTargetSchema = GetDefaultSchemaName(Comparison.TargetProvider);

				if (!IsSysSchema(defaultSourceSchema) && !IsSysSchema(defaultTargetSchema))
				{
					schemaMapState = true;
					SchemaMapping.MappingData.SourceDefaultSchema = defaultSourceSchema;
					SchemaMapping.MappingData.TargetDefaultSchema = defaultTargetSchema;
				}
			}
			if (!schemaMapState)
				SchemaMapping.MappingData.SourceDefaultSchema = SchemaMapping.MappingData.TargetDefaultSchema = string.Empty;

			if (!tmpSchemaMap)
			{
				AddToSchemaMap();
			}
			SchemaMapping.MapSchemas(tmpSchemaMap);
			SchemaMappingControl.LoadMapping(SchemaMapping, Options);
			SchemaMappingControl.ResetHideSystemSchemasIfEmpty();
		}

		/// <summary>
		/// A database provider falls back to its connection's Database when no schema name is set;
		/// a null or unknown provider gives an empty string.
		/// </summary>
		private static string GetDefaultSchemaName(IMetadataProvider provider)
		{
			DatabaseMetadataProvider dbMetadataProvider = provider as DatabaseMetadataProvider;
			if (dbMetadataProvider != null)
				return dbMetadataProvider.SchemaName.IsNullOrEmpty() ? dbMetadataProvider.ConnectionSupport.Database : dbMetadataProvider.SchemaName;

			SnapshotMetadataProvider snapshotMetadataProvider = provider as SnapshotMetadataProvider;
			if (snapshotMetadataProvider != null)
				return snapshotMetadataProvider.SchemaName;

			VersionedSnapshotMetadataProvider versionedSnapshotMetadataProvider = provider as VersionedSnapshotMetadataProvider;
			if (versionedSnapshotMetadataProvider != null)
				return versionedSnapshotMetadataProvider.SchemaName;

			return string.Empty;
		}

		/// <summary>
		/// An error, when present, is traced and shown to the user, and the grid is still reloaded
		/// from whatever mapping data exists.
		/// </summary>
		private void OnSchemaMappingDescribeFailed(object sender, System.IO.ErrorEventArgs e)
		{
			Exception ex = e.GetException();
			if (ex != null)
			{
				ServiceManager.TraceException(this, ex);
				ServiceManager.Messages.ShowError(ServiceManager.MainWindow, ex);
			}
			SchemaMappingControl.LoadMapping(SchemaMapping, Options);
		}
		
		/// <summary>
		/// Collects the first object of each non-empty list when it is marked included; null and
		/// empty lists are skipped.
		/// </summary>
		private static List<SchemaMappingObject> GetAllSchemas(IDictionary<string, IList<SchemaMappingObject>> mappingControlSchemas)
		{
			List<SchemaMappingObject> includedSchemas = new List<SchemaMappingObject>();
			foreach(var schemaPair in mappingControlSchemas)
			{
				if(schemaPair.Value != null && schemaPair.Value.Count > 0){
					SchemaMappingObject schemaObject = schemaPair.Value[0];
					if (schemaObject.Included)
					{
						includedSchemas.Add(schemaObject);
					}
				}
			}
			return includedSchemas;
		}

		/// <summary>
		/// Adds each saved pair whose source schema is not yet a key as a one-item list, so pairs
		/// found by the describe take precedence; the saved list is then discarded, so it is merged
		/// only once.
		/// </summary>
		private void AddToSchemaMap()
		{
			if (currentMapping != null)
			{
				foreach (SchemaMappingObject schemaMappingObject in currentMapping)
				{
					if (!SchemaMapping.MappingData.SchemasMap.ContainsKey(schemaMappingObject.SourceSchema))
					{
						SchemaMapping.MappingData.SchemasMap.Add(schemaMappingObject.SourceSchema, new List<SchemaMappingObject>());
						SchemaMapping.MappingData.SchemasMap[schemaMappingObject.SourceSchema].Add(schemaMappingObject);
					}
				}
				currentMapping = null;
			}
		}
	}

	/// <summary>
	/// Oracle snapshot destination whose Database label, property and field all show the snapshot's
	/// schema name.
	/// </summary>
	public class OracleSnapshotDestinationControl : SnapshotDestinationControl
	{
		public OracleSnapshotDestinationControl(IIocContainer container)
			: base(container)
		{
			lbDatabase.Text = OracleRes.SnapshotDestinationControl_lbDatabase_Text;
		}

		public override object GetProperty(DestinationProperty property)
		{
			// Database is computed from the current snapshotInfo rather than read from the field.
			if (property == DestinationProperty.Database)
				return GetDatabaseFieldContent(snapshotInfo);

			return base.GetProperty(property);
		}

		protected override string GetDatabaseFieldContent(ISnapshotInfo si)
		{
			OracleSnapshotInfo osi = si as OracleSnapshotInfo;
			if (osi != null)
				return osi.SchemaName;

			// Snapshot info that is not Oracle falls back to the base text.
			return base.GetDatabaseFieldContent(si);
		}
	}

}
