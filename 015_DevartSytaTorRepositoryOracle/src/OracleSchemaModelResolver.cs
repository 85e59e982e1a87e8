/*
 * Resolves references of models whose ModelType is Database. A reference of type 301 is bound by
 * name to a source database, and every other reference goes to the inherited resolver.
 */
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleSchemaModelResolver : OracleServerModelResolver
    {
        public OracleSchemaModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get { return DbObjectType.Database; }
        }

        protected override bool ResolveReference(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if ((int)reference.ReferenceType != 301)
            {
                return base.ResolveReference(context, modelInfo, reference);
            }

            return ResolveSourceSchema(context, modelInfo, reference);
        }

        private bool ResolveSourceSchema(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            IDbObjectModel model = modelInfo.Model;
            IDbObjectModel parentModel = modelInfo.ParentModel;
            
            var referenceFullName = reference.GetFullName();

            // A qualified name with a non-empty first part, such as [SRV, HR], makes the root
            // server named SRV the container. Otherwise the model's own parent is used. A server
            // name that matches no root gives null.
            parentModel = referenceFullName.Count > 1 && !string.IsNullOrEmpty(referenceFullName[0]) ? 
                (context.GetRootObjects(DbObjectType.Server).FirstOrDefault(root => IsNameEquals(root.Name, referenceFullName[0]))) : 
                model.Parent.Object;

            // With no container, the reference binds to a root database that has the reference's
            // name, has no parent and is not the model itself. With a container, it binds to the
            // container's database member of that name.
            reference.Object = parentModel == null
                ? context.GetRootObjects(DbObjectType.Database)
                    .FirstOrDefault(root =>
                        root != model && root.Parent.Object == null &&
                        IsNameEquals(root.Name, reference.Name))
                : parentModel.Members.GetMembersOfType(DbObjectType.Database)
                    .FirstOrDefault(db => IsNameEquals(db.Name, reference.Name));


            // True only when a database was found and bound.
            return reference.Object != null;
        }
    }
}
