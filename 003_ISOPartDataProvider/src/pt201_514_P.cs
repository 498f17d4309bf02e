/*
 * Handles items of ISO type 201_5.1.4_P as regular polygons, taking the base defaults and then
 * replacing MasksSubNr with 216.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    internal class pt201_514_P : ptRegularPolygon
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.1.4_P";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 216;
        }
    }
}
