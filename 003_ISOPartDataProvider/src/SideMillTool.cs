/*
 * Converts ISO type 303_7 items into milling fields, unless their dataSource is "Tooltracer".
 * Defaults set mask 2, sub-mask 15, the cutter flag and wear part 1. GetData adds only DMC from DC
 * after the base.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class SideMillTool : MCMillingBaseExt
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_7" && item.GetProperty("dataSource")!="Tooltracer"; // also Mit HSK schaft-scheibenfräser tooltracer,  nimmt noch Kegelsenkfräser
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MaskNr = 2;
            this.MasksSubNr = 15;
            this.Cutter = true;
            this.WearPart = 1;
            
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            this.DMC = item.GetPropertyAsFloat("DC");

        }
    }
}
