/*
 * Converts tool items of ISO type 303_6 or 303_5 that carry a CHW value into generic mill fields.
 * IsMatchingType picks the item and GetDefaults sets sub-mask 256 after the base defaults. GetData
 * lets the base class read its fields first, then fills the diameters and lengths below.
 */
using System;
using System.Linq;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// DIN 1835-1, -2, -4; ISO 6462-1, -2, -4
    /// gleichlaufend, konisch, Fräser mit Zylinderschaft
    /// </summary>
    class ChamferArcTool : ptGenericMill
    {
        public float DMNose { get; set; }
        public float? NeckDia { get; set; }
        public float? UseLength { get; set; }
        public float DMConflict { get; set; }
        public float ZConflict { get; set; }
        public float CFreeArc { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "303_6" || item.ClassInfo.ISOType == "303_5") && !string.IsNullOrEmpty(item.GetProperty <string>("CHW",throwIfGetDataFails)); // kegelig und kegelig-zylindrisch
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 256;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // The tip diameter is DC minus twice CHW divided by the tangent of KCH in degrees. For
            // example, DC 10, CHW 1 and KCH 45 give 10 - 2*1/1 = 8.
            this.DMC = Convert.ToSingle( item.GetPropertyAsFloat("DC")  - 2 * item.GetPropertyAsFloat("CHW") / Math.Tan(item.GetPropertyAsFloat("KCH")*Math.PI/180));
            this.DMNose = item.GetPropertyAsFloat("DC");
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.UseLength = item.GetPropertyAsFloat("LH");
            this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            this.ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            // The free arc is the complement of KCH, so KCH 30 gives 60.
            this.CFreeArc = 90 - item.GetPropertyAsFloat("KCH");
        }
    }
}
