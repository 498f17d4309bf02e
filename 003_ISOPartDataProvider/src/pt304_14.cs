/*
 * Maps tool items of ISO type "304_14" onto mask 4 with sub number 44, copying each property into
 * one field with no sub-number switching. Only CLength and ZInfluence have fallbacks, and KeyWord
 * combines "DC" with "KAPR" reduced by 90.
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    // Fräser zylindrisch, 4 Schneiden zweigängig, unsymmetrischer Ecksenkschaftfräser, SENKRECHT, LH, ISO304.14   
    internal class pt304_14 : MCMillingBaseExt
    {
        public float CRadius { get; set; }  
        public float CMainArc { get; set; } 
        public float DMConflict { get; set; } 
        public float DMNose { get; set; } 

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_14"; // matches the ISO Code
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            MaskNr = 4;
            MasksSubNr = 44;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            // "CWN" replaces "CW" when "CW" is not positive.
            CLength = (item.GetPropertyAsFloat("CW") > 0) ? item.GetPropertyAsFloat("CW"): item.GetPropertyAsFloat("CWN");
            CRadius = item.GetPropertyAsFloat("PRFRAD");
            CMainArc = item.GetPropertyAsFloat("KAPR");
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            DMConflict= item.GetPropertyAsFloat("DHUB");
            ZConflict = item.GetPropertyAsFloat("LBX");
            Length = item.GetPropertyAsFloat("OAL");
            // Falls back to "OAL" when "LPR" is not positive.
            ZInfluence = (item.GetPropertyAsFloat("LPR") > 0) ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
            DMNose = item.GetPropertyAsFloat("DC_2");

            // "KAPR" is read as a short and reduced by 90. A "DC" of "16" with a "KAPR" of 135
            // gives "16 / 45", and a "KAPR" of 90 gives "16 / 0".
            this.KeyWord = item.GetProperty("DC") + " / " + (item.GetPropertyAsShort("KAPR") - 90).ToString();
        }

    }

}
