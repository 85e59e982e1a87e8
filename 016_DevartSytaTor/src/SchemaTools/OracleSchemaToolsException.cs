/*
 * Defines an exception type for Oracle schema tool errors. Its three constructors forward to
 * System.Exception.
 */
using System;
namespace Devart.SytaTor.SchemaTools
{
    class OracleSchemaToolsException : System.Exception
    {
        public OracleSchemaToolsException()
{
}
public OracleSchemaToolsException(string message):base(message){}
public OracleSchemaToolsException(string message, System.Exception innerException):base(message, innerException){}
    }
}
