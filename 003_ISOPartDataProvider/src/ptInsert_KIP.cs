/*
 * Loads insert items into a part that derives from ISOPartDataBase directly and so declares its
 * own cutting fields. GetDefaults marks it a cutter with center cut on. GetData fills diameter,
 * length, angle, tooth count and keyword from ordered candidates. It sets ZInfluence from LPR and
 * fills Sort only for Tooltracer data.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    internal class ptInsert_KIP : ISOPartDataBase
    {
        #region Properties
        public bool Cutter { get; set; }

        public short WearPart { get; set; }

        public float DMC { get; set; }

        public float CLength { get; set; }

        public float Length { get; set; }

        public string KeyWord { get; set; }

        public short Teeth { get; set; }

        public bool CenterCut { get; set; }

        public float CArc { get; set; }

        public float ZInfluence { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            // && binds tighter than ||. The catalog route needs all three attribute tests, while
            // the second group matches on any one of six type strings.
            return (item.GetAttributeValue("productGroup") == "Insert" &&
                                    item.ClassInfo.ISOType == "" &&
                                    item.GetAttributeValue("catalogNumber").StartsWith("KTIP")) ||
                    ((item.ClassInfo.ISOType == "203_5") |
                     (item.ClassInfo.MCType == "INSERT_DRILL_FLAT_CHIP_FLUTE") |
                     (item.ClassInfo.ISOType == "203_6") | (item.ClassInfo.MCType == "INSERT_DRILL_FLAT") |
                     (item.ClassInfo.ISOType == "203_7") | (item.ClassInfo.MCType == "INSERT_DRILL_CHIP_FLUTE"));
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 6;
            MasksSubNr = 223;
            CenterCut = true;
            Cutter = true;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // Candidates are passed to FirstNonZero in the order CDI, DC, then 0. The keyword
            // below repeats this choice and formats the float with the current culture.
            DMC = new[] { item.GetPropertyAsFloat("CDI"), item.GetPropertyAsFloat("DC"), 0 }.FirstNonZero();
            // Candidates are passed in the order LPR, LF + PL (e.g. 30 + 2 = 32), OAL, then 0.
            CLength = new[] { item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LF") + item.GetPropertyAsFloat("PL"), item.GetPropertyAsFloat("OAL"), 0 }.FirstNonZero();
            Length = item.GetPropertyAsFloat("OAL");
            // For any other dataSource, ZInfluence is 0.
            ZInfluence = item.GetProperty("dataSource") == "Tooltracer" ? item.GetPropertyAsFloat("LPR") : 0;
            CArc = item.GetFirstNonEmptyPropertyWithIndex<float>("SIG", 1u);
            KeyWord = new[] { item.GetPropertyAsFloat("CDI"), item.GetPropertyAsFloat("DC") }.FirstNonZero().ToString();
            Teeth = item.GetPropertyAsShort("NOF");
            // A NOF of 0 is replaced by 2 teeth.
            if (Teeth == 0)
            {
                Teeth = 2;
            }
            // Sort is set only for Tooltracer data, as GRADE and COATN joined by " / ".
            if (item.GetProperty("dataSource") == "Tooltracer")
            {

                Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");

            }
        }
        #endregion Methods / Functions
    }
}
