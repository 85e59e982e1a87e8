/*
 * Exposes startup data as one untyped object through a parameterless getter.
 */
namespace Devart.SytaTor.Analytics
{
    public interface IAnalyticsStartupDataSource
    {
        object GetData();
    }
}
