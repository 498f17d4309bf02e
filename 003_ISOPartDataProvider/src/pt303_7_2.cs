/*
 * Maps tool items of ISO type "303_7" onto the milling base for mask 2. GetDefaults sets sub
 * number 18. GetData switches to 14 when "RE" or "PRFRAD" is positive, then to 15 when "DN" is
 * zero, so 15 wins when both hold. Geometry is read with fallbacks between properties, and for 14
 * and 15 the radius, free arc, center-cut flag and KeyWord are added. Outside those two sub
 * numbers, KeyWord is not set here.
 */
using System;
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräser, Split-Point-Schaftfräser, ISO303.7
    //Konturfräser, Split-Point-Schaftfräser, ISO303.7.2
    internal class pt303_7_2 : MCMillingBaseExt
    {
        public float CMainArc { get; set; }
        public float DMConflict { get; set; }
        public float DMNose { get; set; }
        public float CWidth { get; set; }
        public float CRadius { get; set; }
        public float CFreeArc { get; set; }
        public bool CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "303_7"); // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 18;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // A positive "RE" or "PRFRAD" picks sub number 14.
            if ((item.GetPropertyAsFloat("RE") > 0) || (item.GetPropertyAsFloat("PRFRAD") > 0))
                MasksSubNr =14;

            // Runs second, so a zero "DN" overrides 14, and it also applies when there is no
            // radius at all.
            if (item.GetPropertyAsFloat("DN") == 0)
                MasksSubNr = 15;


            DMC = item.GetPropertyAsFloat("DC");
            Length = item.GetPropertyAsFloat("OAL");
            CLength = item.GetPropertyAsFloat("APMX");
            CMainArc = item.GetPropertyAsFloat("KAPR");
            // "BD" replaces "DN" when "DN" isn't positive, which always holds for sub number 15.
            NeckDia = (item.GetPropertyAsFloat("DN") > 0) ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD");
            UseLength = (item.GetPropertyAsFloat("LU") > 0) ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");

            // Falls through "DF", then the larger of "DCON" and "DCONMS", then "DMM", for as long
            // as the result stays zero.
            DMConflict = item.GetPropertyAsFloat("DF");
            if (DMConflict == 0)
                DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if (DMConflict == 0)
                DMConflict = item.GetPropertyAsFloat("DMM");

            ZConflict = (item.GetPropertyAsFloat("LBX") > 0) ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            ZInfluence = (item.GetPropertyAsFloat("LPR") > 0) ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");

            // Takes "DCX" if positive, else "DC_2", then "DC2" when that result is zero.
            DMNose = (item.GetPropertyAsFloat("DCX") > 0) ? item.GetPropertyAsFloat("DCX") : item.GetPropertyAsFloat("DC_2");
            if (DMNose == 0)
                DMNose = item.GetPropertyAsFloat("DC2");

            CWidth = item.GetPropertyAsFloat("DCN");
            Teeth = (item.GetPropertyAsShort("ZEFP") > 0) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            // Default center-cut rule: true only when "DCN" is zero. The radius branch below
            // overwrites it.
            CenterCut = (CWidth == 0);

            if((MasksSubNr == 14) || (MasksSubNr == 15))
            {
                CRadius = (item.GetPropertyAsFloat("RE")>0)?item.GetPropertyAsFloat("RE"): item.GetPropertyAsFloat("PRFRAD");
                CFreeArc = item.GetPropertyAsFloat("PRFA");
                // Only the exact text "1" counts as center cutting; any other value, including
                // empty, gives false.
                CenterCut = (item.GetProperty("IsCenterCutting") == "1");
                KeyWord = item.GetProperty("DC2");
            }

        }
    }
}
