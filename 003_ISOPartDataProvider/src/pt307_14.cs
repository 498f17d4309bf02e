/*
 * Builds on the generic indexable mill mapping for a 307_14 item by setting sub-mask 1. After the
 * base reading, it sets both the width and the neck diameter from DC.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt307_14 : ptGenericIndexMill
    {
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_14";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Both values get 0.9 times DC, e.g. DC 50 gives 45.
            CWidth = NeckDia=Convert.ToSingle(0.9*item.GetPropertyAsFloat("DC"));
        }
    }
}
