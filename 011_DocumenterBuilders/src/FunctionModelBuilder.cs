/*
 * Reuses the source-object builder for functions, under the "Function" name with the value 1025.
 */
using Devart.SytaTor.DbObjects.Oracle;

namespace DocumenterBuilders
{
    internal class FunctionModelBuilder : SourceObjectModelBuilder
    {
        public FunctionModelBuilder(Devart.SytaTor.ITextCache textCache)
          : base(textCache, "Function", 1025)
        {
        }
    }
}
