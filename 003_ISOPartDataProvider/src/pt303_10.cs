/*
 * Maps a tool item whose ISO type is 303_10 onto the milling mask 2 fields by reading its
 * properties by key. GetDefaults sets sub-mask 13 and turns on CenterCut, NameGiving and Cutter.
 * GetData can move the sub-mask to 17 or 263, and later steps in GetData test that sub-mask to
 * choose the use length and the conflict diameter.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	class pt303_10 : MCMillingBaseExt
	{
		public float CFreeArc { get; set; }

		public float CRadius { get; set; }

		public float DMConflict { get; set; }

	    public Boolean CenterCut { get; set; }

		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "303_10";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MaskNr = 2;
			MasksSubNr = 13;
		    CenterCut = true;
		    NameGiving = true;
		    Cutter = true;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);

            // A ratio below 0.85 selects sub-mask 17, e.g. DN 8 over DC 10 gives 0.8. The empty-DN
            // check runs after this one, so 263 overrides 17.
            if (item.GetPropertyAsFloat("DN") / item.GetPropertyAsFloat("DC") < 0.85)
                MasksSubNr = 17;
            if (String.IsNullOrEmpty(item.GetProperty("DN")))
                MasksSubNr = 263;

		    DMC = item.GetPropertyAsFloat("DC");
		    NeckDia = item.GetPropertyAsFloat("DN");

		    CLength = item.GetPropertyAsFloat("APMX");
		    Length = item.GetPropertyAsFloat("OAL");
		    UseLength = item.GetPropertyAsFloat("LU");
            if (MasksSubNr == 17)
                UseLength = item.GetPropertyAsFloat("DC");
		    // Without a positive PRFRAD, the radius is half of DC, e.g. DC 10 gives 5.
		    CRadius = item.GetPropertyAsFloat("PRFRAD") > 0 ? item.GetPropertyAsFloat("PRFRAD") : item.GetPropertyAsFloat("DC") / 2;
			DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            // Sub-mask 263 clears any conflict diameter read above.
            if (MasksSubNr == 263)
                DMConflict = 0;
		    ZConflict = item.GetPropertyAsFloat("LBX");

		    KeyWord = item.GetProperty("DC");

            Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            ZInfluence = item.GetPropertyAsFloat("LPR");
		}
	}
}
