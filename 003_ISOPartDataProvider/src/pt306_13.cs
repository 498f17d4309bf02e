/*
 * Loads items matched by ISOType 306_13 or MCType DRILL_INDEX_ADJUST_STEP into the drill part
 * fields. GetDefaults sets Following to 1, and GetData never changes it. GetData derives the neck
 * and lengths from DC_1, LCF, LU and PL, and takes ZInfluence from the first length source whose
 * text is present.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt306_13 : ptGenericDrill
    {
        #region Properties
        public short Following { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            // The non-short-circuit | evaluates both comparisons; either match is enough.
            return (item.ClassInfo.ISOType == "306_13") | (item.ClassInfo.MCType == "DRILL_INDEX_ADJUST_STEP");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5;
            MasksSubNr = 222;
            Cutter = false;
            Following = 1;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DC_1");
            // The neck diameter is set to 90% of DC_1, e.g. 20 gives 18.
            NeckDia = (float)(0.9 * item.GetPropertyAsFloat("DC_1"));
            ZConflict = new[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
            // ZConflict and UseLength get the same value from LCF and LU.
            UseLength = new[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
            CLength = item.GetPropertyAsFloat("PL");
            Teeth = item.GetPropertyAsShort("ZEFF");
            DMConflict = new[]{ item.GetPropertyAsFloat("BDX"),
                                      item.GetPropertyAsFloat("DCONMS"),
                                      item.GetPropertyAsFloat("DF")}.MaxMulti();

            // These tests look at the text, not the number. LPR wins whenever present, even as
            // "0". Otherwise OAL − LS is used when both exist, e.g. 120 − 45 = 75. Failing both,
            // LTA + PL is used.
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
        }
        #endregion Methods / Functions
    }
}
