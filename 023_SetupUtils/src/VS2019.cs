/*
 * Lists setup-API instances filtered by the Visual Studio display name and the version prefix 16.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils
{
  internal class VS2019 : VSInstance
  {
    public static IEnumerable<ISetupInstance> GetVs2019Instances()
    {
      return new VSSetupInstances("16", true);
    }
  }
}
