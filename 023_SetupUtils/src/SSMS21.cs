/*
 * Lists setup-API instances filtered by the SSMS display name and the version prefix 21.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils
{
  internal class SSMS21 : VSInstance
  {
    public static IEnumerable<ISetupInstance> GetSsms21Instances()
    {
      return new VSSetupInstances("21", false);
    }
  }
}
