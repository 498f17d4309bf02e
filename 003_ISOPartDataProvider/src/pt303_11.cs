/*
 * Maps a 303_11 tool item onto mask 2, with sub-mask 16 by default. GetData first chooses the
 * sub-mask from the PRFRAD2, DC2 and LBX values. It then fills diameters, lengths, angles and the
 * conflict zone, falling back to a second key when the first reads zero or is empty.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt303_11 : MCMillingBaseExt
    {
        public float CFreeArc { get; set; }

        public float CRadius { get; set; }

        public float DMConflict { get; set; }

        public float DMNose { get; set; }

        public float ZNose { get; set; }

        public float CWidth { get; set; }

        public Boolean CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_11";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 16;
            Cutter = true;
            CenterCut = true;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // The three checks run in order, and a later match overwrites an earlier one. With
            // PRFRAD2 positive, a positive DC2 gives 267 and a zero DC2 gives 23, but a zero LBX
            // then forces 264 in either case. When PRFRAD2 is not positive, the sub-mask stays at
            // 16.
            if (item.GetPropertyAsFloat("PRFRAD2") > 0 && item.GetPropertyAsFloat("DC2") > 0)
                MasksSubNr = 267;
            if (item.GetPropertyAsFloat("PRFRAD2") > 0 && item.GetPropertyAsFloat("DC2") == 0)
                MasksSubNr = 23;
            if (item.GetPropertyAsFloat("PRFRAD2") > 0 && item.GetPropertyAsFloat("LBX") == 0)
                MasksSubNr = 264;

            DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC"): item.GetPropertyAsFloat("DC_1");
            NeckDia = item.GetPropertyAsFloat("DN");
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            UseLength = item.GetPropertyAsFloat("LU");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            ZNose = item.GetPropertyAsFloat("PRFRAD2");
            DMNose = item.GetPropertyAsFloat("DC2") > 0 ? item.GetPropertyAsFloat("DC2") : item.GetPropertyAsFloat("DC_2");
            CWidth = item.GetPropertyAsFloat("DCN");

            // The free arc starts as half of PRFA, e.g. PRFA 20 gives 10. A positive KAPR replaces
            // it with 90 minus KAPR, e.g. KAPR 75 gives 15. If the result is still 0, BHTA is
            // used.
            CFreeArc = item.GetPropertyAsFloat("PRFA") / 2;
            if (item.GetPropertyAsFloat("KAPR") > 0) CFreeArc = 90 - item.GetPropertyAsFloat("KAPR");  
		    if (CFreeArc == 0)
                CFreeArc = item.GetPropertyAsFloat("BHTA");
            
            CRadius = item.GetPropertyAsFloat("PRFRAD") > 0 ? item.GetPropertyAsFloat("PRFRAD"):item.GetPropertyAsFloat("RE");
            // The conflict diameter falls back from DMM to DCONMS, and then to DF when that result
            // is zero or negative.
            DMConflict = item.GetPropertyAsFloat("DMM") > 0 ? item.GetPropertyAsFloat("DMM") : item.GetPropertyAsFloat("DCONMS");
            if (DMConflict <= 0)
            DMConflict = item.GetPropertyAsFloat("DF");
            // A non-empty LS puts the conflict Z at OAL minus LS, e.g. 100 - 40 = 60; otherwise
            // LBX is used unchanged.
            if (!String.IsNullOrEmpty(item.GetProperty("LS")))
                ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            else ZConflict = item.GetPropertyAsFloat("LBX");

            KeyWord = item.GetProperty("DC");

            Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            // CenterCut keeps its true default unless IsCenterCutting reads as 0; GetData only
            // ever clears it.
            if (item.GetPropertyAsFloat("IsCenterCutting") == 0)
                CenterCut = false;
        }
    }
}
