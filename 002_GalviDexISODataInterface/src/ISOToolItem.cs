/*
 * Holds one tool item as a report reader fills it. Properties and Attributes are plain
 * name-to-text maps. The IToolItem getters turn that text into typed values, giving null or
 * default(T) for missing names instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalviDex.ISOPartDataProxy;

namespace GalviDex.ISODataInterface
{
    /// <summary>
    /// The drawing files a report names for a tool item.
    /// </summary>
    public interface IISOToolItem
    {
        string GetDXFFromReport();

        string GetDWGFromReport();
    }

    /// <summary>
    /// One tool item as a report reader fills it. Numbers are read with the invariant culture.
    /// </summary>
    public class ISOToolItem : IToolItem, IISOToolItem
    {
        public string MID;

        public string DXFFile;

        public string DWGFile;

        public readonly Dictionary<string, string> Properties = new Dictionary<string, string>();

        public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public ToolClassInfo ClassInfo { get; } = new ToolClassInfo();

        public string GetProperty(string name)
        {
            return Properties.TryGetValue(name, out string value) ? value : null;
        }

        public T GetProperty<T>(string name, bool throwIfFails)
        {
            string value = GetProperty(name);
            // Strings come back as stored, before the empty check, so a missing property gives
            // null and an empty one gives "".
            if (typeof(T) == typeof(string))
            {
                return (T)(object)value;
            }

            // A missing or empty property gives default(T), for example 0 for float and null for
            // float?.
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }

            try
            {
                // For a nullable T the text converts to the underlying type, so float? reads "2.5"
                // as 2.5.
                return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (!throwIfFails && (e is FormatException || e is InvalidCastException || e is OverflowException))
            {
                return default(T);
            }
        }

        public float GetPropertyAsFloat(string name)
        {
            return GetProperty<float>(name, false);
        }

        public short GetPropertyAsShort(string name)
        {
            // A value out of range, such as "40000" for a short, gives 0 here instead of throwing.
            return GetProperty<short>(name, false);
        }

        public string GetAttributeValue(string name)
        {
            return Attributes.TryGetValue(name, out string value) ? value : null;
        }

        public string GetDXFFromReport()
        {
            return DXFFile;
        }

        public string GetDWGFromReport()
        {
            return DWGFile;
        }
    }
}
