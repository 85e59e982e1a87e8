// Stands in for Devart.Data.Oracle's OracleHomeCollection (the provider can't be had): the Oracle
// homes of the machine, found as the provider finds them. The ORACLE_HOME environment variable's
// folder comes first (named by ORACLE_HOME_NAME, else by the folder's own name), then the homes
// registered under HKEY_LOCAL_MACHINE\SOFTWARE\ORACLE\KEY_* (their ORACLE_HOME and ORACLE_HOME_NAME
// values; Mono's registry under Mono). The default home is the first.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Devart.Data.Oracle
{
    public class OracleHomeCollection
    {
        private readonly List<OracleHome> _homes = new List<OracleHome>();

        public OracleHomeCollection()
        {
            string path = Environment.GetEnvironmentVariable("ORACLE_HOME");
            if (!string.IsNullOrEmpty(path))
            {
                string name = Environment.GetEnvironmentVariable("ORACLE_HOME_NAME");
                _homes.Add(new OracleHome(string.IsNullOrEmpty(name) ? System.IO.Path.GetFileName(path.TrimEnd('/', '\\')) : name, path));
            }
            using (RegistryKey oracle = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ORACLE"))
            {
                if (oracle == null)
                    return;
                foreach (string keyName in oracle.GetSubKeyNames())
                {
                    if (!keyName.StartsWith("KEY_", StringComparison.OrdinalIgnoreCase))
                        continue;
                    using (RegistryKey key = oracle.OpenSubKey(keyName))
                    {
                        if (key?.GetValue("ORACLE_HOME") is string home)
                            _homes.Add(new OracleHome(key.GetValue("ORACLE_HOME_NAME") as string ?? keyName.Substring(4), home));
                    }
                }
            }
        }

        /// <summary>
        /// The first home; InvalidOperationException when the machine has none.
        /// </summary>
        public OracleHome DefaultHome
        {
            get
            {
                if (_homes.Count == 0)
                    throw new InvalidOperationException("No Oracle home is found: set ORACLE_HOME or install an Oracle client.");
                return _homes[0];
            }
        }

        /// <summary>
        /// The home of that name; InvalidOperationException when there is none.
        /// </summary>
        public OracleHome this[string name]
        {
            get
            {
                OracleHome home = _homes.Find(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase));
                if (home == null)
                    throw new InvalidOperationException("The Oracle home '" + name + "' is not found.");
                return home;
            }
        }
    }
}
