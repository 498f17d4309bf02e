/*
 * Loads several drill types into the drill part fields and picks MasksSubNr 46 or, when DCN is
 * positive, 222. GetData only ever changes MasksSubNr to 222, so 46 comes from GetDefaults. The
 * common fields are filled first. The 222 block at the end then overrides width, Following, DMMin
 * and keyword.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt306_5m46 : ptGenericDrill
    {
        #region Properties
        public short Following { get; set; }

        public float CWidth { get; set; }

        public float DMMax { get; set; }

        public float DMMin { get; set; }

        public bool AdjDM { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            // Any of four type strings matches; ISOType 306_6 matches only when dataSource is
            // exactly "Tooltracer".
            return (item.ClassInfo.ISOType == "306_4_DH") |
                    (item.ClassInfo.ISOType == "306_5") |
                    (item.ClassInfo.MCType == "DRILL_INDEX_TWIST") |
                     (item.ClassInfo.MCType == "DRILL_INDEX_DEEP_HOLE") |
                        ((item.GetProperty("dataSource") == "Tooltracer") && (item.ClassInfo.ISOType == "306_6"));
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5;
            MasksSubNr = 46;
            Cutter = false;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if (item.GetPropertyAsFloat("DCN") > 0)
            {
                MasksSubNr = 222;
            }
            // DC counts as present by its text. With it, the width is DCN when positive, else
            // DMIN. Without it, DCN serves as diameter and keyword, and the width is 0.
            if (!string.IsNullOrEmpty(item.GetProperty("DC")))
            {
                DMC = item.GetPropertyAsFloat("DC");
                CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DMIN");
                KeyWord = item.GetProperty("DC");
            }
            else
            {
                DMC = item.GetPropertyAsFloat("DCN");
                CWidth = 0;
                KeyWord = item.GetProperty("DCN");
            }
            DMConflict = new[]{ item.GetPropertyAsFloat("BDX"),
                                item.GetPropertyAsFloat("DCONMS"),
                                item.GetPropertyAsFloat("DF")}.MaxMulti();
            CLength = item.GetPropertyAsFloat("LU");
            NeckDia = item.GetPropertyAsFloat("DN");
            // DMMin reads DC even on the DCN path above; under 222 it is replaced by DCN.
            DMMin = item.GetPropertyAsFloat("DC");
            DMMax = item.GetPropertyAsFloat("DCX");
            Teeth = item.GetPropertyAsShort("ZEFF");
            // CICT is used when positive, else ZEFF; under 222 this is replaced by 1.
            Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("ZEFF");
            ZConflict = item.GetPropertyAsFloat("LBX");
            UseLength = item.GetPropertyAsFloat("LN");

            // Only an absent SIG sets CArc, to 180; when SIG is present, this method does not
            // assign CArc at all.
            if (string.IsNullOrEmpty(item.GetProperty("SIG")))
            {
                CArc = 180;
            }
            // LPR text wins first, even "0". Otherwise OAL − LS is used when both exist, e.g. 150
            // − 50 = 100. Failing both, LTA + PL is used.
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

            // The adjustable mask overrides the width, Following, the minimum diameter and the
            // keyword set above, e.g. "30 - 40".
            if (MasksSubNr == 222)
            {
                CWidth = 0;
                Following = 1;
                Sort = "";
                // AdjDM is assigned only here; under 46 this method never sets it.
                AdjDM = true;
                DMMin = item.GetPropertyAsFloat("DCN");
                KeyWord = item.GetProperty("DCN") + " - " + item.GetProperty("DCX");
            }
        }
        #endregion Methods / Functions
    }
}
