/*
 * Base for every Oracle resolver, and the binder's default resolver. It changes only the parent
 * lookup: a table-source member whose parent is a parameter is placed under that parameter's data
 * type.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Repository.Describe;
using Devart.SytaTor.Repository.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleServerModelResolver : ModelResolver
    {
        public OracleServerModelResolver(IIocContainer container) 
            : base(container)
        {

        }

        protected override IDbObjectModel GetParent(IBindingContext context, BinderModelInfo modelInfo)
        {
            IDbObjectModel dbObjectModel = base.GetParent(context, modelInfo);
            // For a Parameter parent and a model whose type is in TableSourceMembers, the returned
            // parent becomes the parameter's DataType object, which takes the parameter's RootUID
            // when its own is empty.
            if (dbObjectModel != null && dbObjectModel.Type == DbObjectType.Parameter && DbObjectType.TableSourceMembers.Contains(modelInfo.Model.Type))
            {
                ParameterModel parameterModel = dbObjectModel as ParameterModel;
                dbObjectModel = parameterModel.DataType.Object;
                if (string.IsNullOrEmpty(dbObjectModel.RootUID))
                {
                    dbObjectModel.RootUID = ((DbObjectModel)parameterModel).RootUID;
                }

                // ParentModel still records the parameter itself, while the method returns the
                // data type.
                modelInfo.ParentModel = parameterModel;
            }
            else
            {
                modelInfo.ParentModel = dbObjectModel;
            }
            return dbObjectModel;
        }
    }
}
