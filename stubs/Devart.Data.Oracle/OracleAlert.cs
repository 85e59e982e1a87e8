// Stands in for Devart.Data.Oracle's OracleAlert (the provider can't be had): an alert received,
// its name and message.
namespace Devart.Data.Oracle
{
    public class OracleAlert
    {
        public OracleAlert(string name, string message)
        {
            Name = name;
            Message = message;
        }

        public string Name { get; }

        public string Message { get; }
    }
}
