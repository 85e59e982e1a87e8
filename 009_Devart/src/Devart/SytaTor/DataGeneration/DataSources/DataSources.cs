// The namespace of the generators' data sources, which the option view models import; the engine
// has no type in it yet.
namespace Devart.SytaTor.DataGeneration.DataSources
{
}
