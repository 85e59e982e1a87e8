// The Oracle functions that the code's own SQL calls, registered as SQLite functions of the
// stand-in server (SQLite binds each registered SqliteFunction class to each connection).
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    [SqliteFunction(Name = "NVL", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class NvlFunction : SqliteFunction
    {
        public override object Invoke(object[] args) => args[0] is DBNull ? args[1] : args[0];
    }

    /// <summary>
    /// DECODE(expr, search, result [, search, result]… [, default]): the result of the first search
    /// equal to expr (NULL equals NULL here), else default or NULL.
    /// </summary>
    [SqliteFunction(Name = "DECODE", Arguments = -1, FuncType = FunctionType.Scalar)]
    internal class DecodeFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                if (AreEqual(args[0], args[i]))
                    return args[i + 1];
            }
            return args.Length % 2 == 0 ? args[args.Length - 1] : DBNull.Value;
        }

        private static bool AreEqual(object x, object y)
        {
            if (x is DBNull || y is DBNull)
                return x is DBNull && y is DBNull;
            if ((x is long || x is double) && (y is long || y is double))
                return Convert.ToDouble(x) == Convert.ToDouble(y);
            return Convert.ToString(x, CultureInfo.InvariantCulture) == Convert.ToString(y, CultureInfo.InvariantCulture);
        }
    }

    [SqliteFunction(Name = "BITAND", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class BitAndFunction : SqliteFunction
    {
        public override object Invoke(object[] args) => args[0] is DBNull || args[1] is DBNull ? (object)DBNull.Value : Convert.ToInt64(args[0]) & Convert.ToInt64(args[1]);
    }

    /// <summary>
    /// CONCAT(a, b): NULL counts as an empty string, as in Oracle; NULL only when both are.
    /// </summary>
    [SqliteFunction(Name = "CONCAT", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class ConcatFunction : SqliteFunction
    {
        public override object Invoke(object[] args) => args[0] is DBNull && args[1] is DBNull ? (object)DBNull.Value : Convert.ToString(args[0], CultureInfo.InvariantCulture) + Convert.ToString(args[1], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// SQLite finds the attributed classes itself only in the assemblies loaded when it first
    /// starts, which this one may not be yet (as when a test makes its database first).
    /// </summary>
    internal static class OracleFunctions
    {
        internal static void Register()
        {
            foreach (Type type in new[] { typeof(NvlFunction), typeof(DecodeFunction), typeof(BitAndFunction), typeof(ConcatFunction) })
                SqliteFunction.RegisterFunction(type);
        }
    }
}
