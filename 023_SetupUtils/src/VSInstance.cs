/*
 * Enumerates installed instances from the Visual Studio setup configuration API, filtered by
 * display name and version prefix. VSSetupInstances first creates the COM SetupConfiguration
 * class. If that class is not registered, it falls back to the native export. If both fail,
 * enumeration yields nothing. Enumeration is lazy, and each GetEnumerator call runs a fresh query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils
{
    internal abstract class VSInstance
  {
    protected class VSSetupInstances : IEnumerable<ISetupInstance>
    {
      private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
      private const string ssmsName = "SQL Server Management Studio";
      private const string vsName = "Visual Studio";

      /// <summary>
      /// Matched with StartsWith against the installation version, so 15 matches 15.9.x. A shorter
      /// prefix such as 1 would also match 16.x and 17.x.
      /// </summary>
      private readonly string version;
      /// <summary>
      /// Chooses which display-name prefix is required: true means the Visual Studio name, false
      /// means the SSMS name.
      /// </summary>
      private readonly bool isVSInstance;

      [DllImport("Microsoft.VisualStudio.Setup.Configuration.Native.dll", ExactSpelling = true)]
      private static extern int GetSetupConfiguration(
        [MarshalAs(UnmanagedType.Interface)] out ISetupConfiguration configuration, IntPtr reserved);

      public VSSetupInstances(string version, bool isVSInstance = true)
      {
        this.version = version;
        this.isVSInstance = isVSInstance;
      }

      private static ISetupConfiguration GetQuery()
      {
        try
        {
          return (SetupConfiguration)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("177F0C4A-1CD3-4DE7-A32C-71DBBB9FA36D")));
        }
        catch (COMException ex) when (ex.HResult == REGDB_E_CLASSNOTREG)
        {
          // This is a workaround since the SetupConfiguration class isn't registered on VS 2017 using a "normal" install
          // but is still available.
          if (GetSetupConfigurationSafe(out var query, IntPtr.Zero) < 0)
            return null;

          return query;
        }
      }

      /// <summary>
      /// Turns any exception from the native call, such as a missing DLL, into -1. GetQuery then
      /// returns null instead of throwing.
      /// </summary>
      private static int GetSetupConfigurationSafe(out ISetupConfiguration configuration, IntPtr reserved)
      {
        configuration = null;
        try
        {
          return GetSetupConfiguration(out configuration, reserved);
        }
        catch
        {
          return -1;
        }
      }

      public IEnumerator<ISetupInstance> GetEnumerator()
      {
        var query = GetQuery();
        if (query == null)
          yield break;

        var e = query.EnumInstances();
        // The array holds a single slot because Next is asked for one instance at a time. The loop
        // ends when Next reports that none was fetched.
        var instances = new ISetupInstance[1];
        int fetched;
        do
        {
          e.Next(1, instances, out fetched);
          if (fetched > 0)
          {
            // Uses culture-sensitive StartsWith on both fields. An instance that fails either test
            // is skipped, and enumeration continues.
            if (instances[0].GetDisplayName().StartsWith(isVSInstance ? vsName : ssmsName) && 
                instances[0].GetInstallationVersion().StartsWith(version))
              yield return instances[0];
          }
        }
        while (fetched > 0);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }
    }
  }
}
