/*
 * Maps tool items of ISO type "304_9" onto mask 4 with sub number 43. When "KAPR" or "PRFA" is not
 * positive, the missing angle is derived from half of "PNA", one below 90 and one above. KeyWord
 * joins "DC_2" with an angle sum followed by a degree sign.
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräser zylindrisch, 4 Schneiden eingängig, unsymmetrischer Ecksenkschaftfräser, SENKRECHT, L, ISO304.9
    internal class pt304_9 : MCMillingBaseExt
    {
        public float CRadius { get; set; }
        public float CMainArc { get; set; }
        public float DMConflict { get; set; }
        public float DMNose { get; set; }
        public float CFreeArc { get; set; }
        public bool CenterCut { get; set; }
       



        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_9"; // matches the ISO Code

        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr = 43;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            // Chain is "CW", then "CWN", then "LF" if still zero.
            CLength = (item.GetPropertyAsFloat("CW") > 0) ? item.GetPropertyAsFloat("CW"): item.GetPropertyAsFloat("CWN");
            if(CLength==0)
                CLength = item.GetPropertyAsFloat("LF");

            // Fallback is 90 minus half of "PNA", so a "PNA" of 90 gives 45.
            CMainArc = (item.GetPropertyAsFloat("KAPR") > 0) ? item.GetPropertyAsFloat("KAPR") : (90 - item.GetPropertyAsFloat("PNA") / 2);     
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            DMConflict = item.GetPropertyAsFloat("DHUB");
            ZConflict=    item.GetPropertyAsFloat("LBX");
            Length = (item.GetPropertyAsFloat("OAL") > 0) ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
            ZInfluence = (item.GetPropertyAsFloat("LPR") > 0) ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF");

            // Fallback is 90 plus half of "PNA", so a "PNA" of 90 gives 135.
            CFreeArc = (item.GetPropertyAsFloat("PRFA")>0)? item.GetPropertyAsFloat("PRFA"): (90 + item.GetPropertyAsFloat("PNA") / 2);
               
            DMNose = item.GetPropertyAsFloat("DC_2");

            // True only for the exact text "1".
            CenterCut = (item.GetProperty("IsCenterCutting") == "1");

            // Reads "PRFA" and "KAPR" as shorts rather than using the derived angles above. A
            // "DC_2" of "8" with a "PRFA" of 135 and a "KAPR" of 45 gives "8 / 90°".
            this.KeyWord = item.GetProperty("DC_2") +" / " + (item.GetPropertyAsShort("PRFA")-90+item.GetPropertyAsShort("KAPR")).ToString() + "°";
        }

    }

}
