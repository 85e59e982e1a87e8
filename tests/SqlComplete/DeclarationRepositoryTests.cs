using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SqlComplete
{
    /// <summary>
    /// The declaration repository over the stand-in's dictionary: schemas, a table's columns, a
    /// package's routines with their parameters, a public synonym.
    /// </summary>
    public class DeclarationRepositoryTests : StandInDatabase
    {
        [Fact]
        public void KindsCombineAndCompareByTheirBitsBeyondTheFirst64()
        {
            BitSet routine = DeclarationType.Procedure | DeclarationType.Function;
            // The union is declared as BitSet, but at run time it is a DbObjectType.
            Assert.IsType<DbObjectType>(routine);
            // Routine equals exactly the union of Procedure and Function, and masking with one
            // kind gives that kind back.
            Assert.True(routine == DeclarationType.Routine && (routine & DeclarationType.Function) == DeclarationType.Function);
            // When an intersection shares no bits, it compares equal to both 0 and None, and
            // default(BitSet) is None as well.
            Assert.True((routine & DeclarationType.Table) == 0 && (routine & DeclarationType.Table) == DeclarationType.None && default(BitSet) == DeclarationType.None);
            // The key is built with Function first and looked up with Procedure first, yet the
            // lookup finds it, so equality and hashing depend only on which bits are set.
            Assert.Equal(1, new Dictionary<BitSet, int> { [DeclarationType.Routine] = 1 }[DeclarationType.Function | DeclarationType.Procedure]);
            BitSet high = DeclarationType.XmlSchemaCollection | DeclarationType.Table;
            Assert.True(high.Contains(DeclarationType.XmlSchemaCollection) && !high.Contains(DeclarationType.Keyword) && (high & DeclarationType.Keyword) == 0);
            // Split breaks a set into its single kinds, and the expected order puts Table before
            // XmlSchemaCollection.
            Assert.Equal(new[] { "Table", "XmlSchemaCollection" }, high.Split().Select(t => t.ToString()));
        }

        [Fact]
        public void TheServerScopeLoadsSchemasObjectsColumnsRoutinesAndSynonymsFromTheDictionary()
        {
            // HR owns table EMP and package PKG, which has both a spec row and a body row. EMP's
            // columns carry COLUMN_ID order. GET_NAME's argument at POSITION 0 with a NULL name is
            // the return value: it becomes the function's data type, not a parameter, as the
            // checks on getName show.
            Query(@"
                INSERT INTO ALL_OBJECTS VALUES ('HR', 'EMP', 'TABLE', 'VALID'), ('HR', 'PKG', 'PACKAGE', 'VALID'), ('HR', 'PKG', 'PACKAGE BODY', 'VALID');
                INSERT INTO ALL_TAB_COLUMNS (OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, COLUMN_ID)
                  VALUES ('HR', 'EMP', 'EMPNO', 'NUMBER', 22, 4, 0, 1), ('HR', 'EMP', 'ENAME', 'VARCHAR2', 10, NULL, NULL, 2);
                INSERT INTO ALL_PROCEDURES (OWNER, OBJECT_NAME, PROCEDURE_NAME, SUBPROGRAM_ID) VALUES ('HR', 'PKG', 'RAISE_SAL', 1), ('HR', 'PKG', 'GET_NAME', 2);
                INSERT INTO ALL_ARGUMENTS (OWNER, PACKAGE_NAME, OBJECT_NAME, SUBPROGRAM_ID, ARGUMENT_NAME, POSITION, DATA_LEVEL, DATA_TYPE, IN_OUT) VALUES
                  ('HR', 'PKG', 'RAISE_SAL', 1, 'P_EMPNO', 1, 0, 'NUMBER', 'IN'), ('HR', 'PKG', 'RAISE_SAL', 1, 'P_PCT', 2, 0, 'NUMBER', 'IN/OUT'),
                  ('HR', 'PKG', 'GET_NAME', 2, NULL, 0, 0, 'VARCHAR2', 'OUT'), ('HR', 'PKG', 'GET_NAME', 2, 'P_EMPNO', 1, 0, 'NUMBER', 'IN');
                INSERT INTO ALL_SYNONYMS (OWNER, SYNONYM_NAME, TABLE_OWNER, TABLE_NAME) VALUES ('PUBLIC', 'EMPLOYEES', 'HR', 'EMP');");
            IDataConnectionSupport connection = Connect().ConnectionSupport;
            connection.Open();
            // The connection is opened before the scope is registered under its database.
            SqlCompleteUtils.AddServerScope(connection, connection.Database);

            IDeclarationRepository repository = ServiceManager.GetService<IDeclarationRepository>();
            IIncompletesStorage loader = repository.CreateLoader(connection);
            var roots = repository.GetScopeRoots(new[] { SqlCompleteUtils.GetConnectionScopeMoniker(connection) }, loader);
            // Both the schema that owns the objects and PUBLIC, which owns the synonym, become
            // roots, and each is typed as a Database declaration.
            Assert.Equal(new[] { "HR", "PUBLIC" }, roots.Select(r => r.Name).OrderBy(n => n));
            Assert.All(roots, r => Assert.True(r.Type == DeclarationType.Database));

            var hr = (ICompositeDeclaration)roots.First(r => r.Name == "HR");
            hr.LoadMembers(DeclarationType.SchemaLevelObjects, loader);
            var emp = (ICompositeDeclaration)hr.Members.GetMembersOfType(DeclarationType.Table).Single();
            Assert.Same(hr, emp.Parent);
            emp.LoadMembers(DeclarationType.Column, loader);
            // NUMBER with precision 4 and scale 0 renders as NUMBER(4), and VARCHAR2 takes
            // DATA_LENGTH, giving VARCHAR2(10). Columns come back in COLUMN_ID order.
            Assert.Equal(new[] { "EMPNO NUMBER(4)", "ENAME VARCHAR2(10)" },
                emp.Members.GetMembersOfType(DeclarationType.Column).Select(c => c.Name + " " + ((ITypedDeclaration)c).DataTypeInfo.GetTypeString(null)));

            var package = (PackageDeclaration)hr.Members.GetMembersOfType(DeclarationType.Package).Single();
            // HasBody is true because PKG has a PACKAGE BODY row.
            Assert.True(package.HasBody);
            package.LoadMembers(DeclarationType.PackageLevelObjects, loader);
            var routines = package.Members.GetMembersByMask(DeclarationType.Routine);
            // Routines are listed in SUBPROGRAM_ID order.
            Assert.Equal(new[] { "RAISE_SAL", "GET_NAME" }, routines.Select(r => r.Name));
            var raise = (ICompositeDeclaration)routines[0];
            Assert.True(raise.Type == DeclarationType.Procedure);
            // IN maps to Input, and IN/OUT maps to InputOutput.
            Assert.Equal(new[] { "Input", "InputOutput" },
                raise.Members.GetMembersOfType(DeclarationType.Parameter).Cast<ParameterDeclaration>().Select(p => p.Direction.ToString()));
            var getName = (FunctionDeclaration)routines[1];
            Assert.Equal("VARCHAR2", getName.DataTypeInfo.GetTypeString(null));
            Assert.Equal("P_EMPNO", getName.Members.Single().Name);

            var publicSchema = (ICompositeDeclaration)roots.First(r => r.Name == "PUBLIC");
            publicSchema.LoadMembers(DeclarationType.Synonym, loader);
            var synonym = (IDeclarationReference)publicSchema.Members.GetMembersOfType(DeclarationType.Synonym).Single();
            Assert.Equal("EMPLOYEES", synonym.Name);
            // ReferenceText joins TABLE_OWNER and TABLE_NAME with a dot.
            Assert.Equal("HR.EMP", synonym.ReferenceText);
            Assert.Equal("PackageBody", DeclarationType.ToDbObjectConstant(DeclarationType.PackageBody));
        }
    }
}
