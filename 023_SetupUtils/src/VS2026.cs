/*
 * Lists setup-API instances filtered by the Visual Studio display name and the version prefix 18.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Setup.Configuration;

namespace SetupUtils
{
  internal class VS2026 : VSInstance
  {
    public static IEnumerable<ISetupInstance> GetVs2026Instances()
    {
      return new VSSetupInstances("18", true);
    }
  }
}
