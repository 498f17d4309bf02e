/*
 * Loads items matched by ISOType 306_4_CH or MCType DRILL_INDEX_CHAMFER, picking MasksSubNr 47, 48
 * or 247. GetDefaults sets 47. GetData moves to 48 when STA_3 is positive and to 247 when SIG or
 * STA_2 is zero; that later test wins. The common fields are filled first, then the 48 and 247
 * blocks at the end overwrite a few of them.
 */
using GalviDex.ISOPartDataProxy;
using System;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{  
    internal class pt306_4_CHm47 : ptGenericDrill
    {
        #region Properties
        public short Following { get; set; }

        public float ZNose { get; set; }

        public float CFreeArc { get; set; }

        public float CWidth { get; set; }

        public float DMMin { get; set; }

        public float DMMax { get; set; }

        public float DMNose { get; set; }

        public float CMainArc { get; set; }

        public bool Standard { get; set; }

        public bool MultiC { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "306_4_CH") | item.ClassInfo.MCType == "DRILL_INDEX_CHAMFER";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5; 
            MasksSubNr = 47;
            Cutter = false;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if (item.GetPropertyAsFloat("STA_3") > 0)
            {
                MasksSubNr = 48;
            }
            if (item.GetPropertyAsFloat("SIG") == 0 || item.GetPropertyAsFloat("STA_2") == 0)
            {
                MasksSubNr = 247; // Einfachspitze
            }
            // The larger of DC and DCN is taken, e.g. DC 12 and DCN 16 give 16.
            DMC = Math.Max(item.GetPropertyAsFloat("DC"),item.GetPropertyAsFloat("DCN"));
            CLength = item.GetPropertyAsFloat("LU");
            // A zero SIG is stored as 180; under 247 this is replaced by 0 further down.
            CArc = item.GetPropertyAsFloat("SIG") > 0 ? item.GetPropertyAsFloat("SIG") : 180;
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LN");
            // DF alone is used when positive; otherwise MaxMulti over BDX and DCONMS, without DF.
            DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF")
                             : new[]{ item.GetPropertyAsFloat("BDX"),
                                      item.GetPropertyAsFloat("DCONMS")}.MaxMulti();
            // LBX is used when positive, else AvgNonZero over LCF and LPR.
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : new[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LPR") }.AvgNonZero();
            ZInfluence = item.GetPropertyAsFloat("LPR");
            ZNose = item.GetPropertyAsFloat("SDL");
            CFreeArc = item.GetPropertyAsFloat("STA_2") > 0 ? item.GetPropertyAsFloat("STA_2") : item.GetPropertyAsFloat("STA"); //STA_2=> free cutting edge angle, STA=> main cutting edge angle
            DMNose = item.GetPropertyAsFloat("DC_2") > 0 ? item.GetPropertyAsFloat("DC_2") : item.GetPropertyAsFloat("DCX");
            CWidth = item.GetPropertyAsFloat("DCN");
            DMMax = item.GetPropertyAsFloat("DCX");
            // Standard is true only when the field equals "1", like the IsCenterCutting flag.
            Standard = item.GetProperty("STANDARD") == "1";
            // E.g. DC "12", SDL "20" and DC_2 "16" give "12x20 / 16".
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("SDL") + " / " + item.GetProperty("DC_2");
            Teeth = item.GetPropertyAsShort("ZEFF");
            // CICT is used when positive, else CICT_1.
            Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("CICT_1");
            CenterCut = (item.GetProperty("IsCenterCutting")=="1");
            Sort = "";

            // CMainArc is assigned only here, so under 47 and 247 this method leaves it untouched.
            // NeckDia switches from DN to DC_3.
            if (MasksSubNr == 48)
            {
                NeckDia = item.GetPropertyAsFloat("DC_3");
                CMainArc = item.GetPropertyAsFloat("STA_3");
            }
            // DMMin and MultiC are set only on this path. Standard is forced false, overriding the
            // STANDARD field read above, and CArc and CWidth are cleared.
            if (MasksSubNr == 247)
            {
                CArc = 0;
                CWidth = 0;
                DMMin = item.GetPropertyAsFloat("DCN");
                MultiC = true;
                Standard = false;
            }
        }
        #endregion Methods / Functions
    }
}
