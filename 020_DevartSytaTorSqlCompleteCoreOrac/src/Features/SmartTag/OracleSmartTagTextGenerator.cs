/*
 * Builds Oracle text for two smart tag types and passes every other type to the base generator.
 * Type 101 takes the current statement text and appends unformatted procedure and function stubs
 * for a declaration's members, closed by END. Type 102 builds one stub, runs it through the
 * formatter at the indent of the statement's start line, and traces the caret to just after the
 * routine name. Generation settings come from the context on each such call and are kept in a
 * field that every name generation in the helpers reads. GenerateText must therefore set that
 * field before any helper runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Utils;
using Devart.SytaTor.SqlComplete.Core.Features.SmartTag;
using Devart.Shell;
using Devart.Shell.Common.Utils;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Features.SmartTag
{
    internal sealed class OracleSmartTagTextGenerator : SmartTagTextGenerator
    {
        /// <summary>
        /// Smart tag type ids this class handles itself; OracleSearchStrategy checks the same value
        /// 102 for its block generator case.
        /// </summary>
        private const int StatementGeneratorType = 101;
        private const int BlockGeneratorType = 102;

        /// <summary>
        /// Set only in GenerateText for types 101 and 102, and read by every NameGenerator.Generate
        /// call below, so it holds the settings of the latest such call.
        /// </summary>
        private GenerationSettings _generatorSettings;

        public OracleSmartTagTextGenerator(IIocContainer container, IStringListEx lines, ISqlCompleteEnvironmentDescriptor environment)
          : base(container, lines, environment)
        {
        }

        public override CompletionResult GenerateText(int smartTagType, IEnumerable<IDeclaration> declarations, EntireContext context)
        {
            // The settings must be refreshed before either builder runs, because the helpers read
            // the field rather than take it as an argument.
            if ((smartTagType == StatementGeneratorType) || (smartTagType == BlockGeneratorType))
                _generatorSettings = CreateGenerationSettings(context);
            // Only the first declaration is used, so the sequence needs at least one element, and
            // that element must be an ICompositeDeclaration.
            if (smartTagType == StatementGeneratorType)
                return CreatePackageFragment(((ICompositeDeclaration)declarations.First()), context);
            if (smartTagType == BlockGeneratorType)
                return CreatePackageBodyFragment((ICompositeDeclaration)declarations.First(), context);
            return base.GenerateText(smartTagType, declarations, context);
        }

        /// <summary>
        /// Result is the statement text, then " AS", then each stub after a blank line, then "
        /// END;", e.g. "... AS \r\n\r\nPROCEDURE P IS BEGIN END; END;". The caret offset is 0 and
        /// no formatting is applied.
        /// </summary>
        private CompletionResult CreatePackageFragment(ICompositeDeclaration decl, EntireContext context)
        {
            StringBuilder sql = new StringBuilder(4000);
            sql.Append(GetStatementText(context));
            sql.Append(string.Format(" AS {0} END;", GetFunctionsBody(decl)));
            return new CompletionResult(sql.ToString(), 0);
        }

        /// <summary>
        /// caretLine is the length of the "FUNCTION name" or "PROCEDURE name" header and is used as
        /// the X of the caret point on row 0. For "PROCEDURE P1" the caret starts at 12, just after
        /// the name. The formatter moves it with the text, and its X after formatting becomes the
        /// result's caret.
        /// </summary>
        private CompletionResult CreatePackageBodyFragment(ICompositeDeclaration decl, EntireContext context)
        {
            ISyntaxContext syntaxContext = context.SyntaxContext;
            int caretLine;
            string sql = GetPackageBodyText((ICompositeDeclaration)decl, out caretLine);
            // The initial indent comes from the line where the syntax context starts, so the
            // formatted block lines up with the surrounding statement.
            CodeFormatterSettings settings = new CodeFormatterSettings(Container, StartParseRule.StatementList)
            {
                InitialIndent = GetStamentStartIndent(syntaxContext.Start.Y),
                CaretPosition = new Point(caretLine, 0),
                TraceCaretPosition = true
            };
            string text = this.formatter.FormatText(sql, null, settings);
            return new CompletionResult(text, settings.CaretPosition.X);
        }

        /// <summary>
        /// Takes the procedures and functions, flattens nested same-type members, and puts
        /// "\r\n\r\n" before each stub.
        /// </summary>
        private string GetFunctionsBody(ICompositeDeclaration decl)
        {
            StringBuilder sql = new StringBuilder(4000);
            foreach (ICompositeDeclaration function in ExtractInternalMembers(((ICompositeDeclaration)decl).Members.GetMembersByMask(DeclarationType.Procedure | DeclarationType.Function)))
            {
                sql.Append("\r\n\r\n");
                sql.Append(GetFunctionText(function));
            }
            return sql.ToString();
        }

        /// <summary>
        /// The caret position only matters for the formatted single-stub case, so it is discarded
        /// here.
        /// </summary>
        private string GetFunctionText(ICompositeDeclaration function)
        {
            int trash;
            return GetPackageBodyText(function, out trash);
        }

        /// <summary>
        /// Only Function gets a RETURN clause; any other type is written as a procedure.
        /// </summary>
        private string GetPackageBodyText(ICompositeDeclaration decl, out int caretLine)
        {
            if (((IDeclaration)decl).Type == DeclarationType.Function)
                return CreateFunctionBase((FunctionDeclaration)decl, out caretLine);
            return CreateProcedureBase(decl, out caretLine);
        }

        /// <summary>
        /// With parameters the stub reads "FUNCTION F (A IN NUMBER) RETURN NUMBER IS BEGIN RETURN
        /// NULL; END;". With none, GetParameters returns null, which string.Format writes as empty,
        /// giving "FUNCTION F RETURN NUMBER ...".
        /// </summary>
        private string CreateFunctionBase(FunctionDeclaration function, out int caretLine)
        {
            string declaration = string.Format("FUNCTION {0}", NameGenerator.Generate(function, _generatorSettings).Text);
            caretLine = declaration.Length;
            IDeclarationRenderer renderer = Container.Resolve<IDeclarationRenderer>();
            return string.Format("{0} {1}RETURN {2} IS BEGIN RETURN NULL; END;", declaration, GetParameters(((CompositeTypedDeclaration)function).Members.GetMembersOfType(DeclarationType.Parameter)), ((IDeclarationRenderer)renderer).GetDataTypeString((ITypedDeclaration)function));
        }

        /// <summary>
        /// Same layout as the function stub without RETURN, e.g. "PROCEDURE P (A IN NUMBER) IS
        /// BEGIN END;".
        /// </summary>
        private string CreateProcedureBase(ICompositeDeclaration procedure, out int caretLine)
        {
            string declaration = string.Format("PROCEDURE {0}", NameGenerator.Generate((ICompletionItem)procedure, _generatorSettings).Text);
            caretLine = declaration.Length;
            return string.Format("{0} {1}IS BEGIN END;", declaration, GetParameters(((IDeclarationCollectionView)((ICompositeDeclaration)procedure).Members).GetMembersOfType(DeclarationType.Parameter)));
        }

        /// <summary>
        /// For a null or empty list this returns null, so the callers' format leaves no gap.
        /// Otherwise each element must be a ParameterDeclaration, and the result is joined with
        /// bare commas and given a trailing space. For example, A input NUMBER and B output
        /// VARCHAR2 give "(A IN NUMBER,B OUT VARCHAR2) ".
        /// </summary>
        private string GetParameters(IList<IDeclaration> parameters)
        {
            if (parameters.IsNullOrEmpty<IDeclaration>())
                return null;
            IDeclarationRenderer renderer = Container.Resolve<IDeclarationRenderer>();
            StringBuilder builder = new StringBuilder(200);
            for (int ii = 0; ii < parameters.Count; ++ii)
            {
                if (ii > 0)
                    builder.Append(",");
                ParameterDeclaration param = (ParameterDeclaration)parameters[ii];
                builder.AppendFormat("{0} {1}{2}", NameGenerator.Generate((ICompletionItem)param, _generatorSettings).Text, GetDirectionString(param.Direction), ((IDeclarationRenderer)renderer).GetDataTypeString((ITypedDeclaration)param));
            }
            return string.Format("({0}) ", builder.ToString());
        }

        /// <summary>
        /// Each keyword carries its own trailing space. Any other direction yields empty text, so
        /// the type follows the name directly.
        /// </summary>
        private string GetDirectionString(ParameterDirection direction)
        {
            switch (direction)
            {
                case ParameterDirection.Input:
                    return "IN ";
                case ParameterDirection.Output:
                    return "OUT ";
                case ParameterDirection.InputOutput:
                    return "IN OUT ";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Recursive flattening. A declaration that has members of its own type is replaced by the
        /// leaves found among those members, and one without them is added itself. For example, a
        /// function holding two functions contributes those two, not itself. A null or empty input
        /// gives an empty list.
        /// </summary>
        private List<IDeclaration> ExtractInternalMembers(IList<IDeclaration> body)
        {
            List<IDeclaration> decls = new List<IDeclaration>();
            if (body.IsNullOrEmpty<IDeclaration>())
                return decls;
            foreach (ICompositeDeclaration d in (IEnumerable<IDeclaration>)body)
            {
                IList<IDeclaration> members = ((IDeclarationCollectionView)((ICompositeDeclaration)d).Members).GetMembersOfType(((IDeclaration)d).Type);
                if (!members.IsNullOrEmpty<IDeclaration>())
                {
                    decls.AddRange((IEnumerable<IDeclaration>)ExtractInternalMembers(members));
                }
                else
                {
                    decls.Add((IDeclaration)d);
                }
            }
            return decls;
        }

        /// <summary>
        /// Counts the leading whitespace characters of the line, which is 0 for an empty or null
        /// line. It then asks lines to turn that character offset into a column position.
        /// </summary>
        private int GetStamentStartIndent(int lineIndex)
        {
            int spacesNumber = 0;
            string sqlLine = lines[lineIndex];
            if (!string.IsNullOrEmpty(sqlLine))
            {
                Regex spaceRegex = new Regex(@"^\s+");
                Match match = spaceRegex.Match(sqlLine);
                if (match.Success)
                {
                    spacesNumber = match.Length;
                }
            }
            return this.lines.GetColumnPosition(new Point(spacesNumber, lineIndex));
        }

        /// <summary>
        /// Covers the text from the statement start up to the end of the syntax context, not the
        /// whole statement.
        /// </summary>
        private string GetStatementText(EntireContext context)
        {
            return lines.GetTextFragment(context.StatementSpan.Start, context.SyntaxContext.End);
        }
    }
}
