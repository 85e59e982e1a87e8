/*
 * Builds an Oracle trigger model from each row: its target object, event, timing, status, clauses
 * and dates. The Oracle parser's token source then scans the trigger's DESCRIPTION text for UPDATE
 * OF columns and FOLLOWS triggers. The constructor looks up the token numbers once from the Oracle
 * syntax schema. BeforeFetch stores the database root model, and Read and GetSchemaName both
 * depend on it, so BeforeFetch must run before any row is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace DocumenterBuilders
{
    internal class TriggersReader : OracleReaderBase
    {
        /// <summary>
        /// These token numbers are fetched once from the Oracle syntax schema, and the description
        /// scanner compares each token's Type against them.
        /// </summary>
        private readonly int updateToken;
        private readonly int ofToken;
        private readonly int followsToken;
        private readonly int dotToken;
        private readonly int commaToken;
        /// <summary>
        /// Set in BeforeFetch; it serves as parent, as root UID, and as the fallback schema name.
        /// </summary>
        private IDbObjectModel databaseModel;
        private ITokenSourceProvider tokenSourceProvider;
        private ISyntaxSchema syntaxSchema;

        public TriggersReader() : base(TriggerLabel)
        {
            var container = ServiceManager.GetContainer(Constants.OracleProviderId);
            tokenSourceProvider = container.Resolve<ITokenSourceProvider>();
            syntaxSchema = container.Resolve<ISyntaxSchema>();
            updateToken = syntaxSchema.GetTokenNumber("UPDATE");
            ofToken = syntaxSchema.GetTokenNumber("OF");
            followsToken = syntaxSchema.GetTokenNumber("FOLLOWS");
            dotToken = syntaxSchema.GetTokenNumber(".");
            commaToken = syntaxSchema.GetTokenNumber(",");
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("Trigger", schemaName);
        }

        public override void BeforeFetch()
        {
            base.BeforeFetch();

            databaseModel = Context.GetRootModel(DbObjectType.Database);
        }

        public override void Read(IDataReader reader)
        {
            var objectModelName =
                new Devart.SytaTor.DbObjectModels.ObjectModelName(Context.NameConverter, null)
                {
                    Parts =
                        {
                            { "Schema", GetSchemaName(reader) },
                            { "Name", reader.GetString(reader.GetOrdinal("TRIGGER_NAME"))}
                        }
                };
            objectModelName.ParentUID = objectModelName.RootUID = databaseModel.UID;

            OracleTriggerModel model = new OracleTriggerModel(objectModelName, GetLocation());
            model.Name = reader.GetString(reader.GetOrdinal("TRIGGER_NAME"));
            model.DefinitionText = reader.GetString(reader.GetOrdinal("TRIGGER_BODY"));
            model.TriggerOn = reader.GetString(reader.GetOrdinal("BASE_OBJECT_TYPE")).Trim();

            string tableOwner = reader.GetString(reader.GetOrdinal("TABLE_OWNER"));
            string tableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));

            // TriggerOn has already been trimmed and is lower-cased here. A "schema" trigger
            // targets a Database-typed reference named after the owner. A "database" trigger
            // targets the server root model. Any other base object type throws
            // InvalidOperationException and stops the read.
            switch (model.TriggerOn.ToLowerInvariant())
            {
                case "table":
                    model.Target = CreateReference(tableOwner, tableName, DbObjectType.Table, DbObjectReferenceType.Read);
                    break;
                case "view":
                    model.Target = CreateReference(tableOwner, tableName, DbObjectType.View, DbObjectReferenceType.Read);
                    break;
                case "schema":
                    model.Target = new Devart.SytaTor.DbObjectModels.DbObjectReference { ReferenceType = DbObjectReferenceType.Read, Name = tableOwner, Location = GetLocation(), ObjectType = DbObjectType.Database };
                    break;
                case "database":
                    model.Target = new Devart.SytaTor.DbObjectModels.DbObjectReference
                    {
                        ReferenceType = DbObjectReferenceType.Read,
                        Location = GetLocation(),
                        ObjectType = DbObjectType.Server,
                        Object = Context.GetRootModel(DbObjectType.Server)
                    };
                    break;
                default:
                    throw new InvalidOperationException();
            }

            string sTriggeringEvent = reader.GetString(reader.GetOrdinal("TRIGGERING_EVENT")).Trim();
            // The event is upper-cased and every "ERROR" becomes "SERVERERROR". For example,
            // "error" gives "SERVERERROR", and "INSERT OR UPDATE" stays the same.
            model.Event = sTriggeringEvent.ToUpper().Replace("ERROR", "SERVERERROR");

            string sTriggerType = reader.GetString(reader.GetOrdinal("TRIGGER_TYPE"));

            // The first run of non-space characters becomes the timing, and the rest becomes the
            // timing object. For example, "BEFORE EACH ROW" gives timing "BEFORE" and last "EACH
            // ROW", and "AFTER STATEMENT" gives "AFTER" and "STATEMENT". An empty or all-blank
            // value does not match, so both properties stay unset.
            Match match = Regex.Match(sTriggerType, @"(?<timing>\S+)\s?(?<last>.*)");

            if (match.Success)
            {
                model.Timing = match.Groups["timing"].Value;
                model.TimingObject = match.Groups["last"].Value;
            }

            model.Status = reader.GetString(reader.GetOrdinal("status"));
            // Only an exact, case-sensitive "ENABLED" counts as enabled.
            model.Enabled = model.Status == @"ENABLED";

            model.ReferencingName = reader.GetString(reader.GetOrdinal("REFERENCING_NAMES"));
            model.WhenClause = reader.GetString(reader.GetOrdinal("WHEN_CLAUSE"));

            model.ActionType = reader.GetString(reader.GetOrdinal("ACTION_TYPE"));
            ParseDescription(reader.GetString(reader.GetOrdinal("DESCRIPTION")), model);

            model.Created = reader.GetDateTime(reader.GetOrdinal("created"));
            model.LastModified = reader.GetDateTime(reader.GetOrdinal("last_ddl_time"));

            model.Parent = CreateObjectReference(databaseModel.Name,
                DbObjectType.Database,
                DbObjectReferenceType.None);
            model.Parent.Object = databaseModel;
            AddModel(model);
        }

        /// <summary>
        /// When the result set has no OWNER column (a negative index), the database model's name is
        /// used as the schema.
        /// </summary>
        private string GetSchemaName(IDataReader reader)
        {
            var ownerIndex = FindFieldIndex(reader, "OWNER");
            if (ownerIndex < 0)
            {
                return databaseModel.Name;
            }
            return reader.GetString(ownerIndex);
        }

        /// <summary>
        /// Walks every token of the description. After UPDATE followed by OF, it reads the column
        /// list. On FOLLOWS, when the server supports it, it reads the list of trigger names. After
        /// each list, tok is set to the token where the list reader stopped, so the FOLLOWS test
        /// checks the current token and not a stale one. The loop's next NextToken then moves past
        /// that stopping token.
        /// </summary>
        private void ParseDescription(string definitionText, OracleTriggerModel model)
        {
            ISqlTokenSource tokenSource = tokenSourceProvider.GetTokens(definitionText, true);

            while (tokenSource.NextToken())
            {
                IToken tok = tokenSource.CurrentToken;

                if (tok.Type == updateToken)
                {
                    if (tokenSource.NextToken())
                    {
                        tok = tokenSource.CurrentToken;
                        if (tok.Type == ofToken)
                        {
                            model.UpdateColumns = ReadUpdateColumns(tokenSource);
                            tok = tokenSource.CurrentToken;
                        }
                    }
                }
                if (tok.Type == followsToken &&
                    Context.ServerInfo.IsPropertySupported("SupportsTriggerFollows"))
                {
                    model.FollowTriggers = ReadFollowTriggers(tokenSource);
                    tok = tokenSource.CurrentToken;
                }
            }
        }

        /// <summary>
        /// Starts on OF, moves to the first name and then adds one name after each comma. Each name
        /// goes through NameConverter.Validate. For example, "UPDATE OF SAL, COMM ON EMP" gives
        /// [SAL, COMM], and parsing stops at ON. At end of input the list stays empty.
        /// </summary>
        private List<string> ReadUpdateColumns(ISqlTokenSource tokenSource)
        {
            List<string> result = new List<string>();

            if (tokenSource.NextToken())
            {
                if (!tokenSource.CurrentToken.IsEof)
                {
                    result.Add(
                        Context.NameConverter.Validate(
                            tokenSource.CurrentToken.Text, ValidateOptions.CaseSensitive, null));
                    tokenSource.NextToken();
                }
            }
            while (tokenSource.CurrentToken.Type == commaToken && tokenSource.NextToken())
            {
                result.Add(
                    Context.NameConverter.Validate(
                        tokenSource.CurrentToken.Text, ValidateOptions.CaseSensitive, null));
                tokenSource.NextToken();
            }
            return result;
        }

        /// <summary>
        /// Starts on FOLLOWS and reads names separated by commas. A name followed by a dot is
        /// joined with the next token into "owner.name". For example, "FOLLOWS HR.T1, T2" gives
        /// ["HR.T1", "T2"]. Each part is validated separately, and the dot is put back between the
        /// parts.
        /// </summary>
        private List<string> ReadFollowTriggers(ISqlTokenSource tokenSource)
        {
            List<string> result = new List<string>();
            if (tokenSource.NextToken())
            {
                if (!tokenSource.CurrentToken.IsEof)
                {
                    string buf = Context.NameConverter.Validate(
                        tokenSource.CurrentToken.Text,
                        ValidateOptions.CaseSensitive,
                        null);
                    tokenSource.NextToken();
                    if (tokenSource.CurrentToken.Type == dotToken &&
                        tokenSource.NextToken())
                    {
                        result.Add(
                            buf + @"." +
                            Context.NameConverter.Validate(
                                tokenSource.CurrentToken.Text,
                                ValidateOptions.CaseSensitive,
                                null));
                        tokenSource.NextToken();
                    }
                    else
                    {
                        result.Add(buf);
                    }
                }
            }

            while (tokenSource.CurrentToken.Type == commaToken &&
                tokenSource.NextToken())
            {
                string buf1 =
                    Context.NameConverter.Validate(
                        tokenSource.CurrentToken.Text,
                        ValidateOptions.CaseSensitive,
                        null);
                tokenSource.NextToken();

                if (tokenSource.CurrentToken.Type == dotToken &&
                    tokenSource.NextToken())
                {
                    result.Add(
                        buf1 +
                        @"." +
                        Context.NameConverter.Validate(
                            tokenSource.CurrentToken.Text,
                            ValidateOptions.CaseSensitive,
                            null));
                    tokenSource.NextToken();
                }
                else
                {
                    result.Add(buf1);
                }
            }
            return result;
        }

        /// <summary>
        /// This value is passed to the base constructor as the reader's label.
        /// </summary>
        public static string TriggerLabel = "Trigger";
    }
}
