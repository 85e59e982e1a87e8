using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using System.Collections.Generic;

namespace DocumenterBuilders
{
    /// <summary>
    /// Builds the server node of the documentation tree, either filled from a server model or as an
    /// empty template with the same four sections.
    /// </summary>
    internal class ServerDocumentBuilder : IModelBuilder, IEmptyModelBuilder
    {
        private IModelBuilderProvider modelBuilderProvider;

        private ITextCache textCache;

        public ServerDocumentBuilder(IModelBuilderProvider provider, ITextCache cache)
        {
            this.modelBuilderProvider = provider;
            this.textCache = cache;
        }

        /// <summary>
        /// Template build: each section holds exactly one placeholder child made by its builder, so
        /// the layout matches a real build without reading any server.
        /// </summary>
        public IDocModel Build(IDocModel owner)
        {
            DocModel docModel = new DocModel("Server");
            docModel.Owner = owner;
            // The database builder gets no builder provider here, unlike the other builders, which
            // take only the text cache.
            DatabaseModelBuilder databaseBuilder = new DatabaseModelBuilder(null, this.textCache);
            DocModel docModel2 = (DocModel)databaseBuilder.Build(docModel);
            List<DocModel> list = new List<DocModel>(1);
            list.Add(docModel2);
            DocModelCollection docModelCollection = new DocModelCollection();
            docModelCollection.Name = "Databases";
            // Placeholder sections pass false as the last argument, where the real build passes
            // true.
            docModelCollection.AddObjects(list, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            // The collection is named "Databases" but is shown under the schemas caption, in both
            // the template and the real build.
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Databases", docModelCollection, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameSchemas));
            UserModelBuilder userBuilder = new UserModelBuilder(this.textCache);
            DocModel docModel3 = (DocModel)userBuilder.Build(docModel);
            List<DocModel> list2 = new List<DocModel>(1);
            list2.Add(docModel3);
            DocModelCollection docModelCollection2 = new DocModelCollection();
            docModelCollection2.Name = "Users";
            docModelCollection2.AddObjects(list2, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Users", docModelCollection2, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameUsers));
            DatabaseRoleModelBuilder roleBuilder = new DatabaseRoleModelBuilder(this.textCache);
            DocModel docModel4 = (DocModel)roleBuilder.Build(docModel);
            List<DocModel> list3 = new List<DocModel>(1);
            list3.Add(docModel4);
            DocModelCollection docModelCollection3 = new DocModelCollection();
            docModelCollection3.Name = "Roles";
            docModelCollection3.AddObjects(list3, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Roles", docModelCollection3, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameRoles));
            ProfileModelBuilder profileBuilder = new ProfileModelBuilder(this.textCache);
            DocModel docModel5 = (DocModel)profileBuilder.Build(docModel);
            List<DocModel> list4 = new List<DocModel>(1);
            list4.Add(docModel5);
            DocModelCollection docModelCollection4 = new DocModelCollection();
            docModelCollection4.Name = "Profiles";
            docModelCollection4.AddObjects(list4, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, false);
            docModel.AddMember(new global::Devart.SytaTor.Documenter.Property("Profiles", docModelCollection4, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameProfiles));
            return docModel;
        }

        /// <summary>
        /// The model must be an OracleServerModel, or the cast throws. The server name serves as
        /// both Id and Name.
        /// </summary>
        public IDocModel Build(IDbObjectModel model, IDocModel owner, BuilderContext context)
        {
            OracleServerModel oracleServerModel = (OracleServerModel)model;
            DocModel docModel = new DocModel("Server");
            docModel.Id = oracleServerModel.ServerName;
            docModel.Name = oracleServerModel.ServerName;
            docModel.Owner = owner;
            docModel.ImageId = 836;
            // Server information comes from the connection support found for the model's location,
            // so the model needs a location with connection support.
            IServerInformation serverInformation = model.Location.FindConnectionSupport().ServerInformation;
            docModel.AddProperty(new global::Devart.SytaTor.Documenter.Property("ServerInformation", serverInformation, false));
            // The flag is always true, so the skip in the database loop never runs and the "!flag"
            // parts of the later conditions are always false.
            bool flag = true;
            docModel.AddProperty(new global::Devart.SytaTor.Documenter.Property("IsSupport", flag, false));
            IList<IDbObjectModel> membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.Database);
            List<DocModel> list = new List<DocModel>(membersOfType.Count);
            foreach (IDbObjectModel database in membersOfType)
            {
                if (!flag)
                {
                    continue;
                }

                // Each database is built by whatever builder the provider returns for its type,
                // and the result is re-owned by the server node.
                IModelBuilder builder = this.modelBuilderProvider.GetBuilder(database.Type);
                DocModel docModel2 = (DocModel)builder.Build(database, docModel, context);
                docModel2.Owner = docModel;
                list.Add(docModel2);
            }

            DocModelCollection docModelCollection = new DocModelCollection();
            docModelCollection.Name = "Databases";
            docModelCollection.DisplayName = OracleDocumenterSR.PropertyNameSchemas;
            docModelCollection.ImageId = 828;
            docModelCollection.AddObjects(list, OracleDocumenterSR.PropertyNameSchemas, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Databases", docModelCollection, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameSchemas));
            membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.User);
            List<DocModel> list2 = new List<DocModel>(membersOfType.Count);
            // With no users the builders are not reached, and an empty "Users" section is still
            // added.
            if (!flag || membersOfType.Count > 0)
            {
                // With no context passed in, a fresh context is made from the Oracle provider
                // container with no connection support. It is shared by every user built in this
                // block.
                BuilderContext builderContext = context ?? new BuilderContext(ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId), null);
                foreach (IDbObjectModel item in membersOfType)
                {
                    IDocModel docModel3 = this.modelBuilderProvider.GetBuilder(item.Type).Build(item, docModel, builderContext);
                    docModel3.Owner = docModel;
                    list2.Add((DocModel)docModel3);
                }
            }

            DocModelCollection docModelCollection2 = new DocModelCollection();
            docModelCollection2.Name = "Users";
            docModelCollection2.DisplayName = OracleDocumenterSR.PropertyNameUsers;
            docModelCollection2.ImageId = 828;
            docModelCollection2.AddObjects(list2, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Users", docModelCollection2, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameUsers));
            membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.DatabaseRole);
            List<DocModel> list3 = new List<DocModel>(membersOfType.Count);
            if (!flag || membersOfType.Count > 0)
            {
                BuilderContext builderContext2 = context ?? new BuilderContext(ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId), null);
                foreach (IDbObjectModel item2 in membersOfType)
                {
                    IDocModel docModel4 = this.modelBuilderProvider.GetBuilder(item2.Type).Build(item2, docModel, builderContext2);
                    docModel4.Owner = docModel;
                    list3.Add((DocModel)docModel4);
                }
            }

            DocModelCollection docModelCollection3 = new DocModelCollection();
            docModelCollection3.Name = "Roles";
            docModelCollection3.DisplayName = OracleDocumenterSR.PropertyNameRoles;
            docModelCollection3.ImageId = 828;
            docModelCollection3.AddObjects(list3, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Roles", docModelCollection3, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameRoles));
            membersOfType = oracleServerModel.Members.GetMembersOfType(Devart.SytaTor.DbObjectType.Profile);
            List<DocModel> list4 = new List<DocModel>(membersOfType.Count);
            // The non-short-circuit "|" gives the same result as "||" here, since both operands
            // are plain booleans with no side effects.
            if (!flag | (membersOfType.Count > 0))
            {
                BuilderContext builderContext3 = context ?? new BuilderContext(ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId), null);
                foreach (IDbObjectModel item3 in membersOfType)
                {
                    IDocModel docModel5 = this.modelBuilderProvider.GetBuilder(item3.Type).Build(item3, docModel, builderContext3);
                    docModel5.Owner = docModel;
                    list4.Add((DocModel)docModel5);
                }
            }

            DocModelCollection docModelCollection4 = new DocModelCollection();
            docModelCollection4.Name = "Profiles";
            docModelCollection4.DisplayName = OracleDocumenterSR.PropertyNameProfiles;
            docModelCollection4.ImageId = 828;
            docModelCollection4.AddObjects(list4, Devart.SytaTor.DocumenterSR.Objects, PresentationType.Collection, true);
            docModel.AddMember(new IncludableProperty("Profiles", docModelCollection4, PresentationType.Collection, true, OracleDocumenterSR.PropertyNameProfiles));
            // Only users and roles feed the dependency pass. Databases and profiles are never
            // added, and empty lists are left out so their builders are not asked for.
            System.Collections.Generic.IDictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> dictionary = new System.Collections.Generic.Dictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>>(2);
            if (list2.Count > 0)
            {
                dictionary.Add(Devart.SytaTor.DbObjectType.User, list2);
            }

            if (list3?.Count > 0)
            {
                dictionary.Add(Devart.SytaTor.DbObjectType.DatabaseRole, list3);
            }

            // Dependencies run only after users and roles are all built, so each builder can
            // resolve links against the complete set of both lists.
            this.BuildCollectedDependencies(dictionary);
            return docModel;
        }

        /// <summary>
        /// Does nothing: the server node has no dependencies of its own.
        /// </summary>
        public void BuildDependencies(IDocModel model, System.Collections.Generic.IDictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> dependencies)
        {
        }

        /// <summary>
        /// For each type key, the builder for that type links every model of that type against the
        /// whole dictionary, including the other types' models.
        /// </summary>
        private void BuildCollectedDependencies(System.Collections.Generic.IDictionary<Devart.SytaTor.DbObjectType, System.Collections.Generic.IEnumerable<IDocModel>> models)
        {
            foreach (Devart.SytaTor.DbObjectType value in models.Keys)
            {
                IModelBuilder builder = this.modelBuilderProvider.GetBuilder(value);
                foreach (DocModel item in models[value])
                {
                    builder.BuildDependencies(item, models);
                }
            }
        }
    }
}
