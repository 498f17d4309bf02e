/*
 * Maps a 307_17 item onto mask 2 with sub-mask 17, reading every size directly by key with no
 * fallbacks.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt307_17 : MCMillingBaseExt
    {
        /// <summary>
        /// Following is filled from NOF, the same value that Teeth receives.
        /// </summary>
        public Int16 Following { get; set; }

        public float CRadius { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_17";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 17;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            NeckDia = item.GetPropertyAsFloat("BD");
            UseLength = item.GetPropertyAsFloat("LH");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            CRadius = item.GetPropertyAsFloat("PRFRAD");
            // The conflict Z is OAL minus LS, e.g. 120 - 45 = 75.
            ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");

            Following = item.GetPropertyAsShort("NOF");
            Teeth = item.GetPropertyAsShort("NOF");
        }
    }
}
