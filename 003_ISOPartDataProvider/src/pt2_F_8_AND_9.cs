namespace ISOPartDataProvider
{
    using System;
    using GalviDex.ISOPartDataProxy;

    /// <summary>
    /// class to determine specific parameters for ISDP 2.F.8 and 2.F.9 tools
    /// </summary>
    class pt2_F_8_AND_9 : ptGenericThreadInsert
    {
        #region Properties

        /// <summary>
        /// prop to house cutting length
        /// </summary>
        public float CLength { get; set; }

        /// <summary>
        /// prop to house overall length
        /// </summary>
        public float Length { get; set; }

        /// <summary>
        /// prop to house cutting width
        /// </summary>
        public float CWidth { get; set; }

        /// <summary>
        /// prop to house free arc angle
        /// </summary>
        public float CFreeArc { get; set; }

        /// <summary>
        /// prop to house cutting radius
        /// </summary>
        public float CRadius { get; set; }

        /// <summary>
        /// prop to house cutting arc angle
        /// </summary>
        public float CArc { get; set; }

        #endregion

        /// <summary>
        /// Method to determine whether the tool is of type ISDP 2.F.8 oder ISDP 2.F.9
        /// </summary>
        /// <param name="item">tool item being evaluated</param>
        /// <returns>true if tool is of ISDP 2.F.8 oder ISDP 2.F.9; false if tool is not</returns>
        override public bool IsMatchingType(IToolItem item)
        {
            // Matches on either the ISO type or one of the four full-round MC types, so a tool
            // carrying only one of the two classifications is still recognised.
            return item.ClassInfo.ISOType == "2.F.8" || item.ClassInfo.ISOType == "2.F.9"
                                                     || item.ClassInfo.MCType == "INSERT_IRREGULAR_PARTIAL_THREAD_TRAPEZOID_FULL_ROUND"
                                                     || item.ClassInfo.MCType == "INSERT_IRREGULAR_TRAPEZOID_GROOVE_FULL_ROUND"
                                                     || item.ClassInfo.MCType == "INSERT_IRREGULAR_FULL_THREAD_TRAPEZOID_FULL_ROUND"
                                                     || item.ClassInfo.MCType == "INSERT_IRREGULAR_FULL_THREAD_TRIANGULAR_FULL_ROUND";
        }

        /// <summary>
        /// Method to get defaults of ISDP 2.F.8 and ISDP 2.F.9 tool
        /// </summary>
        override public void GetDefaults()
        {
            base.GetDefaults();
            // Assigned after base.GetDefaults so this mask number replaces the one the base class
            // sets.
            MasksSubNr = 192;   //MasksSubNr = Thread-Insert  
        }

        /// <summary>
        /// Method to fill all values which differ to the ones at ptGeneric
        /// </summary>
        /// <param name="item">tool item being evaluated</param>
        override public void GetData(IToolItem item)
        {
            //Get the data of ptGeneric
            base.GetData(item);

            //CLength
            if (!string.IsNullOrEmpty(item.GetProperty<string>("CDX", throwIfGetDataFails)))
            {
                // CDX takes precedence over the PNA-based calculation. If CDX and PNA are both
                // empty, CLength keeps whatever value it had before this call.
                CLength = item.GetPropertyAsFloat("CDX");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("PNA", throwIfGetDataFails)))
            {
                // Without CDX the cutting length comes from width and included angle: CW /
                // (2·tan(PNA/2)), where PNA·π/360 is half the angle in radians. For example, CW =
                // 2 and PNA = 90 give tan 45° = 1, so CLength = 1.
                CLength = Convert.ToSingle(item.GetPropertyAsFloat("CW") / (2 * Math.Tan(item.GetPropertyAsFloat("PNA") * Math.PI / 360)));
            }

            //Length
            if (string.IsNullOrEmpty(item.GetProperty<string>("INSL", throwIfGetDataFails)))
            {
                // INSL is preferred for the length. OAL is only used when INSL is empty.
                Length = item.GetPropertyAsFloat("OAL");
            }
            else
            {
                Length = item.GetPropertyAsFloat("INSL");
            }

            CWidth = item.GetPropertyAsFloat("CW");
            CFreeArc = item.GetPropertyAsFloat("AN");
            CRadius = item.GetPropertyAsFloat("RE");
            // CArc is read even when CDX was present, so it always holds the raw PNA value
            // regardless of which branch set CLength.
            CArc = item.GetPropertyAsFloat("PNA");
        }
    }
}
