/*
 * Maps a 307_10 item on top of the generic indexable mill mapping, choosing sub-mask 199, 239, 200
 * or 213 from IC, PDX and DHUB. The chosen sub-mask then drives a final block of overrides for Z
 * influence, width, conflict diameter, ZNose and the Teeth and Following counts. For this reason,
 * the sub-mask checks must stay before that block.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	class pt307_10 : ptGenericIndexMill
	{
		public float CWidth { get; set; }
        public float ZConflict { get; set; }
	    public float ZNose { get; set; }
	    public Boolean CenterCut { get; set; }
	
		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "307_10";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MasksSubNr = 199;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);

		    // With IC positive, a PDX-to-IC ratio above 0.5 gives 239 and a ratio at or below 0.5
		    // gives 200, e.g. 6/10 = 0.6 gives 239. With IC zero, any positive PDX gives 239;
		    // otherwise 199 stays.
		    if (item.GetPropertyAsFloat("IC") > 0 && item.GetPropertyAsFloat("PDX")/item.GetPropertyAsFloat("IC") > 0.5)
		        MasksSubNr = 239;
		    if (item.GetPropertyAsFloat("IC") > 0 && item.GetPropertyAsFloat("PDX")/item.GetPropertyAsFloat("IC") <= 0.5)
		        MasksSubNr = 200;
		    if (item.GetPropertyAsFloat("PDX") > 0 && item.GetPropertyAsFloat("IC") == 0)
		        MasksSubNr = 239;

            // A positive DHUB overrides any earlier sub-mask choice with 213.
            if (item.GetPropertyAsFloat("DHUB") > 0)
		        MasksSubNr = 213;

            // The neck diameter falls back from DN to BD, and then to 0.9 times DC, e.g. DC 20
            // gives 18.
            if (item.GetPropertyAsFloat("DN") > 0)
                NeckDia = item.GetPropertyAsFloat("DN");
            else NeckDia = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : Convert.ToSingle(0.9*item.GetPropertyAsFloat("DC"));

            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");

            // The chain is DF, then the larger of DCON and DCONMS, then DMM, each taken only if
            // the previous result is zero.
            DMConflict = item.GetPropertyAsFloat("DF");
            if (DMConflict == 0) DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if (DMConflict == 0) DMConflict = item.GetPropertyAsFloat("DMM");

		    ZConflict = item.GetPropertyAsFloat("LBX");
			CWidth = item.GetPropertyAsFloat("DCN");
            if (CWidth == 0) CWidth = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));

            // Following and Teeth get the same count here; sub-mask 213 replaces both further
            // down.
            Following = Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            CenterCut = item.GetProperty("IsCenterCutting") == "1";

            // Sub-masks 239 and 200 both clear the width set above and take Z influence from LPR,
            // or from OHX when LPR is not positive.
            if (MasksSubNr == 239)
            {
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OHX");
                CWidth = 0;
            }
            if (MasksSubNr == 200)
            {
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OHX");
                CWidth = 0;
            }
            // Sub-mask 213 replaces the conflict diameter with DHUB. Teeth prefers ZEFP and
            // Following prefers CICT, each falling back to the other.
            if (MasksSubNr == 213)
            {
                DMConflict = item.GetPropertyAsFloat("DHUB");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
                ZNose = item.GetPropertyAsFloat("AZ");
                Teeth = item.GetPropertyAsShort("ZEFP") > 0 ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("CICT");
                Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("ZEFP");
            }
		}
	}
}
