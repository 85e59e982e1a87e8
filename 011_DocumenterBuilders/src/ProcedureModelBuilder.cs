/*
 * Reuses the source-object builder for procedures, under the "Procedure" name with the value 1024.
 */
using Devart.SytaTor.DbObjects.Oracle;

namespace DocumenterBuilders
{
    internal class ProcedureModelBuilder : SourceObjectModelBuilder
    {
        public ProcedureModelBuilder(Devart.SytaTor.ITextCache textCache)
          : base(textCache, "Procedure", 1024)
        {
        }
    }
}
