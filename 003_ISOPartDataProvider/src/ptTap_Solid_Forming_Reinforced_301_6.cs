/*
 * Forming reinforced tap part with MasksSubNr 261, matched only for Tooltracer items of ISO type
 * 301_6. It adds a neck diameter, ZConflict from LU, and a nose diameter that prefers PHD over
 * TCPD.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ptTap_Solid_Forming_Reinforced_301_6 : ptGenericTap
    {
        public float NeckDia { get; set; }
        public float ZConflict { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // FHA must be above 0. Tooltracer 301_6 items with an FHA of 0 go to
            // ptTap_Solid_Forming_Reinforced_301_8, and a negative FHA matches neither class.
            return (item.GetProperty("dataSource") == "Tooltracer" &&
                     item.ClassInfo.ISOType == "301_6" &&
                     item.GetPropertyAsFloat("FHA") > 0);
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 261;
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
