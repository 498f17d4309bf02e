namespace ISOPartDataProvider
{
    using GalviDex.ISOPartDataProxy;

    class ptAdapter_Reducer_Primary_401_8 : ptGenericAdapter
    {
        /// <summary>
        /// Method to determine whether the class is a match to the tool item or not.
        /// </summary>
        /// <param name="item">specifies the tool item to check whether the adapter matches it's data or not</param>
        override public bool IsMatchingType(IToolItem item)
        {
            // Both 401_8 and 401_9 are handled as the same reducer, using identical defaults and
            // the same property mapping.
            return item.ClassInfo.ISOType == "401_8" || item.ClassInfo.ISOType == "401_9";
        }

        /// <summary>
        /// Method to only set defaults
        /// </summary>
        override public void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 71;
            // Must follow base.GetDefaults, otherwise the base defaults would overwrite this flag
            // and the mask number.
            Adapter = false;
        }

        /// <summary>
        /// Method to fill the data from a tool item into the adapter instance
        /// </summary>
        /// <param name="item"></param>
        override public void GetData(IToolItem item)
        {
            //Get data from ptGeneric
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("BD_1");
            NeckDia = item.GetPropertyAsFloat("BD_2");
            // DMConflict deliberately reuses BD_2, so it always equals NeckDia rather than coming
            // from a separate property.
            DMConflict = item.GetPropertyAsFloat("BD_2");
            // ZConflict comes from LB_1, the suffixed counterpart of the LB property the extender
            // reads.
            ZConflict = item.GetPropertyAsFloat("LB_1");
        }
    }
}
