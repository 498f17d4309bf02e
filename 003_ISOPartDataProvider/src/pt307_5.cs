/*
 * Builds on the generic indexable mill mapping for a 307_5 item by setting sub-mask 3 and reading
 * the KAPR angle. It sets the width and the neck diameter to 0.9 times DC, e.g. DC 40 gives 36.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	class pt307_5 : ptGenericIndexMill
	{
		public float CMainArc { get; set; }
	    public float CWidth { get; set; }

		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "307_5";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MasksSubNr = 3;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);
			CMainArc = item.GetPropertyAsFloat("KAPR");
		    CWidth = NeckDia = Convert.ToSingle(0.9*item.GetPropertyAsFloat("DC"));
		}
	}
}
