// Stands in for Segment's Analytics.NET (not served here): the client's counters, which the
// project's client interface names but never reads.
namespace Segment.Stats
{
    public class Statistics
    {
    }
}
