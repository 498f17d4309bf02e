/*
 * Maps tool items of ISO type "304_16" onto mask 4 with sub number 184 and no switching. Each
 * length and width is read through a chain of fallback properties, moving on when the earlier
 * value is zero or not positive. KeyWord joins "DC" with "CW", or with "LF" when the "CW" text is
 * empty.
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräser zylindrisch, 4 Schneiden zweigängig, SENKRECHT,B,ISO304.16
    internal class pt304_16 : MCMillingBaseExt
    {

        public float CRadius { get; set; }
        public float CWidth { get; set; }
        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_16"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr = 184;
            Cutter = true;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("DC");
            // Chain is "CW", then "CWN", then "LF" if still zero.
            this.CLength = (item.GetPropertyAsFloat("CW") > 0) ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
            if (CLength == 0)
                CLength = item.GetPropertyAsFloat("LF");

            // "BCD" replaces "DHUB" when "DHUB" is not positive.
            this.NeckDia = (item.GetPropertyAsFloat("DHUB")>0)?item.GetPropertyAsFloat("DHUB"): item.GetPropertyAsFloat("BCD");
            this.Length = (item.GetPropertyAsFloat("OAL") > 0) ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
            this.ZInfluence = (item.GetPropertyAsFloat("LPR")>0) ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF");
            this.ZNose = item.GetPropertyAsFloat("AZ");
            // Chain is "DCN", then "DHUB", then "BCD" if still zero.
            this.CWidth = (item.GetPropertyAsFloat("DCN")>0)? item.GetPropertyAsFloat("DCN"): item.GetPropertyAsFloat("DHUB");
            if (CWidth == 0)
                CWidth = item.GetPropertyAsFloat("BCD");

            // A "DC" of "50" with a "CW" of "10" gives "50x10"; an empty "CW" text uses "LF"
            // instead.
            this.KeyWord = item.GetProperty("DC") + "x" + ((item.GetProperty("CW") != "") ? item.GetProperty("CW"): item.GetProperty("LF"));

        }
    }
}
