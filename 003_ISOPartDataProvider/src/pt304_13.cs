/*
 * Maps a 304_13 tool item onto mask 4 with sub-mask 42. GetData takes the cutter size from DC, CW
 * or APMX and PRFRAD, and zeroes the use length and both conflict values. It builds the keyword
 * from the DC and PRFRAD texts.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt304_13 : MCMillingBaseExt
    {
        public float DMConflict { get; set; }

        public float CWidth { get; set; }

        public float CRadius { get; set; }

        public float DMNose { get; set; }

        public Boolean CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_13";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr = 42;
            Cutter = true;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("APMX");
            // The radius is stored negated, so PRFRAD 3 becomes -3.
            CRadius = -item.GetPropertyAsFloat("PRFRAD");
            NeckDia = item.GetPropertyAsFloat("DHUB");
            UseLength = 0;
            DMConflict = 0;
            ZConflict = 0;
            Length = item.GetPropertyAsFloat("OAL");
            // Z influence tries LPR, then OAL, and takes LTA only when both read zero.
            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL"); ;
            if (ZInfluence == 0) ZInfluence = item.GetPropertyAsFloat("LTA");
            DMNose = item.GetPropertyAsFloat("DC_2");

            // The keyword uses the raw property texts, e.g. DC "20" and PRFRAD "3" give "20 / R3".
            KeyWord = item.GetProperty("DC") + " / R" + item.GetProperty("PRFRAD");
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
        }
    }
}
