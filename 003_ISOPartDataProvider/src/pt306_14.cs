/*
 * Loads items matched by ISOType 306_14 or MCType DRILL_INDEX_TWIST_BLADES, choosing one of three
 * field layouts by MasksSubNr. GetDefaults sets MaskNr 6 and MasksSubNr 246. GetData then switches
 * to 52 when OAL and LPR differ, and to 50 when SIG is zero. Layouts 246 and 52 share one block,
 * with 52 replacing three fields afterwards, while 50 has its own block. If neither test fires and
 * MasksSubNr is not 246 on entry, no block runs.
 */
using System;
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    internal class pt306_14 : ptGenericDrill
    {
        #region Properties
        public short Following { get; set; }

        public float DMMax { get; set; }

        public float DMMin { get; set; }

        public float CWidth { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "306_14") | (item.ClassInfo.MCType == "DRILL_INDEX_TWIST_BLADES");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 6;
            MasksSubNr = 246;
            Cutter = false;
            NameGiving = false;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if (item.GetPropertyAsFloat("OAL") != item.GetPropertyAsFloat("LPR"))
            {
                MasksSubNr = 52;
            }
            // Because this test comes after the OAL check, a zero SIG forces 50 even when OAL and
            // LPR differ.
            if (item.GetPropertyAsFloat("SIG") == 0)
            {
                MasksSubNr = 50;
            }
            // This block is shared by 246 and 52; the 52 block below overwrites CLength,
            // DMConflict and Length afterwards.
            if (MasksSubNr == 52 | MasksSubNr == 246)
            {
                // A positive DC is used; otherwise DCX plus twice CHW, e.g. DCX 18 and CHW 1 give
                // 20. CLength on the next line depends on this DMC.
                DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DCX") + (2 * item.GetPropertyAsFloat("CHW"));
                // Without LU, the length of the point cone is the radius difference of DMC and DCN
                // over tan(SIG/2), e.g. DMC 20, DCN 10, SIG 90 gives 5/tan(45°) = 5. A zero SIG never
                // reaches this point, because it switches the mask to 50 above.
                CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : (DMC - item.GetPropertyAsFloat("DCN")) / 2 / (float)Math.Tan(((item.GetPropertyAsFloat("SIG") / 2) / 180) * Math.PI);
                NeckDia = item.GetPropertyAsFloat("DN");
                // LN is used when positive, else AvgNonZero over LCF and LU; ZConflict below uses
                // the same fallback after LBX.
                UseLength = item.GetPropertyAsFloat("LN") > 0 ? item.GetPropertyAsFloat("LN") : new[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
                DMConflict = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD")
                     : new[]{ item.GetPropertyAsFloat("BDX"),
                                      item.GetPropertyAsFloat("DCONMS"),
                                      item.GetPropertyAsFloat("DF")}.MaxMulti();
                ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : new[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
                // Length and ZInfluence both fall back to LTA when OAL or LPR is not positive.
                Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LTA");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
                CWidth = item.GetPropertyAsFloat("DCN");
                DMMin = item.GetPropertyAsFloat("DCN");
                DMMax = item.GetPropertyAsFloat("DCX");
                Teeth = item.GetPropertyAsShort("NOF") > 0 ? item.GetPropertyAsShort("NOF") : item.GetPropertyAsShort("ZEFF");
                KeyWord = item.GetProperty("DCN") + " / " + item.GetProperty("SIG") + "°";
                // NOF is preferred over ZEFF here, as for Teeth.
                Following = item.GetPropertyAsShort("NOF") > 0 ? item.GetPropertyAsShort("NOF") : item.GetPropertyAsShort("ZEFF");
                CenterCut = item.GetProperty("IsCenterCutting") == "1";
                Sort = "";
            }

            // Under 52, the cone-derived CLength gives way to LU or APMX, and the conflict
            // diameter is DF alone. Length falls back to LPR + LS instead of LTA, e.g. 80 + 40 =
            // 120.
            if (MasksSubNr == 52)
            {
                CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("APMX");
                DMConflict = item.GetPropertyAsFloat("DF");
                Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LPR") + item.GetPropertyAsFloat("LS");
            }

            // This block is reached only when SIG is zero, so none of the shared assignments above
            // ran. It sets MaskNr back to 5 along with NameGiving and Following 1. It leaves
            // Length, CWidth and CenterCut as they were before.
            if (MasksSubNr == 50)
            {
                MaskNr = 5;
                NameGiving = true;
                Following = 1;
                // DC counts as present by its text. The keyword pairs the chosen diameter with
                // DCX, e.g. "10-12".
                if (!string.IsNullOrEmpty(item.GetProperty("DC")))
                {
                    DMC = item.GetPropertyAsFloat("DC");
                    KeyWord = item.GetProperty("DC") + "-" + item.GetProperty("DCX");
                }
                else
                {
                    DMC = item.GetPropertyAsFloat("DCN");
                    KeyWord = item.GetProperty("DCN") + "-" + item.GetProperty("DCX");
                }
                NeckDia = item.GetPropertyAsFloat("DN");
                DMConflict = new[]{ item.GetPropertyAsFloat("BDX"),
                            item.GetPropertyAsFloat("DCONMS"),
                            item.GetPropertyAsFloat("DF")}.MaxMulti();
                ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : new[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
                UseLength = item.GetPropertyAsFloat("LN") > 0 ? item.GetPropertyAsFloat("LN") : new[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
                // Unlike the DMC choice, this tests DC's value, so a DC of "0" gives DMC 0 but
                // takes DMMin from DCN.
                DMMin = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DCN");
                DMMax = item.GetPropertyAsFloat("DCX");
                Teeth = item.GetPropertyAsShort("ZEFF");
                // Without LU text, CLength keeps its earlier value, since the cone formula above
                // is not used on this path.
                if (!string.IsNullOrEmpty(item.GetProperty("LU")))
                {
                    CLength = item.GetPropertyAsFloat("LU");
                }
                CArc = 0;
                // The order is LPR text first, then OAL − LS when both exist, then LTA + PL.
                if (!string.IsNullOrEmpty(item.GetProperty("LPR")))
                {
                    ZInfluence = item.GetPropertyAsFloat("LPR");
                }
                else if (!string.IsNullOrEmpty(item.GetProperty("OAL")) && !string.IsNullOrEmpty(item.GetProperty("LS")))
                {
                    ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
                }
                else
                {
                    ZInfluence = item.GetPropertyAsFloat("LTA") + item.GetPropertyAsFloat("PL");
                }
                Sort = "";
            }
        }
        #endregion Methods / Functions
    }
}
