/*
 * Maps a 303_15 tool item onto mask 2 with sub-mask 227, turning on CenterCut, NameGiving and
 * Cutter by default. GetData copies each dimension from a single property key. Fallbacks exist
 * only for the conflict diameter and for the DMMin and DMMax pair. The sub-mask and CenterCut stay
 * as GetDefaults set them.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt303_15 : MCMillingBaseExt
    {
        public float CFreeArc { get; set; }

        public float CRadius { get; set; }

        public float DMConflict { get; set; }

        public float CMainArc { get; set; }

        public float ZNose { get; set; }

        public float DMNose { get; set; }

        /// <summary>
        /// DMMax as TPX
        /// </summary>
        public float DMMax { get; set; }

        public Boolean CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_15";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 227;
            CenterCut = true;
            NameGiving = true;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            CLength = item.GetPropertyAsFloat("APMX");
            CMainArc = item.GetPropertyAsFloat("KAPR");
            CArc = item.GetPropertyAsFloat("PNA");
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            // A positive DF wins; otherwise the larger of DCON and DCONMS is used, e.g. 12 and 16
            // gives 16.
            DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            ZConflict = item.GetPropertyAsFloat("LBX");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            ZNose = item.GetPropertyAsFloat("LH");
            CFreeArc = item.GetPropertyAsFloat("PRFA");
            DMNose = item.GetPropertyAsFloat("DC2");
            // DMMin and DMMax each fall back to TP, so with only TP set both get the same value,
            // e.g. TP 1.5 gives 1.5 for each.
            DMMin = item.GetPropertyAsFloat("TPN") > 0 ? item.GetPropertyAsFloat("TPN") : item.GetPropertyAsFloat("TP");
            DMMax = item.GetPropertyAsFloat("TPX") > 0 ? item.GetPropertyAsFloat("TPX") : item.GetPropertyAsFloat("TP"); 
            Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
        }
    }
}
