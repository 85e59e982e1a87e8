// Stands in for Devart.Data.Oracle's OraclePipeMessageCollection (the provider can't be had): the
// items of a pipe message received.
using System.Collections.ObjectModel;

namespace Devart.Data.Oracle
{
    public class OraclePipeMessageCollection : Collection<OraclePipeMessage>
    {
    }
}
