using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.SqlSearch.Provider;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SqlSearch
{
    /// <summary>
    /// HR's DEPT table (its rows ACCOUNTING and RESEARCH) and EMP_V view, a procedure whose source
    /// names DEPT, a package with its body, and SCOTT's table.
    /// </summary>
    public class SqlSearchTests : StandInDatabase
    {
        private readonly IDbObjectFindProvider provider;

        public SqlSearchTests()
        {
            // ALL_SOURCE holds one row per source line with its line number, and each line ends in
            // char(10). The reported details show the line without that newline. SCOTT's DEPT_COPY
            // never appears, because every search names only HR.
            Query(@"INSERT INTO ALL_USERS VALUES ('SCOTT');
                CREATE TABLE SCOTT_DEPT (DEPTNO NUMBER, LOC VARCHAR2(13));
                INSERT INTO ALL_OBJECTS VALUES ('HR', 'DEPT', 'TABLE', 'VALID'), ('HR', 'EMP_V', 'VIEW', 'VALID'),
                    ('HR', 'RAISE_SAL', 'PROCEDURE', 'VALID'), ('HR', 'PAY', 'PACKAGE', 'VALID'), ('HR', 'PAY', 'PACKAGE BODY', 'VALID'),
                    ('SCOTT', 'DEPT_COPY', 'TABLE', 'VALID');
                INSERT INTO ALL_SOURCE VALUES ('HR', 'RAISE_SAL', 'PROCEDURE', 1, 'PROCEDURE raise_sal AS' || char(10)),
                    ('HR', 'RAISE_SAL', 'PROCEDURE', 2, 'BEGIN UPDATE dept SET dname = dname; END;' || char(10)),
                    ('HR', 'PAY', 'PACKAGE', 1, 'PACKAGE pay AS PROCEDURE run; END;' || char(10)),
                    ('HR', 'PAY', 'PACKAGE BODY', 1, 'PACKAGE BODY pay AS PROCEDURE run IS BEGIN DELETE FROM dept; END; END;' || char(10));");
            provider = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IDbObjectFindProvider>();
            provider.ConnectionSupport = Connect().ConnectionSupport;
        }

        private IList<DbObjectInfo> Search(ObjectSearchMode mode, string pattern, params string[] types) =>
            Search(new ObjectSearchOperation(provider) { SearchMode = mode, Pattern = pattern, Types = types.ToList(), Databases = new List<string> { "HR" } });

        private IList<DbObjectInfo> Search(ObjectSearchOperation operation)
        {
            System.Exception error = null;
            // The handler is attached before Start so an error is caught. Results are read right
            // after Start(true) returns, so the test relies on that call finishing the search.
            operation.Done += (s, e) => error = e.Error;
            operation.Start(true);
            Assert.Null(error);
            return operation.Results;
        }

        [Fact]
        public void ANamePatternFindsTheSchemasObjectsOfTheChosenTypes()
        {
            // The wildcard DEP* matches DEPT. Table is among the chosen types here.
            Assert.Equal(new[] { "HR.DEPT Table" }, Search(ObjectSearchMode.SearchModeExtended, "DEP*", "Table", "View", "Procedure").Select(r => r.FullName + " " + r.Type));
            // A bare "e" matches anywhere in a name, so RAISE_SAL and EMP_V are found, the
            // procedure listed first. DEPT is left out because Table is not among the types.
            Assert.Equal(new[] { "HR.RAISE_SAL Procedure", "HR.EMP_V View" }, Search(ObjectSearchMode.SearchModeExtended, "e", "View", "Procedure").Select(r => r.FullName + " " + r.Type));
        }

        [Fact]
        public void FullTextFindsTheRoutinesAndBodiesThatNameAWord()
        {
            IList<DbObjectInfo> found = Search(ObjectSearchMode.SearchModeFullText, "dept", provider.GetSearchObjectTypes(ObjectSearchMode.SearchModeFullText).ToArray());
            // Each matching source line gives one result. The body's line is reported under PAY
            // with type Package, while the spec line, which lacks dept, gives none.
            Assert.Equal(new[] { "HR.PAY Package: Line 1: PACKAGE BODY pay AS PROCEDURE run IS BEGIN DELETE FROM dept; END; END;", "HR.RAISE_SAL Procedure: Line 2: BEGIN UPDATE dept SET dname = dname; END;" },
                found.Select(r => r.FullName + " " + r.Type + ": " + r.Details).OrderBy(s => s));
        }

        [Fact]
        public void DataSearchFindsTheRowsThatHoldTheValue_MatchCaseTheOnesThatHoldItsCase()
        {
            // FindObjects limits the data search to table HR.DEPT and no views.
            System.Func<IList<DbObjectInfo>> search = () => Search(new ObjectSearchOperation(provider)
            {
                SearchMode = ObjectSearchMode.SearchModeBySchemaName,
                Pattern = "search",
                Types = provider.GetSearchObjectTypes(ObjectSearchMode.SearchModeBySchemaName),
                Databases = new List<string> { "HR" },
                FindObjects = new Dictionary<string, HashSet<string>> { { "Table", new HashSet<string> { "HR.DEPT" } }, { "View", new HashSet<string>() } }
            });
            // The lowercase pattern matches the value RESEARCH in DNAME, and the details give the
            // column and value.
            Assert.Equal(new[] { "HR.DEPT DNAME = RESEARCH" }, search().Select(r => r.FullName + " " + r.Details));
            // The option is set on the shared provider, so the next search matches case and no
            // longer finds the uppercase value.
            provider.FindOptions.MatchCase = true;
            Assert.Empty(search());
        }
    }
}
