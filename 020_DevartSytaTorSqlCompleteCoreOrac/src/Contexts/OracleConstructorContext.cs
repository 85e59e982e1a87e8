/*
 * Completion context for Oracle constructor calls. It offers object types and object type bodies,
 * passes databases as the second type set, and switches reference analysis off.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  public class OracleConstructorContext : CodeContext
  {
    private static readonly BitSet ObjectTypes = DeclarationType.ObjectType |
      DeclarationType.ObjectTypeBody;

    public OracleConstructorContext(CodeContexts name) : base(name, ObjectTypes, DeclarationType.Database, ObjectTypes) {
      SetProperty("AnalyzeReference", false);
    }
  }
}
