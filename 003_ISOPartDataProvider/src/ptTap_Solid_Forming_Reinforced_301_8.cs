/*
 * Forming reinforced tap part with MasksSubNr 67. It is filled like the 301_6 forming variant,
 * with a neck diameter, ZConflict from LU, and a nose diameter taken from PHD or from TCPD when
 * PHD is not positive.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ptTap_Solid_Forming_Reinforced_301_8 : ptGenericTap
    {
        public float NeckDia { get; set; }
        public float ZConflict { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // ISO type 301_8 or its MC type match from any source. The Tooltracer clause takes
            // 301_6 items only when FHA is exactly 0, leaving those above 0 to
            // ptTap_Solid_Forming_Reinforced_301_6.
            return (item.ClassInfo.ISOType == "301_8" ||
               item.ClassInfo.MCType == "TAP_SOLID_FORMING_REINFORCED" ||
               item.GetProperty("dataSource") == "Tooltracer" &&
               item.ClassInfo.ISOType == "301_6" &&
               item.GetPropertyAsFloat("FHA") == 0);
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 67;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            NeckDia = item.GetPropertyAsFloat("DN");
            ZConflict = item.GetPropertyAsFloat("LU");
            DMNose = item.GetPropertyAsFloat("PHD") > 0 ? item.GetPropertyAsFloat("PHD") : item.GetPropertyAsFloat("TCPD");
        }
    }
}
