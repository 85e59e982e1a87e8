/*
 * Builds the root "Server" documentation node for an Oracle connection, with Databases, Users,
 * Roles and Profiles collections beneath it. The owner-only Build gives a skeleton with exactly
 * one entry per collection, and each entry comes from that category's own builder working from the
 * owner alone. The full Build reads the server model's members by type, asks the builder provider
 * for a builder for each member, and gathers the results into the four collections. Once all
 * members exist, the user and role nodes go together to BuildCollectedDependencies, so each
 * category's builder can run its dependency step with the other category's nodes available.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using System.Collections.Generic;

namespace DocumenterBuilders
{
    internal class ServerDocumentBuilder : IModelBuilder, IEmptyModelBuilder
    {
        /// <summary>
        /// Supplies the per-type builder for every member of the server, and again for the
        /// dependency pass.
        /// </summary>
        private IModelBuilderProvider modelBuilderProvider;

        /// <summary>
        /// Text cache handed to each sub-builder that the owner-only Build creates.
        /// </summary>
        private ITextCache textCache;

        public ServerDocumentBuilder(IModelBuilderProvider provider, ITextCache cache)
        {
            this.modelBuilderProvider = provider;
            this.textCache = cache;
        }

        /// <summary>
        /// Creates the node without any database model: each category gets a one-item collection
        /// made by a builder's owner-only Build.
        /// </summary>
        public IDocModel Build(IDocModel owner)
        {
            DocModel docModel = new DocModel("Server");
            docModel.Owner = owner;
            // Each sub-builder is created fresh here rather than taken from the provider, and it
            // receives the shared text cache.
            DatabaseModelBuilder databaseBuilder = new DatabaseModelBuilder(null, this.textCache);
            DocModel databaseModel = (DocModel)databaseBuilder.Build(docModel);
            List<DocModel> databaseModels = new List<DocModel>(1);
            databaseModels.Add(databaseModel);
            DocModelCollection databases = new DocModelCollection();
            databases.Name = "Databases";
            databases.AddObjects(databaseModels, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            // The collection is wrapped in a Property named "Databases" and attached as a member
            // of the server node, under the schemas caption.
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Databases", databases, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameSchemas));
            UserModelBuilder userBuilder = new UserModelBuilder(this.textCache);
            DocModel userModel = (DocModel)userBuilder.Build(docModel);
            List<DocModel> userModels = new List<DocModel>(1);
            userModels.Add(userModel);
            DocModelCollection users = new DocModelCollection();
            users.Name = "Users";
            users.AddObjects(userModels, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Users", users, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameUsers));
            DatabaseRoleModelBuilder roleBuilder = new DatabaseRoleModelBuilder(this.textCache);
            DocModel roleModel = (DocModel)roleBuilder.Build(docModel);
            List<DocModel> roleModels = new List<DocModel>(1);
            roleModels.Add(roleModel);
            DocModelCollection roles = new DocModelCollection();
            roles.Name = "Roles";
            roles.AddObjects(roleModels, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Roles", roles, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameRoles));
            ProfileModelBuilder profileBuilder = new ProfileModelBuilder(this.textCache);
            DocModel profileModel = (DocModel)profileBuilder.Build(docModel);
            List<DocModel> profileModels = new List<DocModel>(1);
            profileModels.Add(profileModel);
            DocModelCollection profiles = new DocModelCollection();
            profiles.Name = "Profiles";
            profiles.AddObjects(profileModels, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Profiles", profiles, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameProfiles));
            return docModel;
        }

        public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
        {
            // Throws InvalidCastException unless the model is an OracleServerModel; the server
            // name serves as both the id and the display name.
            OracleServerModel oracleServerModel = (OracleServerModel)model;
            DocModel docModel = new DocModel("Server");
            docModel.Id = oracleServerModel.ServerName;
            docModel.Name = oracleServerModel.ServerName;
            docModel.Owner = owner;
            docModel.ImageId = 836;
            // Server details come from the connection support found at the model's location and
            // are attached to the node as a property.
            IServerInformation serverInformation = model.Location.FindConnectionSupport().ServerInformation;
            docModel.AddProperty(new global::Devart.SytaTor.Documenter.Property("ServerInformation", serverInformation, false));
            bool flag = true;
            docModel.AddProperty(new global::Devart.SytaTor.Documenter.Property("IsSupport", flag, false));
            // Database members are built with the caller's context as given, which may be null,
            // while users, roles and profiles below fall back to a new context when none is
            // supplied.
            IList<IDbObjectModel> membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.Database);
            List<DocModel> databaseModels = new List<DocModel>(membersOfType.Count);
            foreach (IDbObjectModel database in membersOfType)
            {
                if (!flag)
                {
                    continue;
                }

                IModelBuilder builder = this.modelBuilderProvider.GetBuilder(database.Type);
                DocModel databaseModel = (DocModel)builder.Build(database, docModel, context);
                // The owner is set again after Build, so the node hangs under this server whatever
                // the member's builder assigned.
                databaseModel.Owner = docModel;
                databaseModels.Add(databaseModel);
            }

            DocModelCollection databases = new DocModelCollection();
            databases.Name = "Databases";
            databases.DisplayName = OracleDocumenterSR.PropertyNameSchemas;
            databases.ImageId = 828;
            // Unlike the other three collections, Databases uses the schemas caption both for its
            // items and for the property.
            databases.AddObjects(databaseModels, OracleDocumenterSR.PropertyNameSchemas, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Databases", databases, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameSchemas));
            membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.User);
            List<DocModel> userModels = new List<DocModel>(membersOfType.Count);
            if (!flag || membersOfType.Count > 0)
            {
                // Without a caller context, a new one is made from the Oracle provider's service
                // container, and every user built in this loop shares it.
                BuilderContext builderContext = context ?? new BuilderContext(ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId), null);
                foreach (IDbObjectModel user in membersOfType)
                {
                    IDocModel userModel = this.modelBuilderProvider.GetBuilder(user.Type).Build(user, docModel, builderContext);
                    userModel.Owner = docModel;
                    userModels.Add((DocModel)userModel);
                }
            }

            DocModelCollection users = new DocModelCollection();
            users.Name = "Users";
            users.DisplayName = OracleDocumenterSR.PropertyNameUsers;
            users.ImageId = 828;
            users.AddObjects(userModels, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Users", users, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameUsers));
            membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.DatabaseRole);
            List<DocModel> roleModels = new List<DocModel>(membersOfType.Count);
            if (!flag || membersOfType.Count > 0)
            {
                // Same fallback as for users: each category creates its own context when none was
                // passed in.
                BuilderContext builderContext = context ?? new BuilderContext(ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId), null);
                foreach (IDbObjectModel role in membersOfType)
                {
                    IDocModel roleModel = this.modelBuilderProvider.GetBuilder(role.Type).Build(role, docModel, builderContext);
                    roleModel.Owner = docModel;
                    roleModels.Add((DocModel)roleModel);
                }
            }

            DocModelCollection roles = new DocModelCollection();
            roles.Name = "Roles";
            roles.DisplayName = OracleDocumenterSR.PropertyNameRoles;
            roles.ImageId = 828;
            roles.AddObjects(roleModels, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Roles", roles, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameRoles));
            membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.Profile);
            List<DocModel> profileModels = new List<DocModel>(membersOfType.Count);
            if (!flag | (membersOfType.Count > 0))
            {
                // Profiles follow the same pattern as users and roles, and an empty member list
                // leaves the collection empty.
                BuilderContext builderContext = context ?? new BuilderContext(ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId), null);
                foreach (IDbObjectModel profile in membersOfType)
                {
                    IDocModel profileModel = this.modelBuilderProvider.GetBuilder(profile.Type).Build(profile, docModel, builderContext);
                    profileModel.Owner = docModel;
                    profileModels.Add((DocModel)profileModel);
                }
            }

            DocModelCollection profiles = new DocModelCollection();
            profiles.Name = "Profiles";
            profiles.DisplayName = OracleDocumenterSR.PropertyNameProfiles;
            profiles.ImageId = 828;
            profiles.AddObjects(profileModels, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Profiles", profiles, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameProfiles));
            // Only users and roles take part in the dependency pass, so the map holds at most two
            // keys. A category with no nodes is left out rather than added empty.
            System.Collections.Generic.IDictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> dictionary = new System.Collections.Generic.Dictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>>(2);
            if (userModels.Count > 0)
            {
                dictionary.Add(Devart.SytaTor.DbObjectType.User, userModels);
            }

            if (roleModels?.Count > 0)
            {
                dictionary.Add(Devart.SytaTor.DbObjectType.DatabaseRole, roleModels);
            }

            // This runs after all four collections are complete, so the dependency step sees every
            // user and role node.
            this.BuildCollectedDependencies(dictionary);
            return docModel;
        }

        public void BuildDependencies(IDocModel model, System.Collections.Generic.IDictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> dependencies)
        {
        }

        /// <summary>
        /// For each category in the map, fetches that category's builder and calls
        /// BuildDependencies on every node. The whole map is passed each time, so a builder can
        /// reach the nodes of the other category built in the same pass.
        /// </summary>
        private void BuildCollectedDependencies(System.Collections.Generic.IDictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> models)
        {
            foreach (Devart.SytaTor.DbObjectType objectType in models.Keys)
            {
                IModelBuilder builder = this.modelBuilderProvider.GetBuilder(objectType);
                // Each node is cast to DocModel; the lists placed in the map hold only DocModel
                // instances.
                foreach (DocModel item in models[objectType])
                {
                    builder.BuildDependencies(item, models);
                }
            }
        }
    }
}
