/*
 * Selects rhomboid inserts for which EPSR, passed through Rhomboid_AssignAngle, gives "82", and
 * assigns them MasksSubNr 206.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt201_52_A_AND_B_206 : pt201_52_A_AND_B
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // && binds tighter than ||, so an SC of A or B is required only for plain "201_5.2".
            // The angle test then applies to every branch.
            return ((item.ClassInfo.ISOType == "201_5.2_A" ||
                    item.ClassInfo.ISOType == "201_5.2_B" ||
                    item.ClassInfo.MCType == "INSERT_RHOMBOIDAL" ||
                    item.ClassInfo.ISOType == "201_5.2" &&
                    (item.GetProperty("SC") == "A" || item.GetProperty("SC") == "B")) &&
                    Rhomboid_AssignAngle(item.GetPropertyAsFloat("EPSR")) == "82");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 206;
        }
    }
}
