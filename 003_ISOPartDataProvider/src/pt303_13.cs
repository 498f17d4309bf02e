/*
 * Maps a 303_13 tool item onto mask 2 with sub-mask 25, which GetData leaves unchanged. GetData
 * reads each dimension by key and uses a fallback key when the first value is zero. CenterCut is
 * set only from the IsCenterCutting text.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt303_13 : MCMillingBaseExt
    {
        public float DMConflict { get; set; }

        public float CWidth { get; set; }

        public Boolean CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_13";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 25;
            Cutter = true;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            CLength = item.GetPropertyAsFloat("APMX")>0 ? item.GetPropertyAsFloat("APMX"):item.GetPropertyAsFloat("THL");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR")>0 ? item.GetPropertyAsFloat("LPR"): item.GetPropertyAsFloat("LTA");
            DMConflict = item.GetPropertyAsFloat("DF");
            // The conflict diameter tries DF, then the larger of DCON and DCONMS, then DMM, moving
            // to each step only when the previous result is exactly zero.
            if (DMConflict == 0) DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if (DMConflict == 0) DMConflict = item.GetPropertyAsFloat("DMM");
            // Without a positive LBX, the conflict Z is OAL minus LS, e.g. 80 - 50 = 30.
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            CWidth = item.GetPropertyAsFloat("DCN");

            KeyWord = item.GetProperty("DC");
            CArc = item.GetPropertyAsFloat("PNA");
            DMMin = item.GetPropertyAsFloat("TP");
            Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            // Any text other than "1", including an empty one, leaves CenterCut false.
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
        }
    }
}
