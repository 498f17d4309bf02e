/*
 * Screwing reinforced tap part with MasksSubNr 69, the same value as the 301_5 offset part. It is
 * matched only for items whose dataSource is not Tooltracer, so Tooltracer 301_6 items are left to
 * the forming reinforced classes.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ptTap_Solid_Screwing_Reinforced_301_6 : ptGenericTap
    {
        public float NeckDia { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.GetProperty("dataSource") != "Tooltracer" && (item.ClassInfo.ISOType == "301_6" ||
                     item.ClassInfo.MCType == "TAP_SOLID_SCREWING_STRAIGHT_FLUTE_REINFORCED" ||
                     item.ClassInfo.MCType == "TAP_SOLID_SCREWING_SPIRAL_FLUTE_REINFORCED" ||
                     item.ClassInfo.MCType == "TAP_SOLID_SCREWING_SPIRAL_POINT_REINFORCED");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 69;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            NeckDia = item.GetPropertyAsFloat("DN");
            // PHD is used as read, with no TCPD fallback, so a zero PHD leaves DMNose at 0.
            DMNose = item.GetPropertyAsFloat("PHD");
        }
    }
}
