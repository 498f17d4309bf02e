/*
 * Builds on the generic indexable mill mapping for a 307_8 item by setting sub-mask 3, then reads
 * each size itself with fallback keys. Any of these fields that the base GetData set are replaced.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	class pt307_8 : ptGenericIndexMill
	{
	    public float CWidth { get; set; }

	    public float ZConflict { get; set; }

		public float ZNose { get; set; }

		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "307_8";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MasksSubNr = 3;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);

			DMC = item.GetPropertyAsFloat("DC");
            // The neck diameter is DN, then BD, then 0.9 times DC, e.g. DC 25 gives 22.5.
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD");
		    if (NeckDia == 0)
		        NeckDia = Convert.ToSingle(0.9*item.GetPropertyAsFloat("DC"));
            // LH is preferred over LU here.
            UseLength = item.GetPropertyAsFloat("LH") > 0 ? item.GetPropertyAsFloat("LH") : item.GetPropertyAsFloat("LU");
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            DMConflict = item.GetPropertyAsFloat("DF");
            if (DMConflict == 0) DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if (DMConflict == 0) DMConflict = item.GetPropertyAsFloat("DMM");

            if (!String.IsNullOrEmpty(item.GetProperty("LS")))
		        ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            else ZConflict = item.GetPropertyAsFloat("LBX");

			KeyWord = item.GetProperty("DC");

		    Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
			// Following prefers a positive CICT; otherwise it repeats the Teeth rule, using NOF
			// unless its text is empty and ZEFP in that case.
			if (item.GetPropertyAsShort("CICT") > 0)
				Following = item.GetPropertyAsShort("CICT");
			else Following = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

			// The width falls back to 0.9 times DC when DCN is not positive.
			CWidth = item.GetPropertyAsFloat("DCN")>0 ? item.GetPropertyAsFloat("DCN"):Convert.ToSingle(0.9*item.GetPropertyAsFloat("DC"));
			ZNose = item.GetPropertyAsFloat("AZ");
		}
	}
}
