/*
 * Maps face and similar mill items onto the generic mill fields for mask 2. It accepts several ISO
 * and MC type codes, but only when the item's "CHW" property is null or empty. GetDefaults sets
 * sub number 12, and GetData may switch it to 26 when "OAL" is zero or to 183 when "BSR" is
 * positive, with each sub number then getting its own extra fields. The branch for 12 can only run
 * if GetDefaults has assigned it, so GetDefaults must run before GetData.
 */
using System;
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräs, Senkkopf, ISO303.4.FC
    internal class pt303_4_FC : ptGenericMill
    {
        public float NeckDia { get; set; }
        public float UseLength { get; set; }
        public float CRadius { get; set; }
        public float ZConflict { get; set; }
        public float DMConflict { get; set; }
        public float CWidth { get; set; }
        public float ZNose { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            // Any one type code is enough, but a nonempty "CHW" rejects the item whatever its
            // type.
            return ((item.ClassInfo.ISOType == "303_4_FC" ||
                     item.ClassInfo.ISOType == "303_6" ||
                     item.ClassInfo.ISOType == "303_5" ||
                     item.ClassInfo.MCType  == "MILL_SEM_FACE" ||
                     item.ClassInfo.MCType  == "MILL_SEM_CENTER_CUT" ||
                     item.ClassInfo.MCType  == "MILL_SEM_NON_CENTER_CUT") && string.IsNullOrEmpty(item.GetProperty<string>("CHW", throwIfGetDataFails)));
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 12;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            if (item.GetPropertyAsFloat("OAL") == 0)
                MasksSubNr = 26;

            // Checked after the "OAL" test, so an item with zero "OAL" and positive "BSR" ends on
            // 183, not 26.
            if (item.GetPropertyAsFloat("BSR")>0)
                MasksSubNr = 183;

            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            CRadius = item.GetPropertyAsFloat("RE");
            // OAL minus LS stands in when "LBX" isn't positive, so 120 and 50 give 70.
            ZConflict = (item.GetPropertyAsFloat("LBX")>0)?item.GetPropertyAsFloat("LBX"): item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            // Falls back to the larger of "DCON" and "DCONMS" when "DF" isn't positive.
            DMConflict = (item.GetPropertyAsFloat("DF") > 0) ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS")); 
 
            if (MasksSubNr == 12)
            {
                CWidth = item.GetPropertyAsFloat("DCN");
                this.KeyWord = item.GetProperty("DC") + "-R " + item.GetProperty("RE");
                           
            }

            if (MasksSubNr == 183)
            {
                // Here CRadius is overwritten with "BSR". ZNose takes "RE" if it is positive,
                // otherwise "PRFRAD".
                CRadius = item.GetPropertyAsFloat("BSR");
                ZNose = (item.GetPropertyAsFloat("RE") > 0) ? item.GetPropertyAsFloat("RE") : item.GetPropertyAsFloat("PRFRAD");
            
            }

            // With a zero "OAL", the use length and conflict values read above are cleared.
            if (MasksSubNr == 26)
            {
                UseLength = 0;
                DMConflict = 0;
                ZConflict = 0;
            }

        }
  
    }

}
