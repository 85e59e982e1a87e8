namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleTriggerModel : TriggerModel
    {
        public OracleTriggerModel(ObjectModelName name, ILocation location)
            : base(name, location)
        {
        }
    }
}
