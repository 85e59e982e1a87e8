// Stands in for Devart.Data.Oracle's OracleHome (the provider can't be had): an Oracle client's
// installation, by name and folder.
namespace Devart.Data.Oracle
{
    public class OracleHome
    {
        public OracleHome(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; }

        public string Path { get; }
    }
}
