/*
 * Declares four extra properties on top of ptGenericDrill and overrides nothing, so matching and
 * data loading are inherited unchanged.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptDrill_Solid_Step : ptGenericDrill
    {
        #region Properties
        public float CFreeArc { get; set; }

        public float DMNose { get; set; }

        public float ZNose { get; set; }

        public bool Standard { get; set; }
        #endregion Properties

    }
}
