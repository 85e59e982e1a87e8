/*
 * Registers the FindInvalidObjects command with the shell and opens a compile manager document
 * when it is invoked. The update handler shows the command only for nodes that CreateLink can turn
 * into a link. The invoke handler builds a CompileManagerLink from a database object, an object
 * collection or a connection, and reuses an open document with the same window name or creates
 * one. When no link can be built, it falls back to the explorer's current Oracle connection or the
 * default Oracle connection, and opens the document without a link if neither exists.
 */
using System;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Devart.Shell.Common.Document;
using Devart.SytaTor.CompileManager.Oracle;

namespace Devart.SytaTor.CompileManager
{
    [Guid("03D3FA8A-6F39-4D21-8A2A-7EC723B5DFB2")]
    [Module("03D3FA8A-6F39-4D21-8A2A-7EC723B5DFB2", false, Feature = "CompileManager")]
    internal class OracleCompileManagerModule : ModuleBase
    {
        /// <summary>
        /// Binds the invoke and update handlers to the FindInvalidObjects command after the base
        /// attach.
        /// </summary>
        public override void Attach(IShellIntegration shellIntegration)
        {
            base.Attach(shellIntegration);
            CommandTarget.RegisterCommandHandlers("FindInvalidObjects", "FindInvalidObjects",
                ShowCompileManager_Invoke, ShowCompileManager_Update);
        }

        public override void RegisterCommands(ICommandsIntegration commands)
        {
            base.RegisterCommands(commands);

            var sp = ServiceManager.CommandBars;

            commands.AddGroup("FindInvalidObjects");

            // The same 4300 value is assigned as the new document's ImageId in the invoke handler.
            commands.Add("FindInvalidObjects", "FindInvalidObjects", "FindInvalidObjects",
                FindInvalidObjectsSR.FindInvalidObjectsCommandText, OracleCompileManagerSR.CompileInvalidObjectsDescription, 
                4300, CommandBehaviour.Default);

            // Adds a Refresh command to the same group, with empty texts and -1 where
            // FindInvalidObjects passes 4300.
            commands.Add("Refresh","FindInvalidObjects","FindInvalidObjects", string.Empty,string.Empty, 
                -1, CommandBehaviour.Default);

            // The Tasks menu button is added only in the DataEdit IDE; elsewhere the command
            // exists only through its registration.
            if (ServiceManager.Shell.IdeType == IdeType.DataEdit)

            {
                ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "FindInvalidObjects", "FindInvalidObjects", 
                    "TasksMenu", 410);
            }
        }

        private Guid provider = Constants.OracleProviderId;

        /// <summary>
        /// Maps a collection's ItemType to the object type names used in the query. Any unmapped
        /// value, including null, reaches the default branch and throws, so this method never
        /// returns null.
        /// </summary>
        private static string GetCompileObjectType(string dbObjectType)
        {
            switch (dbObjectType)
            {
                case "Trigger":
                    return "TRIGGER";

                case "Procedure":
                    return "PROCEDURE";

                case "Function":
                    return "FUNCTION";

                case "Package":
                    return "PACKAGE";

                case "ArrayType":
                    return "ARRAY TYPE";

                case "TableType":
                    return "TABLE TYPE";

                case "ObjectType":
                    return "OBJECT TYPE";

                case "PackageBody":
                    return "PACKAGE BODY";

                case "TypeBody":
                    return "TYPE BODY";

                default:
                    throw new ArgumentException(dbObjectType);
            }
        }

        private void ShowCompileManager_Update(ICommand command, ref CommandStatus status, object instance)
        {
            // The command is shown where CreateLink takes the node: a connection, a schema, a folder of
            // a type GetCompileObjectType maps; with no node (the menus) Invoke falls back to a
            // default connection.
            try
            {
                // The checks short-circuit in order; e.g. a node with no object and no collection
                // passes a null ItemType, which throws and is caught below, hiding the command.
                command.Visible = command.Enabled = instance == null || instance is IDataConnection || PopupProviderUtils.GetDbObject(instance, true) != null
                    || GetCompileObjectType(PopupProviderUtils.GetDbCollection(instance, null)?.ItemType) != null;
            }
            catch (ArgumentException)
            {
                command.Visible = command.Enabled = false;
            }
        }

        /// <summary>
        /// The link is null when the node gives no object, collection or connection; the window
        /// name is then built from a null connection name.
        /// </summary>
        private void ShowCompileManager_Invoke(ICommand command, ref CommandStatus status, object instance)

        {
            var link = CreateLink(instance);

            var uniqueName = CompileManagerDocument.GetWindowName(link?.DataConnection.DataConnection.Name);

            // Looking up the document by its window name keeps one compile manager document per
            // connection name.
            CompileManagerDocument document = ServiceManager.Documents.FindDocument(uniqueName) as CompileManagerDocument;

            if (document == null)
            {
                document = new CompileManagerDocument(uniqueName, new DocumentData());
                document.ImageId = 4300;

                if (link != null)
                {
                    document.SetLinkOrConnection(link);
                }

                else
                {
                    var container = ServiceManager.GetContainer(Constants.OracleProviderId);

                    // The explorer is resolved only if it is registered, so a missing service
                    // leaves the fallback to the default connection.
                    var explorer = container.IsRegistered<IExplorerService>()
                        ? container.Resolve<IExplorerService>()
                        : null;

                    var dataConnection = explorer?.CurrentConnection;

                    // The explorer's current connection is used only when it belongs to the Oracle
                    // provider.
                    if (dataConnection == null || dataConnection.Provider != Constants.OracleProviderId)
                    {
                        dataConnection = ServiceManager
                            .GetService<IDataConnectionService>().GetDefaultConnection(Constants.OracleProviderId);
                    }

                    if (dataConnection != null)
                    {
                        document.SetLinkOrConnection(CreateLink(dataConnection));
                    }
                }

                ServiceManager.Windows.CreateDocumentWindow(document);
            }

            else
            {
                // An existing document is only brought to front; its link is not replaced by the
                // one built from this node.
                document.Window.Show();
            }
        }

        /// <summary>
        /// The order matters: a database object is tried first, then a collection, then a
        /// connection itself.
        /// </summary>
        private static CompileManagerLink CreateLink(object instance)
        {
            var dbObject = PopupProviderUtils.GetDbObject(instance, true);
            if (dbObject != null)
            {
                return CreateLink(dbObject);
            }

            var dbCollection = PopupProviderUtils.GetDbCollection(instance, null);
            if (dbCollection != null)
            {
                return CreateLink(dbCollection);
            }

            if (instance is IDataConnection dataConnection)
            {
                return CreateLink(dataConnection);
            }

            return null;
        }


        /// <summary>
        /// The guard requires the object to be an IDatabase; its name becomes the only owner, with
        /// every compile object type selected.
        /// </summary>
        private static CompileManagerLink CreateLink(IDbObject dbObject)
        {
            Guard.CheckObjectType<IDatabase>(dbObject);

            // The cast throws if the object does not implement IConnectionProvider.
            var connectionSupport = ((IConnectionProvider)dbObject).ConnectionSupport;

            return new CompileManagerLink
            {
                DataConnection = connectionSupport,
                Owners = new List<string> { dbObject.Name },
                Types = new List<string>(CompileManagerViewModel.CompileObjectTypes)
            };
        }

        /// <summary>
        /// The owner is the collection's owner object name, and the only type is the one mapped
        /// from ItemType, which throws for unmapped item types.
        /// </summary>
        private static CompileManagerLink CreateLink(IDbObjectCollection dbObjectCollection)
        {
            var connectionSupport = ((IConnectionProvider)dbObjectCollection).ConnectionSupport;

            return new CompileManagerLink
            {
                DataConnection = connectionSupport,
                Owners = new List<string> { dbObjectCollection.OwnerObject.Name },
                Types = new List<string> { GetCompileObjectType(dbObjectCollection.ItemType) }
            };
        }

        /// <summary>
        /// Uses the connection's open database as the only owner and selects every compile object
        /// type.
        /// </summary>
        private static CompileManagerLink CreateLink(IDataConnection dataConnection)
        {
            var connectionSupport = dataConnection.ConnectionSupport;
            // Its Database is known once it is open.
            if (!connectionSupport.IsOpen)
            {
                connectionSupport.Open();
            }

            return new CompileManagerLink
            {
                DataConnection = connectionSupport,
                Owners = new List<string> { connectionSupport.Database },
                Types = new List<string>(CompileManagerViewModel.CompileObjectTypes)
            };
        }
    }
}
