/*
 * Builds an Oracle object-model graph by hand and runs the provider's binder over it. The graph
 * holds server, schema HR, table EMP with two columns, an index and a key, two triggers and a
 * view. References are given only by name, type and an optional parent reference. The test checks
 * that the binder set each reference's Object to the matching model and derived dependencies and
 * uniqueness. Only the trigger on a table that does not exist stays unresolved. The constructor
 * initializes the service manager so the Oracle container can be resolved.
 */
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository.Interfaces;
using Xunit;

namespace SytaTor.Tests.Repository
{
    public class BindingTests : IsolatedSettings
    {
        public BindingTests()
        {
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
        }

        /// <summary>
        /// A name made of a single "Name" part, with a null second argument.
        /// </summary>
        private static ObjectModelName Name(string name) => new ObjectModelName(null) { Parts = { { "Name", name } } };

        private static DbObjectReference Ref(string name, DbObjectType type, DbObjectReferenceType referenceType, DbObjectReference parent = null) =>
            new DbObjectReference { Name = name, ObjectType = type, ReferenceType = referenceType, Parent = parent };

        /// <summary>
        /// A table reference whose parent is a database reference named "hr" in lower case, while
        /// the schema model is named HR.
        /// </summary>
        private static DbObjectReference Table(string name) =>
            Ref(name, DbObjectType.Table, DbObjectReferenceType.CreateDatabase, Ref("hr", DbObjectType.Database, DbObjectReferenceType.Read));

        /// <summary>
        /// HR's table EMP (EMPNO, ENAME) with its primary key and the key's index, a trigger on EMP,
        /// a view over EMP's columns, and a trigger on a table that is not there.
        /// </summary>
        [Fact]
        public void TheOracleBinderBindsAModelGraph_AMissingObjectStaysUnresolved()
        {
            var server = new OracleServerModel(null);
            var schema = new OracleSchemaModel(Name("HR"), null);
            var emp = new OracleTableModel(Name("EMP"), null);
            var empno = new OracleColumnModel(Name("EMPNO"), null);
            var ename = new OracleColumnModel(Name("ENAME"), null);
            // The index and the key refer to each other only by name and type; the binder fills
            // both Objects.
            var index = new OracleIndexModel(Name("EMP_PK"), null) { IsUnique = true, RelatedKey = Ref("EMP_PK", DbObjectType.UniqueKey, DbObjectReferenceType.UniqueKey) };
            // The index names its column "empno" in lower case, and it still binds to EMPNO below,
            // so the binder matches these names without regard to case.
            index.AddReference(Ref("empno", DbObjectType.Column, DbObjectReferenceType.Column));
            var key = new OracleUniqueKeyModel(Name("EMP_PK"), null) { RelatedIndex = Ref("EMP_PK", DbObjectType.Index, DbObjectReferenceType.Index) };
            var trigger = new OracleTriggerModel(Name("EMP_TRG"), null) { Target = Table("EMP") };
            var orphan = new OracleTriggerModel(Name("OLD_TRG"), null) { Target = Table("OLD_EMP") };
            var view = new OracleViewModel(Name("EMP_V"), null);
            var id = new OracleColumnModel(Name("ID"), null);
            var label = new OracleColumnModel(Name("LABEL"), null);
            // The view refers to EMP's columns in order. Its own columns bind to them by that
            // order: ID to EMPNO and LABEL to ENAME.
            view.AddReference(Ref("EMPNO", DbObjectType.Column, DbObjectReferenceType.Column, Table("EMP")));
            view.AddReference(Ref("ENAME", DbObjectType.Column, DbObjectReferenceType.Column, Table("EMP")));
            // Members are attached only after every reference is set, and the binder walks the
            // graph from the server.
            server.Members.Add(schema);
            foreach (IDbObjectModel model in new IDbObjectModel[] { emp, trigger, orphan, view })
            {
                schema.Members.Add(model);
            }
            foreach (IDbObjectModel model in new IDbObjectModel[] { empno, ename, index, key })
            {
                emp.Members.Add(model);
            }
            view.Members.Add(id);
            view.Members.Add(label);

            var binder = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IDbObjectBinder>();
            var infos = binder.Bind(new[] { server });

            Assert.Same(emp, trigger.Target.Object);
            Assert.Contains(trigger, emp.Dependencies);
            Assert.Same(key, index.RelatedKey.Object);
            Assert.Same(index, key.RelatedIndex.Object);
            Assert.Same(empno, index.Columns.Single().Object);
            // EMPNO is the only column of a unique index, so it is marked unique; ENAME is not.
            Assert.True(empno.IsUnique);
            Assert.False(ename.IsUnique);
            Assert.Same(empno, id.GetReference(DbObjectReferenceType.Column).Object);
            Assert.Same(ename, label.GetReference(DbObjectReferenceType.Column).Object);

            Assert.Null(orphan.Target.Object);
            // The trigger on OLD_EMP is reported Unresolved. Every other model has the Resolved
            // flag, and the model's name is the failure message.
            Assert.Equal(BindStatus.Unresolved, infos.Single(i => i.Model == orphan).Status);
            Assert.All(infos.Where(i => i.Model != orphan), i => Assert.True(i.Status.HasFlag(BindStatus.Resolved), i.Model.Name));
        }
    }
}
