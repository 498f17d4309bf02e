/*
 * Loads items matched by ISOType 306_4_ST or MCType DRILL_INDEX_STEP_BLADES, with MasksSubNr fixed
 * at 247. GetData chooses DC or DCN, SDL or SDL_1 and CICT or CICT_1 by whether the first text is
 * present. It adds PL to the nose, cutting and usable lengths.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;


namespace ISOPartDataProvider
{
    internal class pt306_4_STm247 : ptGenericDrill
    {
        #region Properties
        public short Following { get; set; }

        public float CMainArc { get; set; }

        public float ZNose { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "306_4_ST") | (item.ClassInfo.MCType == "DRILL_INDEX_STEP_BLADES");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5; 
            MasksSubNr = 247;
            Cutter = false;  
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // Presence is tested on the text, so a DC of "0" still wins over DCN and yields DMC 0.
            // The keyword is the chosen raw text.
            if (!string.IsNullOrEmpty(item.GetProperty("DC")))
            {
                DMC = item.GetPropertyAsFloat("DC");
                KeyWord = item.GetProperty("DC");
            }
            else
            {
                DMC = item.GetPropertyAsFloat("DCN");
                KeyWord = item.GetProperty("DCN");
            }
            if (!string.IsNullOrEmpty(item.GetProperty("SDL")))
            {
                // PL is added to the nose position, e.g. SDL 15 and PL 3 give 18.
                ZNose = item.GetPropertyAsFloat("SDL") + item.GetPropertyAsFloat("PL");
            }
            else
            {
                ZNose = item.GetPropertyAsFloat("SDL_1") + item.GetPropertyAsFloat("PL");
            }
            if (!string.IsNullOrEmpty(item.GetProperty("CICT")))
            {
                Following = item.GetPropertyAsShort("CICT");
            }
            else
            {
                Following = item.GetPropertyAsShort("CICT_1");
            }
            Teeth = item.GetPropertyAsShort("ZEFF");
            ZConflict = item.GetPropertyAsFloat("LF");
            CMainArc = item.GetPropertyAsFloat("STA");
            // Only BDX feeds the conflict diameter here; DCONMS and DF are not consulted.
            DMConflict = item.GetPropertyAsFloat("BDX");
            // Both lengths include PL, e.g. LU 40 and PL 3 give CLength 43.
            CLength = item.GetPropertyAsFloat("LU") + item.GetPropertyAsFloat("PL");
            UseLength = item.GetPropertyAsFloat("LCF") + item.GetPropertyAsFloat("PL");
        }
        #endregion Methods / Functions
    }
}
