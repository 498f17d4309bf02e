/*
 * Builds on the generic indexable mill mapping for a 307_6 item by setting sub-mask 6. After the
 * base mapping, it reads the angle, nose diameter, conflict values and tooth counts.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	class pt307_6 : ptGenericIndexMill
	{
		public float CMainArc { get; set; }

		public float DMNose { get; set; }

		public float ZConflict { get; set; }

		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "307_6";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MasksSubNr = 6;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			CMainArc = item.GetPropertyAsFloat("KAPR");
			DMNose = item.GetPropertyAsFloat("DCX");
		    DMConflict = item.GetPropertyAsFloat("DF");
            // The fallback chain is DF, then the larger of DCON and DCONMS, then DMM, each taken
            // only on an exact zero.
            if (DMConflict == 0) DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if (DMConflict == 0) DMConflict = item.GetPropertyAsFloat("DMM");
            // A non-empty LS gives OAL minus LS; otherwise LBX is used.
            if (!String.IsNullOrEmpty(item.GetProperty("LS")))
                ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            else ZConflict = item.GetPropertyAsFloat("LBX");
            // Teeth and Following get the same count, taken from NOF unless its text is empty, and
            // then from ZEFP.
            Following = Teeth = String.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
		}
	}
}
