/*
 * Maps a tool item whose ISO type is "303_12" onto the milling base's fields. GetDefaults sets
 * mask 2 with sub number 22. GetData then reads the item's properties and switches to sub number
 * 258 when "DN" is zero, clearing the neck, use-length and conflict values in that case. Most
 * values fall back from one property to another when the first is zero or not positive, and
 * KeyWord joins the "DC" and "PRFRAD" texts.
 */
using System;
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Konturfräser, Radiusvollfräser ISO303.12
    internal class pt303_12 : MCMillingBaseExt
    {
        public float DMConflict { get; set; }
        public float DMNose { get; set; }
        public float CWidth { get; set; }
        public bool CenterCut { get; set; }
        public float CRadius { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_12"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 22;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // A zero "DN" selects sub number 258, and the block at the end relies on this choice
            // to clear neck and conflict data.
            if (item.GetPropertyAsFloat("DN") == 0)
                MasksSubNr = 258;


            DMC = item.GetPropertyAsFloat("DC");
            Length = item.GetPropertyAsFloat("OAL");
            CLength = item.GetPropertyAsFloat("APMX");
            // Stored negated, so a "PRFRAD" of 5 gives a CRadius of -5.
            CRadius = -1 * item.GetPropertyAsFloat("PRFRAD");
            NeckDia = (item.GetPropertyAsFloat("DN") > 0) ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD");
            UseLength = (item.GetPropertyAsFloat("LU") > 0) ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");

            // Tries "DF", then the larger of "DCON" and "DCONMS", then "DMM", moving on only while
            // the value is still zero.
            DMConflict = item.GetPropertyAsFloat("DF");
            if (DMConflict == 0)
                DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if (DMConflict == 0)
                DMConflict = item.GetPropertyAsFloat("DMM");

            // Without a positive "LBX", OAL minus LS is used, so 100 and 40 give 60.
            ZConflict = (item.GetPropertyAsFloat("LBX") > 0) ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            ZInfluence = (item.GetPropertyAsFloat("LPR") > 0) ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF");
           
            
            DMNose = (item.GetPropertyAsFloat("DCX") > 0) ? item.GetPropertyAsFloat("DCX") : item.GetPropertyAsFloat("DC_2");

            // CWidth is zeroed here, so CenterCut below comes out true unless the sub-number-258
            // block sets a width.
            CWidth = 0;
      
            Teeth = (item.GetPropertyAsShort("ZEFP") > 0) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            CenterCut = (CWidth == 0);

            // A "DC" of "10" and a "PRFRAD" of "5" give "10 / R5".
            KeyWord = item.GetProperty("DC")  + " / R"+item.GetProperty("PRFRAD");


            if (MasksSubNr == 258)
            {
                NeckDia = 0;
                UseLength = 0;
                DMConflict = 0; 
                ZConflict = 0;
                // Takes "DCN" if positive, else "DC", so CenterCut becomes false whenever the
                // chosen value is nonzero.
                CWidth = (item.GetPropertyAsFloat("DCN") > 0) ?  item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DC");
                CenterCut = (CWidth == 0);
            }

        }

    }

}
