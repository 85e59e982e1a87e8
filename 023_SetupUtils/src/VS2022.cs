/*
 * Lists setup-API instances filtered by the Visual Studio display name and the version prefix 17.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils
{
  internal class VS2022 : VSInstance
  {
    public static IEnumerable<ISetupInstance> GetVs2022Instances()
    {
      return new VSSetupInstances("17", true);
    }
  }
}
