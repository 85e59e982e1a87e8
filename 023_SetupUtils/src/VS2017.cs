/*
 * Lists setup-API instances filtered by the Visual Studio display name and the version prefix 15.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils
{
  internal class VS2017 : VSInstance
  {
    public static IEnumerable<ISetupInstance> GetVs2017Instances()
    {
      return new VSSetupInstances("15", true);
    }
  }
}
