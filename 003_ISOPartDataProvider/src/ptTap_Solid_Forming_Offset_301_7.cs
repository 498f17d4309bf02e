/*
 * Forming offset tap part with MasksSubNr 68. It adds a neck diameter and a nose diameter, taken
 * from PHD or from TCPD when PHD is not positive.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ptTap_Solid_Forming_Offset_301_7 : ptGenericTap
    {
        public float NeckDia { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // Besides ISO type 301_7 or its MC type, it claims Tooltracer items labelled 301_5
            // whose FHA is exactly 0. ptTap_Solid_Screwing_Offset_301_5 takes those with FHA above
            // 0.
            return item.ClassInfo.ISOType == "301_7" ||
                   item.ClassInfo.MCType == "TAP_SOLID_FORMING_OFFSET" ||
                   item.GetProperty("dataSource") == "Tooltracer" &&
                   item.ClassInfo.ISOType == "301_5" &&
                   item.GetPropertyAsFloat("FHA") == 0;
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 68;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            NeckDia = item.GetPropertyAsFloat("DN");
            DMNose = item.GetPropertyAsFloat("PHD") > 0 ? item.GetPropertyAsFloat("PHD") : item.GetPropertyAsFloat("TCPD");
        }
    }
}
