/*
 * Resolves references of Oracle index models. ResolveReference sends unique-key references to
 * pairing the index with a unique key of the same name. It sends index references to finding a
 * sibling index of the same name, and unbound column references to the inherited column
 * resolution. Anything else falls through to the base resolver. After resolution, a unique index
 * marks its bound columns as unique.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Repository.Describe;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleIndexModelResolver : OracleServerModelResolver
    {
        public OracleIndexModelResolver(IIocContainer container)
            : base(container)
        {
        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.Index;
            }
        }

        protected override bool ResolveReference(IBindingContext context, BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.ReferenceType == DbObjectReferenceType.UniqueKey)
            {
                return ResolveRelatedKeyOfIndex(modelInfo);
            }

            if (reference.ReferenceType == DbObjectReferenceType.Index)
            {
                return ResolvePrimaryIndex(modelInfo, reference);
            }

            if (IsColumnReferences(reference))
            {
                return ResolveColumnReferences(modelInfo, reference);
            }

            return base.ResolveReference(context, modelInfo, reference);
        }

        /// <summary>
        /// Column flags are set only after references resolve, because SetUniqueColumns reads the
        /// Object of each column reference.
        /// </summary>
        protected override bool AfterResolve(IBindingContext context, BinderModelInfo modelInfo)
        {
            SetUniqueColumns(modelInfo);
            return base.AfterResolve(context, modelInfo);
        }

        /// <summary>
        /// Only column references that are still unbound go to ResolveColumnReferences; bound ones
        /// fall through to the base resolver.
        /// </summary>
        private bool IsColumnReferences(IDbObjectReference reference)
        {
            return reference.Object == null && reference.ObjectType.Contains(DbObjectType.Column) && reference.ReferenceType == DbObjectReferenceType.Column;
        }
        
        /// <summary>
        /// Marks the columns of a unique index as unique and stops at the first column reference
        /// that is still unbound, so any columns after it keep their current flag.
        /// </summary>
        private void SetUniqueColumns(BinderModelInfo modelInfo)
        {
            IIndexModel indexInfo = (IIndexModel)modelInfo.Model;
            if (indexInfo.IsUnique)
            {
                foreach (IDbObjectReference item in indexInfo.Columns)
                {
                    ColumnModel columnModel = (ColumnModel)item.Object;
                    if (columnModel == null)
                    {
                        break;
                    }
                    columnModel.IsUnique = true;
                }
            }
        }

        /// <summary>
        /// Links an OracleIndexModel and an OracleUniqueKeyModel in both directions when they share
        /// a name and the key has a RelatedIndex slot. Returns false when the index's parent is
        /// unbound or no such key exists.
        /// </summary>
        private bool ResolveRelatedKeyOfIndex(BinderModelInfo modelInfo)
        {
            IDbObjectModel dbObjectModel = modelInfo.Model.Parent.Object;

            if (dbObjectModel == null)
            {
                return false;
            }

            OracleIndexModel oracleIndexModel = modelInfo.Model as OracleIndexModel;
            // These cases count as success with no work to do: the model is not an Oracle index,
            // has no related-key slot, or is already linked.
            if (oracleIndexModel == null || oracleIndexModel.RelatedKey == null || oracleIndexModel.RelatedKey.Object != null)
            {
                return true;
            }

            OracleUniqueKeyModel oracleUniqueKeyModel = null;
            foreach (OracleUniqueKeyModel item in dbObjectModel.Members.GetMembersOfType(DbObjectType.UniqueKey))
            {
                if (IsNameEquals(item.Name, oracleIndexModel.Name) && item.RelatedIndex != null)
                {
                    oracleUniqueKeyModel = item;
                    break;
                }
            }

            bool result = oracleUniqueKeyModel != null;
            if (oracleUniqueKeyModel != null)
            {
                oracleIndexModel.RelatedKey.Object = oracleUniqueKeyModel;
                oracleUniqueKeyModel.RelatedIndex.Object = oracleIndexModel;
            }

            return result;
        }

        /// <summary>
        /// Binds an index reference to the sibling index of the same name under the index's parent,
        /// or under modelInfo.ParentModel when the parent reference is unbound. With no parent at
        /// all it returns true without binding. With a parent but no matching name it returns
        /// false.
        /// </summary>
        private bool ResolvePrimaryIndex(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            IDbObjectModel dbObjectModel = modelInfo.Model.Parent.Object ?? modelInfo.ParentModel;
            if (dbObjectModel == null)
            {
                return true;
            }

            string name = reference.Name;
            foreach (IDbObjectModel item in dbObjectModel.Members.GetMembersOfType(DbObjectType.Index))
            {
                if (IsNameEquals(name, item.Name))
                {
                    reference.Object = item;
                    return true;
                }
            }

            return false;
        }
    }
}
