using System;
using System.Globalization;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Base for rhombic and irregular inserts: drawing mask 1, cutting length L and corner angle
    /// EPSR.
    /// </summary>
    public class ptGenericRhombInsert : ISOPartDataBase
    {
        public float CArc { get; set; }
        public float CLength { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            CLength = item.GetPropertyAsFloat("L");
            CArc = item.GetPropertyAsFloat("EPSR");
        }
    }

    /// <summary>
    /// Base for the rhombic inserts of type codes A and B, told apart by their corner angle.
    /// </summary>
    public class pt201_52_A_AND_B : ptGenericRhombInsert
    {
        /// <summary>
        /// The corner angle rounded to whole degrees, as text: 81.6 gives "82".
        /// </summary>
        protected string Rhomboid_AssignAngle(float angle)
        {
            return Math.Round(angle, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Base for regular polygon inserts: drawing mask 1.
    /// </summary>
    public class ptRegularPolygon : ISOPartDataBase
    {
        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 1;
        }
    }

    /// <summary>
    /// Base for thread inserts: drawing mask 1.
    /// </summary>
    public class ptGenericThreadInsert : ISOPartDataBase
    {
        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 1;
        }
    }
}
