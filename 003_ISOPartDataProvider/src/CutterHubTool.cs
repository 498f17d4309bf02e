/*
 * Converts items of ISO type 308_10 into milling fields with mask 3 and sub-mask 32. GetData runs
 * the base first, then sets its own fields. DHUB feeds neck diameter, width and conflict diameter.
 * CWN feeds use length, cutting length and Z conflict. NOF feeds both Following and Teeth.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// DIN 1835-1, -2, -4; ISO 6462-1, -2, -4 Fräser mit Gewindeschaft
    /// </summary>
    class CutterHubTool : MCMillingBaseExt
    {
        /// <summary>
        /// Always holds the same NOF value as Teeth.
        /// </summary>
        public short Following { get; set; } // also: Teeth
        public float CWidth { get; set; }
        public float DMConflict { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "308_10";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MaskNr = 3;
            this.MasksSubNr = 32;
        }

        public override void GetData(IToolItem item)
        {
            // Runs before the assignments below, so these overwrite any of the same fields the
            // base sets.
            base.GetData(item);
            this.DMC = item.GetPropertyAsFloat("DC");
            this.NeckDia = item.GetPropertyAsFloat("DHUB");
            this.UseLength = item.GetPropertyAsFloat("CWN");
            this.CLength = item.GetPropertyAsFloat("CWN");
            this.Length = item.GetPropertyAsFloat("OAL");
            this.CWidth = item.GetPropertyAsFloat("DHUB");
            this.DMConflict = item.GetPropertyAsFloat("DHUB");
            this.ZConflict = item.GetPropertyAsFloat("CWN");
            this.Following = item.GetPropertyAsShort("NOF");
            this.Teeth = item.GetPropertyAsShort("NOF");

        }
    }
}
