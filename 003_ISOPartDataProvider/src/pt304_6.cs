/*
 * Maps tool items of ISO type "304_6" onto mask 4 with sub number 37. GetData reads each length
 * through a chain of up to three properties, moving on when a value is zero or not positive. "OAL"
 * and "LF" serve as fallbacks for UseLength, ZConflict, Length and ZInfluence alike. KeyWord joins
 * "DC" and "OAL".
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräser zylindrisch, 4 Schneiden eingängig, SENKRECHT, L, ISO304.6   
    internal class pt304_6 : MCMillingBaseExt
    {
        public float DMConflict { get; set; }
     
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_6"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr = 37;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            CLength = (item.GetPropertyAsFloat("CW") > 0) ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
            NeckDia = (item.GetPropertyAsFloat("DN") > 0) ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DHUB");
            // Chain is "LU", then "OAL", then "LF" if still zero.
            UseLength =  (item.GetPropertyAsFloat("LU")>0)? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("OAL");
            if (UseLength == 0)
                UseLength = item.GetPropertyAsFloat("LF");


            // Takes "DHUB" only, with no fallback.
            DMConflict = item.GetPropertyAsFloat("DHUB");
            // Chain is "LBX", then "OAL", then "LF" if still zero.
            ZConflict = (item.GetPropertyAsFloat("LBX")>0)? item.GetPropertyAsFloat("LBX"): item.GetPropertyAsFloat("OAL");
            if (ZConflict == 0)
                ZConflict = item.GetPropertyAsFloat("LF");

            // Chain is "OAL", then "LF", then "LTA" if still zero.
            Length = (item.GetPropertyAsFloat("OAL") > 0) ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
            if (Length == 0)
                Length = item.GetPropertyAsFloat("LTA");

            ZInfluence = (item.GetPropertyAsFloat("LPR") > 0) ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
            if (ZInfluence == 0)
                ZInfluence = item.GetPropertyAsFloat("LF");


            // A "DC" of "10" and an "OAL" of "75" give "10x75".
            this.KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("OAL");
        }

    }

}
