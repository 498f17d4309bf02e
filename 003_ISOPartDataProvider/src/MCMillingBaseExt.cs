/*
 * Fills milling-cutter part data for solid and shank cutters. It inherits mask 2 from
 * ptGenericMill.GetDefaults, then reads the cutter geometry from ISO symbols. CArc, DMMin,
 * WearPart and NameGiving are not set here.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Base for solid and shank milling cutters: the milling cutter with the common cutter
    /// geometry.
    /// </summary>
    public class MCMillingBaseExt : ptGenericMill
    {
        public bool NameGiving { get; set; }
        public short WearPart { get; set; }
        public float NeckDia { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float UseLength { get; set; }
        public float ZConflict { get; set; }
        public float ZInfluence { get; set; }
        public float CArc { get; set; }
        public float DMMin { get; set; }
        public short Teeth { get; set; }

        public override void GetData(IToolItem item)
        {
            // Runs first so DMC and KeyWord are read from DC before the extra geometry.
            base.GetData(item);

            NeckDia = item.GetPropertyAsFloat("DN");
            // The cutting length comes from APMX, where ptGenericDrill uses LCF.
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            UseLength = item.GetPropertyAsFloat("LU");
            ZConflict = item.GetPropertyAsFloat("LBX");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            Teeth = item.GetPropertyAsShort("NOF");
        }
    }
}
