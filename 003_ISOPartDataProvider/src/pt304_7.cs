/*
 * Maps a 304_7 tool item onto mask 4 with sub-mask 45. It copies sizes by key, with fallbacks for
 * the cut length and Z influence, and builds the keyword from the DC and TP texts.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt304_7 : MCMillingBaseExt
    {
        public float DMConflict { get; set; }

        public float CWidth { get; set; }

        public Boolean CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_7";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr = 45;
            Cutter = true;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            // A positive CW takes precedence over APMX.
            CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("APMX");
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            // The conflict diameter comes from DHUB, with no fallback.
            DMConflict = item.GetPropertyAsFloat("DHUB");
            ZConflict = item.GetPropertyAsFloat("LBX");
            Length = item.GetPropertyAsFloat("OAL");
            // LPR is tried first, then OAL; LTA is used only when both read zero.
            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL"); ;
            if (ZInfluence == 0) ZInfluence = item.GetPropertyAsFloat("LTA");
            CWidth = item.GetPropertyAsFloat("DCN");
            DMMin = item.GetPropertyAsFloat("TP");

            // For example, DC "16" and TP "2" give "16x2".
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("TP");
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
        }
    }
}
