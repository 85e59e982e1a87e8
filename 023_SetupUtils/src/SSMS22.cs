/*
 * Lists setup-API instances filtered by the SSMS display name and the version prefix 22.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils
{
  internal class SSMS22 : VSInstance
  {
    public static IEnumerable<ISetupInstance> GetSsms22Instances()
    {
      return new VSSetupInstances("22", false);
    }
  }
}
