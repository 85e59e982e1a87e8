/*
 * Builds the top-level document tree from a root document model: a cover-page leaf and a servers
 * node with one child per server. For each server, Build adds Databases, Users, Roles and Profiles
 * folders in that order, but only when the collection is non-empty and the server's IsSupport
 * property is true. Database leaves get their check state from treeFilters or from the model's
 * Included flag. Every node carries its DocModel and an image index from ServiceManager.Images.
 */
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ViewModel;
using Devart.Shell;
using Devart.Shell.Integration;
using System;
using System.Linq;

namespace DocumenterBuilders
{
    internal class DocumentTreeBuilder : IDocumentTreeBuilder
    {
        /// <summary>
        /// Fixed image identifiers for database, user, role and profile leaves; the folders use
        /// their collection's own ImageId instead.
        /// </summary>
        private const int DatabaseImage = 1006;
        private const int UserImage = 1400;
        private const int RoleImage = 1403;
        private const int ProfileImage = 1408;

        public TreeViewModel Build(DocModel root, string[] treeFilters)
        {
            TreeViewModel model = new TreeViewModel();
            
            var coverPage = root.GetPropertyValue<DocModel>("CoverPage");
            // The cover page is a leaf with filtering turned off, and its check box mirrors the
            // model's Included flag.
            model.CoverPage = new TreeNodeViewModel(coverPage.DisplayName, false);
            model.CoverPage.DocModel = coverPage;
            model.CoverPage.AllowFilter = false;
            model.CoverPage.ImageIndex = ServiceManager.Images.GetImageIndex(coverPage.ImageId);
            model.CoverPage.Checked = coverPage.Included;

            var servers = root.GetMemberValue<DocModelCollection>("Servers");
            // Unlike the other folders, the servers node is labelled with Name, not DisplayName,
            // and gets true as its second argument only if there is at least one server.
            var serversNode = new TreeNodeViewModel(servers.Name, servers.ObjectsCount > 0);
            serversNode.ImageIndex = ServiceManager.Images.GetImageIndex(servers.ImageId);
            serversNode.DocModel = servers;

            foreach (IDocModel server in servers)
            {
                // isSupport holds the negation of the IsSupport property. The !isSupport checks
                // below therefore add folders only when IsSupport is true; otherwise the server
                // node has no children.
                bool isSupport = !server.GetPropertyValue<bool>("IsSupport");
                var serverNode = new TreeNodeViewModel(server.Name, true);
                serverNode.ImageIndex = ServiceManager.Images.GetImageIndex(server.ImageId);
                serverNode.DocModel = (DocModel)server;

                // Databases, Users, Roles and Profiles are read by direct member access and cast,
                // with no HasMember check as in DatabaseTreeBuilder.
                var databases = (DocModelCollection)server.GetMember("Databases").Value;

                if (!isSupport && databases.Count() > 0)
                {
                    var databasesNode = new TreeNodeViewModel(databases.DisplayName, true);
                    databasesNode.DocModel = databases;
                    databasesNode.ImageIndex = ServiceManager.Images.GetImageIndex(databases.ImageId);
                    foreach (DocModel db in databases)
                    {
                        // With treeFilters null, a database is checked when its model is Included.
                        // Otherwise only names listed in treeFilters are checked; e.g. filters
                        // {"HR"} check HR and uncheck every other database, whatever its Included
                        // flag.
                        databasesNode.Nodes.Add(new TreeNodeViewModel(db.DisplayName, true)
                        {
                            DocModel = db,
                            Checked = treeFilters == null ? db.Included : treeFilters.Contains(db.DisplayName),
                            ImageIndex = ServiceManager.Images.GetImageIndex(DatabaseImage)
                        });
                    }
                    serverNode.Nodes.Add(databasesNode);
                }

                var users = (DocModelCollection)server.GetMember("Users").Value;
                if (!isSupport && users.Count() > 0)
                {
                    var usersNode = new TreeNodeViewModel(users.DisplayName, true);
                    usersNode.DocModel = users;
                    usersNode.ImageIndex = ServiceManager.Images.GetImageIndex(users.ImageId);
                    foreach (DocModel db in users)
                    {
                        // User, role and profile leaves get false as the second argument and no
                        // explicit Checked value, unlike database leaves.
                        usersNode.Nodes.Add(new TreeNodeViewModel(db.DisplayName, false)
                        {
                            DocModel = db,
                            ImageIndex = ServiceManager.Images.GetImageIndex(UserImage)
                        });
                    }
                    serverNode.Nodes.Add(usersNode);
                }

                var roles = (DocModelCollection)server.GetMember("Roles").Value;
                if (!isSupport && roles.Count() > 0)
                {
                    var rolesNode = new TreeNodeViewModel(roles.DisplayName, true);
                    rolesNode.DocModel = roles;
                    rolesNode.ImageIndex = ServiceManager.Images.GetImageIndex(roles.ImageId);
                    foreach (DocModel db in roles)
                    {
                        rolesNode.Nodes.Add(new TreeNodeViewModel(db.DisplayName, false)
                        {
                            DocModel = db,
                            ImageIndex = ServiceManager.Images.GetImageIndex(RoleImage)
                        });
                    }
                    serverNode.Nodes.Add(rolesNode);
                }

                var profiles = (DocModelCollection)server.GetMember("Profiles").Value;
                if (!isSupport && profiles.Count() > 0)
                {
                    var profilesNode = new TreeNodeViewModel(profiles.DisplayName, true);
                    profilesNode.DocModel = profiles;
                    profilesNode.ImageIndex = ServiceManager.Images.GetImageIndex(profiles.ImageId);
                    foreach (DocModel db in profiles)
                    {
                        profilesNode.Nodes.Add(new TreeNodeViewModel(db.DisplayName, false)
                        {
                            DocModel = db,
                            ImageIndex = ServiceManager.Images.GetImageIndex(ProfileImage)
                        });
                    }
                    serverNode.Nodes.Add(profilesNode);
                }

                serversNode.Nodes.Add(serverNode);
            }

            // Only the servers node is stored; the per-server folders are reached through its
            // Nodes.
            model.ServersPage = serversNode;

            return model;
        }
    }
}
