/*
 * Screwing offset tap part with MasksSubNr 69. It adds a neck diameter and a nose diameter, taken
 * from PHD or from TCPD when PHD is not positive.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ptTap_Solid_Screwing_Offset_301_5 : ptGenericTap
    {
        public float NeckDia { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // Tooltracer items match only as ISO type 301_5 with FHA above 0, and those with FHA
            // of 0 go to ptTap_Solid_Forming_Offset_301_7. Items from any other source match on
            // ISO type 301_5 or on one of three offset MC types.
            return item.GetProperty("dataSource") == "Tooltracer" && 
                     item.ClassInfo.ISOType == "301_5" && 
                     item.GetPropertyAsFloat("FHA") > 0 ||
                (item.GetProperty("dataSource") != "Tooltracer" &&
                  (item.ClassInfo.ISOType == "301_5" ||
                   item.ClassInfo.MCType == "TAP_SOLID_SCREWING_SPIRAL_POINT_OFFSET" ||
                   item.ClassInfo.MCType == "TAP_SOLID_SCREWING_SPIRAL_FLUTE_OFFSET" ||
                   item.ClassInfo.MCType == "TAP_SOLID_SCREWING_STRAIGHT_FLUTE_OFFSET"));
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
            DMNose = item.GetPropertyAsFloat("PHD") > 0 ?  item.GetPropertyAsFloat("PHD") : item.GetPropertyAsFloat("TCPD");
        }
    }
}
