using Devart.SytaTor.LanguageService;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Features.MemberList;
using Devart.SytaTor.SqlComplete.Core.SyntaxContexts;

using Devart.Shell;

#nullable enable

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Features.MemberList
{
    /// <summary>
    /// Represents a helper class for the member list feature in the Oracle language.
    /// </summary>
    public sealed class OracleMemberListContextHelper : 
        Devart.SytaTor.SqlComplete.Core.Features.MemberList.MemberListContextHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OracleMemberListContextHelper"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="isSelectionExists">Indicates if a selection exists.</param>
        public OracleMemberListContextHelper(IIocContainer container, bool isSelectionExists)
          : base(container, isSelectionExists)
        {
        }

        /// <summary>
        /// Create SyntaxContext detector state.
        /// </summary>
        /// <param name="syntaxSchema">Db syntax schema.</param>
        /// <returns>IContextDetectorState.</returns>
        public override IContextDetectorState CreateState(ISyntaxSchema syntaxSchema)
        {
            // The cast throws if the schema is not a SqlSyntaxSchema.
            SqlSyntaxSchema sqlSchema = (SqlSyntaxSchema)syntaxSchema;
            // The detector is passed as a factory rather than an instance, so the state decides
            // when to create it. Each call builds a new one over the same schema.
            return new IdentifiersStackState(sqlSchema, () => new Oracle.SyntaxContexts.OracleComplexIdentifierState(sqlSchema));
        }
    }
}
