/*
 * Converts twist drills into drill fields: ISO 306_14, MC type DRILL_INDEX_TWIST_BLADES, or 306_15
 * from Tooltracer. Defaults set mask 5, sub-mask 50, no cutter flag, Following 1 and wear part 0.
 * GetData fills each field from a preferred property and falls back to alternatives when that
 * property is missing or zero.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Spiralbohrer zum bohren mit HSK Ansenker
    /// </summary>
    class TwistBladeDrillTool : ptGenericDrill
    {
        public short Following { get; set; }
        public float DMMax { get; set; }
        public float DMMin { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "306_14" 
                || item.ClassInfo.MCType == "DRILL_INDEX_TWIST_BLADES"
                || (item.GetProperty("dataSource")=="Tooltracer" && item.ClassInfo.ISOType == "306_15");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MaskNr = 5;
            this.MasksSubNr = 50;
            this.Cutter = false;
            this.Following = 1;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // Whether DC is present decides both DMC and KeyWord. When it is empty, the nominal
            // DCN supplies both, and KeyWord keeps the raw string.
            if (!string.IsNullOrEmpty(item.GetProperty("DC")))
            {
                this.DMC = item.GetPropertyAsFloat("DC");
                this.KeyWord = item.GetProperty("DC");
            }
            // wir nutzen die Nennmaße (DIN) umnbedingt. DCX und DCON sind immer zu groß.
            else
            {
                this.DMC = item.GetPropertyAsFloat("DCN");
                this.KeyWord = item.GetProperty("DCN");
            }
            this.NeckDia = item.GetPropertyAsFloat("DN");
            // The conflict diameter is the largest of BDX, DCONMS and DF.
            this.DMConflict = MathExtensions.MaxMulti(item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS"),item.GetPropertyAsFloat("DF"));
            // A positive LBX wins. Otherwise the nonzero values of LCF and LU are averaged: LCF 40
            // with LU 0 gives 40, 40 with 50 gives 45, and both zero give 0.
            this.ZConflict = (item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : MathExtensions.AvgNonZero(item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU")));

            // Same fallback as above, with LN in place of LBX.
            this.UseLength = (item.GetPropertyAsFloat("LN") > 0 ? item.GetPropertyAsFloat("LN") : MathExtensions.AvgNonZero(item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU")));
            // Tests DC > 0 here, unlike the emptiness test used for DMC.
            this.DMMin = (item.GetPropertyAsFloat("DC")>0? item.GetPropertyAsFloat("DC"): item.GetPropertyAsFloat("DCN"));

            this.DMMax = item.GetPropertyAsFloat("DCX");
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            // Without LU, CLength keeps whatever the base set.
            if (!string.IsNullOrEmpty(item.GetProperty("LU")))
            {
                this.CLength = item.GetPropertyAsFloat("LU");
            }
            this.CArc = 0.0f;

            // Order for ZInfluence: LPR first, then OAL minus LS when both are present, else LTA
            // plus PL.
            if (!string.IsNullOrEmpty(item.GetProperty("LPR")))
                this.ZInfluence = item.GetPropertyAsFloat("LPR");
            else if (!string.IsNullOrEmpty(item.GetProperty("OAL")) && !string.IsNullOrEmpty(item.GetProperty("LS")))
                this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            else 
                this.ZInfluence = item.GetPropertyAsFloat("LTA") + item.GetPropertyAsFloat("PL");
        }
    }
}
