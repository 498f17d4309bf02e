/*
 * Maps tool items of ISO type "304_11" onto mask 4, leaves the sub number as the base defaults set
 * it, and reads only DMC from "DC".
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräser zylindrisch, 4 Schneiden eingängig, SENKRECHT,I,ISO304.11
    internal class pt304_11 : MCMillingBaseExt
    {

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_11"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // base.GetData runs first, so the DMC set here replaces any value it assigned.
            DMC = item.GetPropertyAsFloat("DC");
        }

    }

}
