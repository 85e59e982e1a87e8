// Stands in for Devart.Data.Oracle's OracleBFile: a BFILE locator, the file (FileName) in a
// directory object (DirectoryName) of the server.
namespace Devart.Data.Oracle
{
    public class OracleBFile
    {
        public OracleBFile(string directoryName, string fileName)
        {
            DirectoryName = directoryName;
            FileName = fileName;
        }

        public string DirectoryName { get; }

        public string FileName { get; }
    }
}
