/*
 * Oracle mapping page controller that always asks for full object names to be generated.
 */
using Devart.SytaTor.Compare.Wizards;
using Devart.Shell;

class OracleMappingPageController : DataComparisonMappingPageController
{
    public OracleMappingPageController(IIocContainer container) : base(container)
    {
    }

    protected override bool NeedGenerateObjectsFullName
    {
        get { return true; }
    }
}
