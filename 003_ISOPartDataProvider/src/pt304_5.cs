/*
 * Maps tool items of ISO type "304_5" onto mask 4 with sub number 35. GetData reads geometry with
 * fallbacks, sets CenterCut from the "IsCenterCutting" text and builds KeyWord from "DC" and "CW".
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //ISO304.5
    internal class pt304_5 : MCMillingBaseExt
    {
        public float DMConflict { get; set; }
        public float ZNose { get; set; }
        public float CWidth { get; set; }
        public bool CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_5"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr = 35;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            this.DMC = item.GetPropertyAsFloat("DC");
            this.CLength = (item.GetPropertyAsFloat("CW") > 0) ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
            // "DHUB" stands in when "DN" is not positive.
            this.NeckDia = (item.GetPropertyAsFloat("DN") >0)? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DHUB");
            // Chain is "OAL", then "LF", then "LTA" when the result is still zero.
            this.Length = (item.GetPropertyAsFloat("OAL") > 0) ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
            if (Length == 0)
                Length = item.GetPropertyAsFloat("LTA");

            // Chain is "LPR", then "OAL", then "LF" when still zero.
            this.ZInfluence = (item.GetPropertyAsFloat("LPR")>0)? item.GetPropertyAsFloat("LPR"): item.GetPropertyAsFloat("OAL");
            if(ZInfluence==0)
                ZInfluence = item.GetPropertyAsFloat("LF");

            this.ZNose = item.GetPropertyAsFloat("AZ");
            this.CWidth = item.GetPropertyAsFloat("DCN");
            // Only the exact text "1" sets it; any other value gives false.
            this.CenterCut = (item.GetProperty("IsCenterCutting")=="1");

            // A "DC" of "40" and a "CW" of "6" give "40x6". The texts are joined as they are, so
            // an empty "CW" leaves "40x".
            this.KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("CW");
        }

    }

}
