/*
 * Binds Oracle database object models by plugging Oracle resolvers into the shared DbObjectBinder.
 * The constructor registers one resolver per object kind, and CreateDefaultResolver supplies the
 * plain Oracle resolver for any kind without its own. Schemas count as root objects in addition to
 * whatever the base class treats as roots. When a trigger alter model has no targets, it is
 * attached to the matching triggers instead of going through the base handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Devart.SytaTor.DbObjectModels;
using Devart.Shell;
using Devart.SytaTor.Repository.Interfaces;
using Devart.SytaTor.Repository.Oracle;
using Devart.SytaTor.Repository.Describe;
using Devart.SytaTor;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Repository.Oracle
{
    internal class OracleDbObjectBinder : DbObjectBinder
    {
        public OracleDbObjectBinder(IIocContainer container, IBindingContext context) : base(container, context)
        {
            // Each resolver here overrides ModelType with its own kind (Trigger, Table, Index and
            // so on), and the schema resolver reports Database.
            RegisterModelResolvers(new IModelResolver[]
            {
                new OracleSchemaModelResolver(container),
                new OracleTriggerModelResolver(container),
                new OracleTableModelResolver(container),
                new OracleIndexModelResolver(container),
                new OracleViewModelResolver(container),
                new OracleUniqueKeyModelResolver(container),
                new OracleMaterializedViewModelResolver(container),
                new OraclePermissionModelResolver(container),
                new OracleRoleModelResolver(container)
            });
        }

        public override bool IsRoot(DbObjectType type)
        {
            return base.IsRoot(type) || type == DbObjectType.Schema;
        }

        protected override IModelResolver CreateDefaultResolver()
        {
            return (IModelResolver)new OracleServerModelResolver(base.Container);
        }

        protected override void OnTargetsEmpty(IAlterObjectModel alterModel)
        {
            if (((IDbObjectModel)alterModel).Type == DbObjectType.Trigger)
            {
                AttachAlterToTriggers(alterModel);
            }
            else
            {
                base.OnTargetsEmpty(alterModel);
            }
        }

        /// <summary>
        /// Attaches the alter to triggers through AddAlter. If the alter's parent is a database or
        /// server, every trigger in that container gets it. Otherwise the CreateDatabase reference
        /// names the target object, and only those triggers in the target's parent whose Target is
        /// that object get it.
        /// </summary>
        private void AttachAlterToTriggers(IAlterObjectModel alterModel)
        {
            IDbObjectReference dbObjectReference = ((IDbObjectModel)alterModel).Parent;

            // flag is true for a parent below database level, such as a table; in that case the
            // trigger target comes from the CreateDatabase reference.
            bool flag = dbObjectReference.ObjectType != DbObjectType.Database && dbObjectReference.ObjectType != DbObjectType.Server;
            if (flag)
            {
                dbObjectReference = ((IDbObjectModel)alterModel).GetReference(DbObjectReferenceType.CreateDatabase);
            }

            IDbObjectModel dbObjectModel = base.Context.Resolve(dbObjectReference);
            IList<IDbObjectModel> list = null;
            if (flag)
            {
                // Triggers are members of the target's parent, so for a table the list comes from
                // the object that contains the table.
                list = dbObjectModel.Parent.Object.Members.GetMembersOfType(DbObjectType.Trigger);
            }
            else
            {
                list = dbObjectModel.Members.GetMembersOfType(DbObjectType.Trigger);
            }

            // Without a trigger list there is nothing to attach, and the alter is left unattached.
            if (list == null)
            {
                return;
            }

            foreach (IDbObjectModel item in list)
            {
                TriggerModel triggerModel = item as TriggerModel;
                if (triggerModel != null && (!flag || triggerModel.Target.Object == dbObjectModel))
                {
                    ((DbObjectModel)triggerModel).AddAlter(alterModel);
                }
            }
        }
    }
}
