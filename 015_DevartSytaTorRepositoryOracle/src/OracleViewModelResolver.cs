/*
 * Resolves Oracle views, and after resolution links each view column to one of the view's Column
 * references by position.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleViewModelResolver : OracleServerModelResolver
    {
        public OracleViewModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        public override DbObjectType ModelType
        {
            get
            {
                return DbObjectType.View;
            }
        }

        protected override bool AfterResolve(IBindingContext context, BinderModelInfo modelInfo)
        {
            // The non-short-circuit & runs both steps, so base AfterResolve runs even when column
            // linking returns false.
            return ResolveViewColumn(modelInfo) & base.AfterResolve(context, modelInfo);
        }

        private bool ResolveViewColumn(BinderModelInfo modelInfo)
        {
            IDbObjectModel model = modelInfo.Model;
            IList<IDbObjectModel> membersOfType = model.Members.GetMembersOfType(DbObjectType.Column);
            // A view with no column members makes this step return false.
            if (membersOfType.Count == 0)
            {
                return false;
            }

            if (membersOfType.All(x => x.GetReference(DbObjectReferenceType.Column) != null))
            {
                return true;
            }

            List<IDbObjectReference> list = model.References.Where(x => x.ReferenceType == DbObjectReferenceType.Column).ToList();
            // Links are made only when the counts match, pairing the i-th column with the i-th
            // Column reference and skipping columns that already have one. For example, 3 columns
            // with 3 references link pairwise, while 3 columns with 2 references link nothing yet
            // still return true.
            if (membersOfType.Count == list.Count)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (membersOfType[i].GetReference(DbObjectReferenceType.Column) == null)
                    {
                        membersOfType[i].AddReference(list[i]);
                    }
                }
            }

            return true;
        }
    }
}
