/*
 * Conical chip flute reinforced tap part, matched by ISO or MC type.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ptTap_Solid_Screwing_Conical_Chip_Flute_Reinforced_301_4_CN : ptGenericTap
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "301_4_CN" ||
                    item.ClassInfo.MCType == "TAP_SOLID_SCREWING_CONICAL_CHIP_FLUTE_REINFORCED");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            // This is set after base.GetDefaults, so it replaces the tap default of 7 rather than
            // being overwritten by it.
            MaskNr = 6;
            MasksSubNr = 64;
        }
    }
}
