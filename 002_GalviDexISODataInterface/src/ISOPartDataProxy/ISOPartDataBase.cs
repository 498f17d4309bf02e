namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// Part data of one tool item. A provider class says in IsMatchingType which items it takes;
    /// GetDefaults sets its defaults and GetData maps the item's properties.
    /// </summary>
    public class ISOPartDataBase
    {
        public short MaskNr { get; set; }

        public short MasksSubNr { get; set; }

        public string Sort { get; set; }

        protected bool throwIfGetDataFails;

        public virtual bool IsMatchingType(IToolItem item)
        {
            return false;
        }

        public virtual void GetDefaults()
        {
        }

        public virtual void GetData(IToolItem item)
        {
        }
    }
}
