using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Base for solid and shank milling cutters: drawing mask 2 with the common cutter geometry.
    /// </summary>
    public class MCMillingBaseExt : ISOPartDataBase
    {
        public bool Cutter { get; set; }
        public bool NameGiving { get; set; }
        public short WearPart { get; set; }
        public float DMC { get; set; }
        public float NeckDia { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float UseLength { get; set; }
        public float ZConflict { get; set; }
        public float ZInfluence { get; set; }
        public float CArc { get; set; }
        public float DMMin { get; set; }
        public string KeyWord { get; set; }
        public short Teeth { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            NeckDia = item.GetPropertyAsFloat("DN");
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            UseLength = item.GetPropertyAsFloat("LU");
            ZConflict = item.GetPropertyAsFloat("LBX");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            KeyWord = item.GetProperty("DC");
            Teeth = item.GetPropertyAsShort("NOF");
        }
    }
}
