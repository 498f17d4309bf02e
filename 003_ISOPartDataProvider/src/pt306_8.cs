/*
 * Builds on the generic indexable mill mapping for a 306_8 item by setting sub-mask 3. After the
 * base reading, it replaces the neck diameter with DC and adds the use length, width and conflict
 * Z.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
	class pt306_8 : ptGenericIndexMill
	{
	    public float CWidth { get; set; }

	    public float ZConflict { get; set; }

		public override bool IsMatchingType(IToolItem item)
		{
			return item.ClassInfo.ISOType == "306_8";
		}

		public override void GetDefaults()
		{
			base.GetDefaults();
			MasksSubNr = 3;
		}

		public override void GetData(IToolItem item)
		{
			base.GetData(item);

            NeckDia = item.GetPropertyAsFloat("DC");
            UseLength = item.GetPropertyAsFloat("LU");
            CWidth = item.GetPropertyAsFloat("PHD");
            ZConflict = item.GetPropertyAsFloat("LCF");
		}
	}
}
