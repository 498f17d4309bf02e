/*
 * Builds on the generic indexable mill mapping for a 307_9 item by setting sub-mask 4. It takes
 * DMC and the keyword from DCX, and the width from DC.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	class pt307_9 : ptGenericIndexMill
	{
	    public float CWidth { get; set; }

	    public float CRadius { get; set; }

		public float ZNose { get; set; }

	    public float ZConflict { get; set; }

		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "307_9";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MasksSubNr = 4;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			DMC = item.GetPropertyAsFloat("DCX");
		    CRadius = item.GetPropertyAsFloat("PRFRAD");
            UseLength = item.GetPropertyAsFloat("LU");
            // DMConflict keeps whatever value it already holds unless DF is positive.
            if (item.GetPropertyAsFloat("DF") > 0) DMConflict = item.GetPropertyAsFloat("DF");
		    ZConflict = item.GetPropertyAsFloat("LH");
            ZInfluence =item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
            // Without a positive AZ, ZNose is the tangent of RMPX in degrees times half the
            // difference of DCX and DC. For example, RMPX 45, DCX 50 and DC 40 give 1 × 10 / 2 =
            // 5.
            ZNose = item.GetPropertyAsFloat("AZ") > 0 ? item.GetPropertyAsFloat("AZ") : (float) Math.Tan(item.GetPropertyAsFloat("RMPX")*Math.PI/180)*(item.GetPropertyAsFloat("DCX")-item.GetPropertyAsFloat("DC"))/2;
			CWidth = item.GetPropertyAsFloat("DC");
            // Teeth prefers ZEFP and Following prefers CICT, with both falling back to NOF.
            Teeth = item.GetPropertyAsShort("ZEFP") > 0 ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("NOF");
            KeyWord = item.GetProperty("DCX");
		}
	}
}
