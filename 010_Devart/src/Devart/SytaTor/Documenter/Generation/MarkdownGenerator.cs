/*
 * Produces Markdown documents by applying the base generator's options, then forcing the output
 * format to Markdown.
 */
using Devart.SytaTor.Documenter.Model;

namespace Devart.SytaTor.Documenter.Generation
{
internal class MarkdownGenerator: DocumentGenerator
{
    public MarkdownGenerator(string fileName, GenerationOptions generationOptions): base(fileName, generationOptions)
    {
    }

    public override void ApplyOptions()
    {
      // Runs first, so the Markdown format set next overrides any format the base options chose.
      base.ApplyOptions();
      this.OutputSettings.FileFormat = Devart.SytaTor.Documenter.FileFormat.Markdown;
    }
}
}
