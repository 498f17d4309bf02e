namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// The classification of a tool item; a missing type is an empty string.
    /// </summary>
    public class ToolClassInfo
    {
        private string isoType = "";
        private string mcType = "";

        public string ISOType
        {
            get => isoType;
            set => isoType = value ?? "";
        }

        public string MCType
        {
            get => mcType;
            set => mcType = value ?? "";
        }
    }

    /// <summary>
    /// One tool item as the part-data providers read it: its class and its ISO 13399 properties
    /// and attributes by name.
    /// </summary>
    public interface IToolItem
    {
        ToolClassInfo ClassInfo { get; }

        /// <summary>The property's text, null when missing.</summary>
        string GetProperty(string name);

        /// <summary>
        /// The property converted to T; default(T) when missing or empty, and when it does not
        /// convert unless throwIfFails.
        /// </summary>
        T GetProperty<T>(string name, bool throwIfFails);

        /// <summary>0 when missing or empty.</summary>
        float GetPropertyAsFloat(string name);

        /// <summary>0 when missing or empty.</summary>
        short GetPropertyAsShort(string name);

        /// <summary>The attribute's text, null when missing.</summary>
        string GetAttributeValue(string name);
    }
}
