using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Base for adapters: drawing mask 8, flagged as adapter; the body diameter BD gives DMC and
    /// NeckDia.
    /// </summary>
    public class ptGenericAdapter : ISOPartDataBase
    {
        public bool Adapter { get; set; }
        public float DMC { get; set; }
        public float NeckDia { get; set; }
        public float DMConflict { get; set; }
        public float ZConflict { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 8;
            Adapter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("BD");
            NeckDia = item.GetPropertyAsFloat("BD");
            DMConflict = item.GetPropertyAsFloat("DCON");
            ZConflict = item.GetPropertyAsFloat("LB");
        }
    }
}
