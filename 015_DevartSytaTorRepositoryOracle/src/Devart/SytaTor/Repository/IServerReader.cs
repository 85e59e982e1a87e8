using System.Data;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// A reader of one catalog query: the loader runs it after the reader it names as its parent,
    /// and hands each row of its query to Read between BeforeFetch and AfterFetch.
    /// </summary>
    public interface IServerReader
    {
        string Name { get; }

        string ParentName { get; }

        IServerReaderContext Context { get; set; }

        string GetQuery(string keyParameters);

        void BeforeFetch();

        void Read(IDataReader reader);

        void AfterFetch();
    }
}
