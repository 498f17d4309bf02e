/*
 * Loads an item whose MCType is ROTATING_BORING_ROUGH_HEAD into the drill part fields. GetDefaults
 * sets MaskNr 5, MasksSubNr 254 and the flags. GetData runs the base class first, then overwrites
 * diameters, lengths, conflict zones, tooth count and keyword from the item's properties. The mask
 * values stay as GetDefaults left them.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    internal class pt305_8_9 : ptGenericDrill
    {
        #region Properties
        public short Following { get; set; }

        public float DMMax { get; set; }

        public float DMMin { get; set; }

        public float CWidth { get; set; }

        public bool AdjDM { get; set; }

        public bool DMChange { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "ROTATING_BORING_ROUGH_HEAD";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5;
            MasksSubNr = 254;
            Cutter = false;
            NameGiving = true;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            // The base call comes first, so the assignments below win over anything it set for the
            // same fields.
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            CLength = item.GetPropertyAsFloat("LU");
            CArc = item.GetPropertyAsFloat("KAPR");
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LN");
            // BD is used when positive; otherwise MaxMulti of BDX, DCONMS and DF supplies the
            // conflict diameter.
            DMConflict = item.GetPropertyAsFloat("BD") > 0
                        ? item.GetPropertyAsFloat("BD")
                        : new[]{ item.GetPropertyAsFloat("BDX"),
                                 item.GetPropertyAsFloat("DCONMS"),
                                 item.GetPropertyAsFloat("DF")}.MaxMulti();
            ZConflict = item.GetPropertyAsFloat("LBX");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            CWidth = item.GetPropertyAsFloat("DMIN");
            DMMin = item.GetPropertyAsFloat("DCN");
            DMMax = item.GetPropertyAsFloat("DCX");
            // Adjustable diameter and diameter change are always on for this type, whatever the
            // item holds.
            AdjDM = true;
            DMChange = true;
            Teeth = item.GetPropertyAsShort("ZEFF");
            KeyWord = item.GetProperty("DC") + " / " + item.GetProperty("KAPR") + "°";
            Following = item.GetPropertyAsShort("ZEFF");
            // Center cutting is true only for the exact text "1"; any other text, such as "true",
            // gives false.
            CenterCut = (item.GetProperty("IsCenterCutting")== "1");
            Sort = "";
        }
        #endregion Methods / Functions
    }
}
