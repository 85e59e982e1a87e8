/*
 * Adds a Permissions table property to a documentation model and later builds dependencies for
 * each permission entry in it. AddPermissionsProperty creates the property that
 * BuildPermissionDependencies reads back by name and casts to a model sequence, so it must run
 * first on the same model.
 */
using System.Collections.Generic;

using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Documenter;

namespace DocumenterBuilders
{
    internal static class PermissionDocumenter
    {
        public static void AddPermissionsProperty(IDbObjectModel dbObject, IDbObjectModel permissionSource, IDocModel docModel)
        {
            // Oracle type and object type models pass DbObjectType.Type to the builder, and every
            // other object passes null.
            PermissionModelBuilder builder = new PermissionModelBuilder(dbObject, (dbObject is OracleTypeModel || dbObject is OracleObjectTypeModel) ?
                DbObjectType.Type : null);
            // Uses the grandparent owner when one exists, otherwise the direct owner.
            var owner = docModel.Owner.Owner ?? docModel.Owner;
            docModel.AddMember(new IncludableProperty("Permissions", builder.GetPermissionsOnObject(permissionSource.Members.GetMembersOfType(DbObjectType.Permission), owner), PresentationType.Table, true, DocumenterSR.PropertyNamePermissions));
        }

        public static void BuildPermissionDependencies(IDocModel docModel)
        {
            PermissionModelBuilder builder = new PermissionModelBuilder((IDbObjectReference)null);
            foreach (IDocModel member in (IEnumerable<IDocModel>)docModel.GetMember("Permissions").Value)
                builder.BuildDependencies(member, null);
        }
    }
}
