/*
 * Declares an empty internal class with no fields or methods.
 */
namespace Devart.SytaTor.Documenter.IntegrationSupport
{
	class CacheItem
	{
	}
}
