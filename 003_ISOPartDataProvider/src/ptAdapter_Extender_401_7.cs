namespace ISOPartDataProvider
{
    using GalviDex.ISOPartDataProxy;

    class ptAdapter_Extender_401_7 : ptGenericAdapter
    {
        /// <summary>
        /// Method to determine whether the class is a match to the tool item or not.
        /// </summary>
        /// <param name="item">specifies the tool item to check whether the adapter matches it's data or not</param>
        override public bool IsMatchingType(IToolItem item)
        {
            // Only 401_7 matches here. The 401_8 and 401_9 types are handled by the reducer class.
            return item.ClassInfo.ISOType == "401_7";
        }

        /// <summary>
        /// Method to only set defaults
        /// </summary>
        override public void GetDefaults()
        {
            base.GetDefaults();
            // Set after base.GetDefaults so this value wins. Unlike the reducer, the Adapter flag
            // keeps its base default.
            MasksSubNr = 70;
        }

        /// <summary>
        /// Method to fill the data from a tool item into the adapter instance
        /// </summary>
        /// <param name="item"></param>
        override public void GetData(IToolItem item)
        {
            //Get data from ptGeneric
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("BD");
            // DMConflict is read from DCON, while DMC comes from BD, so the two diameters can
            // differ.
            DMConflict = item.GetPropertyAsFloat("DCON");
            ZConflict = item.GetPropertyAsFloat("LB");
        }
    }
}
