/*
 * Maps tool items of ISO type "304_15" onto mask 4. GetDefaults sets sub number 40, and GetData
 * switches to 39 when "PRFA" is zero. In that case it also reads the main arc and replaces the
 * radius-style KeyWord with one built from "DC_2" and "CW". Lengths and widths fall back through
 * chains of properties whenever the earlier value is zero or not positive.
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräser zylindrisch, 4 Schneiden eingängig, SENKRECHT,B,ISO304.15
    internal class pt304_15 : MCMillingBaseExt
    {
        public float CRadius { get; set; }
        public float CWidth { get; set; }
        public float ZNose { get; set; }
        public float DMNose { get; set; }
        public float CFreeArc { get; set; }
        public float CMainArc { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_15"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr =40;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if (item.GetPropertyAsFloat("PRFA")==0)
                MasksSubNr = 39;

            this.DMC = item.GetPropertyAsFloat("DC");
            // Chain is "CW", then "CWN", then "LF" when the result is still zero.
            this.CLength = (item.GetPropertyAsFloat("CW") > 0) ? item.GetPropertyAsFloat("CW"): item.GetPropertyAsFloat("CWN");
            if (CLength == 0)
                CLength = item.GetPropertyAsFloat("LF");

            // "RE" is preferred, and "PRFRAD" is used when "RE" is not positive.
            this.CRadius = (item.GetPropertyAsFloat("RE")>0)? item.GetPropertyAsFloat("RE") : item.GetPropertyAsFloat("PRFRAD");
            this.NeckDia = item.GetPropertyAsFloat("DHUB");
            this.Length = (item.GetPropertyAsFloat("OAL") > 0) ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
            this.ZInfluence = (item.GetPropertyAsFloat("LPR")>0) ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF");
            this.ZNose = item.GetPropertyAsFloat("AZ");
            this.CFreeArc = item.GetPropertyAsFloat("PRFA");
            this.DMNose = item.GetPropertyAsFloat("DC_2");
            // "DHUB" stands in when "DCN" is not positive.
            this.CWidth = (item.GetPropertyAsFloat("DCN")>0) ? item.GetPropertyAsFloat("DCN"): item.GetPropertyAsFloat("DHUB");

            // Chosen by text: any nonempty "RE", even "0", is used in place of "PRFRAD", while
            // CRadius above needs a positive "RE".
            this.KeyWord = item.GetProperty("DC") + " / R" + ((item.GetProperty("RE") != "") ? item.GetProperty("RE") : item.GetProperty("PRFRAD"));

            if (MasksSubNr == 39)
            {
                this.CMainArc = item.GetPropertyAsFloat("KAPR");
                // Overwrites the KeyWord built above, so a "DC_2" of "12" and a "CW" of "8" give
                // "12x8".
                this.KeyWord = item.GetProperty("DC_2") + "x"+item.GetProperty("CW");
            }
        }

    }

}
