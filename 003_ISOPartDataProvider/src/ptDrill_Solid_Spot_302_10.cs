/*
 * Loads items with ISOType 302_10 only. GetDefaults sets MasksSubNr 24 and keeps the base MaskNr.
 * GetData fills diameter, point length and angle, with DN and LN falling back to DC and LCF.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptDrill_Solid_Spot_302_10 : ptGenericDrill
    {
        #region Properties
        public float ZNose { get; set; }
        #endregion Properties

        #region Methods / Functions
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "302_10";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 24;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DC");
            // Without a positive LU, the point length is the DC radius over tan(SIG/2), where
            // SIG/360·π is that half angle in radians. The result is rounded to three places, e.g.
            // DC 10 and SIG 90 give 5 / tan 45° = 5.000.
            CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : (float)System.Math.Round(item.GetPropertyAsFloat("DC") / 2 / (float)System.Math.Tan(((item.GetPropertyAsFloat("SIG") / 360) * System.Math.PI)), 3);
            CArc = item.GetPropertyAsFloat("SIG");
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DC");
            UseLength = item.GetPropertyAsFloat("LN") > 0 ? item.GetPropertyAsFloat("LN") : item.GetPropertyAsFloat("LCF");
            // DMConflict and ZConflict are written only when DF or LBX is positive; otherwise they
            // keep their earlier values.
            if (item.GetPropertyAsFloat("DF") > 0)
            {
                DMConflict = item.GetPropertyAsFloat("DF");
            }
            if (item.GetPropertyAsFloat("LBX") > 0)
            {
                ZConflict = item.GetPropertyAsFloat("LBX");
            }
            // ZNose mirrors CLength, whether measured or computed.
            ZNose = CLength;
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
            KeyWord = item.GetProperty("DC") + " / " + item.GetProperty("SIG") + "°";
        }
        #endregion Methods / Functions
    }
}
