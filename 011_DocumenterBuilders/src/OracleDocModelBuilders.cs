/*
 * Builds documentation models for Oracle profiles, sequences and source objects from the program's
 * database object models. Each builder has two Build overloads. Build(owner) returns a template
 * whose entries all hold null values. Build(dbObject, docModel, context) casts the object to a
 * concrete Oracle model and fills the same keys with real values. Both overloads add the same
 * property keys and captions in the same order, so a template and a filled model line up entry for
 * entry. The SQL script entry comes from ModelBuilderUtils using the injected text cache, and
 * BuildDependencies resolves permission links for sequences and source objects.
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
    /// Documents an Oracle profile as sixteen resource and password limit properties plus its SQL
    /// script; it adds no permissions or dependency lists.
    /// </summary>
    class ProfileModelBuilder : IModelBuilder, IEmptyModelBuilder
    {
        /// <summary>
        /// Only read when Build passes it, unchanged, to ModelBuilderUtils.AddSqlScriptProperty.
        /// </summary>
        ITextCache textCache;

        public ProfileModelBuilder(ITextCache cache)
        {
            textCache = cache;
        }

        /// <summary>
        /// Produces the empty shape of a profile: every property value is null, and Id, Name and
        /// ImageId are left unset because there is no real object behind it.
        /// </summary>
        public IDocModel Build(IDocModel owner)
        {
            DocModel model = new DocModel("Profile");
            model.Owner = owner;

            model.AddProperty(new IncludableProperty("CompositeLimit", null, PresentationType.General, OracleDocumenterSR.PropertyNameCompositeLimit));
            model.AddProperty(new IncludableProperty("ConnectTime", null, PresentationType.General, OracleDocumenterSR.PropertyNameConnectTime));
            model.AddProperty(new IncludableProperty("CpuPerCall", null, PresentationType.General, OracleDocumenterSR.PropertyNameCpuPerCall));
            model.AddProperty(new IncludableProperty("CpuPerSession", null, PresentationType.General, OracleDocumenterSR.PropertyNameCpuPerSession));
            model.AddProperty(new IncludableProperty("FailedLoginAttempts", null, PresentationType.General, OracleDocumenterSR.PropertyNameFailedLoginAttempts));
            model.AddProperty(new IncludableProperty("IdleTime", null, PresentationType.General, OracleDocumenterSR.PropertyNameIdleTime));
            model.AddProperty(new IncludableProperty("LocalReadsPerCall", null, PresentationType.General, OracleDocumenterSR.PropertyNameLocalReadsPerCall));
            model.AddProperty(new IncludableProperty("LocalReadsPerSession", null, PresentationType.General, OracleDocumenterSR.PropertyNameLocalReadsPerSession));
            model.AddProperty(new IncludableProperty("PasswordGraceTime", null, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordGraceTime));
            model.AddProperty(new IncludableProperty("PasswordLifeTime", null, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordLifeTime));
            model.AddProperty(new IncludableProperty("PasswordLockTime", null, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordLockTime));
            model.AddProperty(new IncludableProperty("PasswordReuseMax", null, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordReuseMax));
            model.AddProperty(new IncludableProperty("PasswordReuseTime", null, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordReuseTime));
            model.AddProperty(new IncludableProperty("PasswordVerifyFunction", null, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordVerifyFunction));
            model.AddProperty(new IncludableProperty("PasswordPrivateSga", null, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordPrivateSga));
            model.AddProperty(new IncludableProperty("SessionPerUser", null, PresentationType.General, OracleDocumenterSR.PropertyNameSessionPerUser));

            // SqlScript goes through AddMember with the extra true argument rather than
            // AddProperty, and is shown as a string list instead of a general value.
            model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.StringList, true, DocumenterSR.PropertyNameSqlScript));

            return model;
        }

        /// <summary>
        /// The dbObject must be an OracleProfileModel; the direct cast throws InvalidCastException
        /// for any other model type, and no null check is made.
        /// </summary>
        public IDocModel Build(IDbObjectModel dbObject, IDocModel docModel, BuilderContext context)
        {
            OracleProfileModel m = (OracleProfileModel)dbObject;

            DocModel model = new DocModel("Profile");
            // The profile's icon id is fixed here, whereas SourceObjectModelBuilder takes its icon
            // id through its constructor.
            model.ImageId = 1408;
            model.Id = m.UID;
            model.Name = m.Name;
            model.Owner = docModel;

            // Values are passed as read from the profile model, with no formatting; the keys and
            // captions match the template overload one for one.
            model.AddProperty(new IncludableProperty("CompositeLimit", m.CompositeLimit, PresentationType.General, OracleDocumenterSR.PropertyNameCompositeLimit));
            model.AddProperty(new IncludableProperty("ConnectTime", m.ConnectTime, PresentationType.General, OracleDocumenterSR.PropertyNameConnectTime));
            model.AddProperty(new IncludableProperty("CpuPerCall", m.CpuPerCall, PresentationType.General, OracleDocumenterSR.PropertyNameCpuPerCall));
            model.AddProperty(new IncludableProperty("CpuPerSession", m.CpuPerSession, PresentationType.General, OracleDocumenterSR.PropertyNameCpuPerSession));
            model.AddProperty(new IncludableProperty("FailedLoginAttempts", m.FailedLoginAttempts, PresentationType.General, OracleDocumenterSR.PropertyNameFailedLoginAttempts));
            model.AddProperty(new IncludableProperty("IdleTime", m.IdleTime, PresentationType.General, OracleDocumenterSR.PropertyNameIdleTime));
            model.AddProperty(new IncludableProperty("LocalReadsPerCall", m.LocalReadsPerCall, PresentationType.General, OracleDocumenterSR.PropertyNameLocalReadsPerCall));
            model.AddProperty(new IncludableProperty("LocalReadsPerSession", m.LocalReadsPerSession, PresentationType.General, OracleDocumenterSR.PropertyNameLocalReadsPerSession));
            model.AddProperty(new IncludableProperty("PasswordGraceTime", m.PasswordGraceTime, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordGraceTime));
            model.AddProperty(new IncludableProperty("PasswordLifeTime", m.PasswordLifeTime, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordLifeTime));
            model.AddProperty(new IncludableProperty("PasswordLockTime", m.PasswordLockTime, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordLockTime));
            model.AddProperty(new IncludableProperty("PasswordReuseMax", m.PasswordReuseMax, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordReuseMax));
            model.AddProperty(new IncludableProperty("PasswordReuseTime", m.PasswordReuseTime, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordReuseTime));
            model.AddProperty(new IncludableProperty("PasswordVerifyFunction", m.PasswordVerifyFunction, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordVerifyFunction));
            // The key stays PasswordPrivateSga to match the template, although the value is read
            // from the model's PrivateSga property.
            model.AddProperty(new IncludableProperty("PasswordPrivateSga", m.PrivateSga, PresentationType.General, OracleDocumenterSR.PropertyNamePasswordPrivateSga));
            model.AddProperty(new IncludableProperty("SessionPerUser", m.SessionPerUser, PresentationType.General, OracleDocumenterSR.PropertyNameSessionPerUser));

            // The helper receives the model being filled, so the SqlScript member appears on this
            // model rather than on the owner.
            ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, dbObject, model);

            return model;
        }

        /// <summary>
        /// Empty because a profile model carries no permissions or links to resolve.
        /// </summary>
        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> docModels)
        {
        }
    }

    /// <summary>
    /// Documents an Oracle sequence: numeric settings, flags, status and dates, plus permissions
    /// and its SQL script.
    /// </summary>
    class SequenceModelBuilder : IModelBuilder, IEmptyModelBuilder
    {
        ITextCache textCache;

        public SequenceModelBuilder(ITextCache cache)
        {
            textCache = cache;
        }

        /// <summary>
        /// Template for a sequence; besides the null-valued properties it declares three member
        /// slots: Permissions as a table, SqlScript as a string list, and UsedBy as a link list.
        /// </summary>
        public IDocModel Build(IDocModel owner)
        {
            DocModel model = new DocModel("Sequence");
            model.Owner = owner;

            model.AddProperty(new IncludableProperty("InitialValue", null, PresentationType.General, OracleDocumenterSR.PropertyNameInitialValue));
            model.AddProperty(new IncludableProperty("IncrementBy", null, PresentationType.General, OracleDocumenterSR.PropertyNameIncrement));
            model.AddProperty(new IncludableProperty("MinValue", null, PresentationType.General, OracleDocumenterSR.PropertyNameMinValue));
            model.AddProperty(new IncludableProperty("MaxValue", null, PresentationType.General, OracleDocumenterSR.PropertyNameMaxValue));
            model.AddProperty(new IncludableProperty("Cache", null, PresentationType.General, OracleDocumenterSR.PropertyNameCache));
            model.AddProperty(new IncludableProperty("Cycle", null, PresentationType.General, OracleDocumenterSR.PropertyNameCycle));
            model.AddProperty(new IncludableProperty("Order", null, PresentationType.General, OracleDocumenterSR.PropertyNameOrder));
            model.AddProperty(new IncludableProperty("KeepValues", null, PresentationType.General, OracleDocumenterSR.PropertyNameKeepValues));
            model.AddProperty(new IncludableProperty("Session", null, PresentationType.General, OracleDocumenterSR.PropertyNameSession));
            model.AddProperty(new IncludableProperty("Status", null, PresentationType.General, OracleDocumenterSR.PropertyNameStatus));
            model.AddProperty(new IncludableProperty("Created", null, PresentationType.General, DocumenterSR.PropertyNameCreated));
            model.AddProperty(new IncludableProperty("LastModified", null, PresentationType.General, DocumenterSR.PropertyNameLastModified));

            model.AddMember(new IncludableProperty("Permissions", null, PresentationType.Table, true, DocumenterSR.PropertyNamePermissions));
            model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.StringList, true, DocumenterSR.PropertyNameSqlScript));
            model.AddMember(new IncludableProperty("UsedBy", null, PresentationType.LinkList, true, DocumenterSR.PropertyNameUsedBy));

            return model;
        }

        public IDocModel Build(IDbObjectModel dbObject, IDocModel docModel, BuilderContext context)
        {
            // Direct cast; any model other than OracleSequenceModel causes an
            // InvalidCastException.
            OracleSequenceModel m = (OracleSequenceModel)dbObject;

            DocModel model = new DocModel("Sequence");
            model.Id = m.UID;
            model.ImageId = 1032;
            model.Name = m.Name;
            model.Owner = docModel;

            // The core sequence settings come from SequenceBaseInfo, while KeepValues, Session,
            // Status and the dates are read directly from the Oracle sequence model.
            model.AddProperty(new IncludableProperty("InitialValue", m.SequenceBaseInfo.Initial, PresentationType.General, OracleDocumenterSR.PropertyNameInitialValue));
            model.AddProperty(new IncludableProperty("IncrementBy", m.SequenceBaseInfo.IncrementBy, PresentationType.General, OracleDocumenterSR.PropertyNameIncrement));
            model.AddProperty(new IncludableProperty("MinValue", m.SequenceBaseInfo.MinValue, PresentationType.General, OracleDocumenterSR.PropertyNameMinValue));
            model.AddProperty(new IncludableProperty("MaxValue", m.SequenceBaseInfo.MaxValue, PresentationType.General, OracleDocumenterSR.PropertyNameMaxValue));
            // Cache is the only value converted to text before it is stored; see GetCache for the
            // mapping.
            model.AddProperty(new IncludableProperty("Cache", GetCache(m.SequenceBaseInfo.CacheSize), PresentationType.General, OracleDocumenterSR.PropertyNameCache));
            model.AddProperty(new IncludableProperty("Cycle", m.SequenceBaseInfo.IsCycle, PresentationType.General, OracleDocumenterSR.PropertyNameCycle));
            model.AddProperty(new IncludableProperty("Order", m.SequenceBaseInfo.IsOrder, PresentationType.General, OracleDocumenterSR.PropertyNameOrder));
            model.AddProperty(new IncludableProperty("KeepValues", m.IsKeepValues, PresentationType.General, OracleDocumenterSR.PropertyNameKeepValues));
            model.AddProperty(new IncludableProperty("Session", m.IsSession, PresentationType.General, OracleDocumenterSR.PropertyNameSession));
            model.AddProperty(new IncludableProperty("Status", m.Status, PresentationType.General, OracleDocumenterSR.PropertyNameStatus));
            model.AddProperty(new IncludableProperty("Created", m.CreateDate, PresentationType.General, DocumenterSR.PropertyNameCreated));
            model.AddProperty(new IncludableProperty("LastModified", m.ModifyDate, PresentationType.General, DocumenterSR.PropertyNameLastModified));

            // The permission table is built from the sequence together with the object two Parent
            // levels above it, reached through each level's Object.
            PermissionDocumenter.AddPermissionsProperty(m, m.Parent.Object.Parent.Object, model);

            // Runs after permissions are added, so the SQL script member follows the Permissions
            // member on the model.
            ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, m, model);

            return model;
        }

        /// <summary>
        /// Delegates resolution of permission links to the shared PermissionDocumenter; no other
        /// dependencies are built here.
        /// </summary>
        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> docModels)
        {
            PermissionDocumenter.BuildPermissionDependencies(model);
        }

        /// <summary>
        /// Maps the cache size to display text: 0 gives NOCACHE, 20 gives DEFAULT, and anything
        /// else gives its decimal string, so 100 gives "100". Decimal equality ignores scale, so
        /// 20.0m also gives DEFAULT. The fallback ToString uses the current culture and adds no
        /// group separators, so 1000 gives "1000".
        /// </summary>
        string GetCache(decimal cacheSize)
        {
            if (cacheSize == 0)
                return "NOCACHE";
            else if (cacheSize == 20)
                return "DEFAULT";

            return cacheSize.ToString();
        }
    }

    /// <summary>
    /// Shared builder for Oracle source objects. It documents the wrapped flag, status, dates,
    /// parameters, permissions and SQL script. It declares no abstract members; a derived class
    /// only fixes the type name and icon id through the constructor.
    /// </summary>
    abstract class SourceObjectModelBuilder : IModelBuilder, IEmptyModelBuilder
    {
        ITextCache textCache;
        /// <summary>
        /// Used as the DocModel type name in both Build overloads, so a template and a filled model
        /// of the same builder share one type name.
        /// </summary>
        string typeName;
        /// <summary>
        /// Icon id applied only to filled models; the template leaves ImageId unset.
        /// </summary>
        int imageId;

        public SourceObjectModelBuilder(ITextCache cache, string type, int imageId)
        {
            textCache = cache;
            typeName = type;
            this.imageId = imageId;
        }

        /// <summary>
        /// Template for a source object. Besides Parameters, Permissions and SqlScript it declares
        /// DependsOn and UsedBy link lists, all with null values.
        /// </summary>
        public IDocModel Build(IDocModel owner)
        {
            DocModel model = new DocModel(typeName);
            model.Owner = owner;

            model.AddProperty(new IncludableProperty("Wrapped", null, PresentationType.General, OracleDocumenterSR.PropertyNameWrapped));
            model.AddProperty(new IncludableProperty("Status", null, PresentationType.General, OracleDocumenterSR.PropertyNameStatus));
            model.AddProperty(new IncludableProperty("Created", null, PresentationType.General, DocumenterSR.PropertyNameCreated));
            model.AddProperty(new IncludableProperty("LastModified", null, PresentationType.General, DocumenterSR.PropertyNameLastModified));

            model.AddMember(new IncludableProperty("Parameters", null, PresentationType.Table, true, DocumenterSR.PropertyNameParameters));
            model.AddMember(new IncludableProperty("Permissions", null, PresentationType.Table, true, DocumenterSR.PropertyNamePermissions));
            model.AddMember(new IncludableProperty("SqlScript", null, PresentationType.StringList, true, DocumenterSR.PropertyNameSqlScript));
            model.AddMember(new IncludableProperty("DependsOn", null, PresentationType.LinkList, true, DocumenterSR.PropertyNameDependsOn));
            model.AddMember(new IncludableProperty("UsedBy", null, PresentationType.LinkList, true, DocumenterSR.PropertyNameUsedBy));

            return model;
        }

        /// <summary>
        /// Direct cast; the object must be an OracleSourceObjectModel or the call throws
        /// InvalidCastException.
        /// </summary>
        public IDocModel Build(IDbObjectModel dbObject, IDocModel docModel, BuilderContext context)
        {
            OracleSourceObjectModel m = (OracleSourceObjectModel)dbObject;
            DocModel model = new DocModel(typeName);
            model.Id = m.UID;
            model.ImageId = imageId;
            model.Name = m.Name;
            model.Owner = docModel;

            model.AddProperty(new IncludableProperty("Wrapped", m.IsWrapped, PresentationType.General, OracleDocumenterSR.PropertyNameWrapped));
            model.AddProperty(new IncludableProperty("Status", m.Status, PresentationType.General, OracleDocumenterSR.PropertyNameStatus));
            model.AddProperty(new IncludableProperty("Created", m.CreateDate, PresentationType.General, DocumenterSR.PropertyNameCreated));
            model.AddProperty(new IncludableProperty("LastModified", m.ModifyDate, PresentationType.General, DocumenterSR.PropertyNameLastModified));

            // A new ParameterModelBuilder is created on each call. BuildParameterList receives
            // only the Parameter-type members of the source object, plus this model as their
            // owner. The resulting list is stored as the Parameters table member.
            ParameterModelBuilder parameterBuilder = new ParameterModelBuilder();
            model.AddMember(new IncludableProperty("Parameters", parameterBuilder.BuildParameterList(m.Members.GetMembersOfType(DbObjectType.Parameter), model),
                PresentationType.Table, true, DocumenterSR.PropertyNameParameters));

            // As with sequences, permissions are resolved against the object two Parent levels up
            // from the source object.
            PermissionDocumenter.AddPermissionsProperty(m, m.Parent.Object.Parent.Object, model);

            // Added last, so the member order on a filled model is Parameters, Permissions,
            // SqlScript.
            ModelBuilderUtils.AddSqlScriptProperty(context.Container, context.ConnectionSupport, textCache, m, model);

            return model;
        }

        /// <summary>
        /// Only permission links are resolved here; the docModels dictionary is not used.
        /// </summary>
        public void BuildDependencies(IDocModel model, IDictionary<DbObjectType, IEnumerable<IDocModel>> docModels)
        {
            PermissionDocumenter.BuildPermissionDependencies(model);
        }
    }
}
