/*
 * Resolves Oracle unique key models. Column references not yet bound to an object go through the
 * inherited ResolveColumnReferences, and every other reference, including bound columns, goes to
 * the inherited resolver.
 */
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.Repository.Describe;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleUniqueKeyModelResolver : OracleServerModelResolver
    {
        public OracleUniqueKeyModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.UniqueKey;
            }
        }

        protected override bool ResolveReference(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (IsColumnReferences(reference))
            {
                return ResolveColumnReferences(modelInfo, reference);
            }

            return base.ResolveReference(context, modelInfo, reference);
        }

        /// <summary>
        /// The same test the index resolver uses: no bound object, an object type that includes
        /// Column, and reference type Column.
        /// </summary>
        private bool IsColumnReferences(IDbObjectReference reference)
        {
            return reference.Object == null && reference.ObjectType.Contains(DbObjectType.Column) && reference.ReferenceType == DbObjectReferenceType.Column;
        }
    }
}
