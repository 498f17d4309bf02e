/*
 * Maps tool items of ISO type "303_8" onto the milling base for mask 2. GetDefaults sets sub
 * number 19. GetData switches to 21 when "RE" is positive, then to 265 when the "LU" text is null
 * or empty, and the later test wins. Sub numbers 19 and 265 read the main arc, nose diameter and
 * width, while 21 computes a free arc instead.
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Konturfräser, Doppel-Winkelfräser ISO 303.8
    internal class pt303_8 : MCMillingBaseExt
    {
        public float CMainArc { get; set; }
        public float CFreeArc { get; set; }
        public float CRadius { get; set; }
        public float DMNose { get; set; }
        public float DMConflict { get; set; }
        public float CWidth { get; set; }
        public bool CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_8"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 19;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            if (item.GetPropertyAsFloat("RE") > 0)
                MasksSubNr = 21;

            // Tested as text rather than as a number, so an "LU" of "0" keeps the earlier sub
            // number.
            if(string.IsNullOrEmpty(item.GetProperty("LU")))
                MasksSubNr = 265;

            // "DC_2" is used only when "DC" is not positive.
            DMC = (item.GetPropertyAsFloat("DC") > 0) ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DC_2");
            CLength = item.GetPropertyAsFloat("APMX");
            CRadius = item.GetPropertyAsFloat("RE");

            if((MasksSubNr==19) || (MasksSubNr==265))
                CMainArc = item.GetPropertyAsFloat("KAPR");

            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            DMConflict= item.GetPropertyAsFloat("DF");
            ZConflict = item.GetPropertyAsFloat("LBX");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");

            // A positive "KCH" is stored negated, so 45 gives -45. Otherwise the value is 90 minus
            // "KAPR", so a "KAPR" of 60 gives 30.
            if (MasksSubNr == 21)
                CFreeArc = (item.GetPropertyAsFloat("KCH") > 0) ? -item.GetPropertyAsFloat("KCH") :  (90 - item.GetPropertyAsFloat("KAPR"));

            if ((MasksSubNr == 19) || (MasksSubNr == 265))
            {
                 // Takes "DC_2" if positive, else "DC_1".
                 DMNose = (item.GetPropertyAsFloat("DC_2") > 0) ? item.GetPropertyAsFloat("DC_2") : item.GetPropertyAsFloat("DC_1");
                 CWidth = item.GetPropertyAsFloat("DCN");
            }
            

            // True only for the exact text "1".
            CenterCut = (item.GetProperty("IsCenterCutting") == "1");
        }
    }
}
