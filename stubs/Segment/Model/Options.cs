// Stands in for Segment's Analytics.NET (not served here): per-call options, which the project's
// client interface names but never passes.
namespace Segment.Model
{
    public class Options
    {
    }
}
