/*
 * Reads a reader's columns by name and tests whether a column exists.
 */
using System;
using System.Data;

namespace Devart.Shell.Data
{
    public static class DataReaderExtensions
    {
        public static string GetString(this IDataReader reader, string name)
        {
            return reader.GetString(reader.GetOrdinal(name));
        }

        /// <summary>
        /// Scans every column name case-insensitively, so it returns true for ID when the reader
        /// has a column named Id.
        /// </summary>
        public static bool HasColumn(this IDataReader reader, string name)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
