/*
 * Reads typed properties from an IToolItem. GetFirstNonEmptyPropertyWithIndex probes a base
 * property name and then its numbered variants until one of them holds a usable value.
 */
using System;
using System.Collections.Generic;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider.Extensions
{
    public static class IToolItemExtensions
    {
        /// <summary>
        /// Begins to check for the given property and if not found or empty continues traversing indexes adhoc
        /// </summary>
        public static T GetFirstNonEmptyPropertyWithIndex<T>(this IToolItem item, string propertyNameBase, uint indexNumbers = 1)
        {

            // The index runs from 0 up to and including indexNumbers, so the default of 1 tries
            // two names. For example, "DC" with 2 tries "DC", "DC_1" and "DC_2", and default(T) is
            // returned if none of them qualifies.
            for (int index = 0; index <= indexNumbers; index++)
            {
                string actualPropertyName = index == 0 ? propertyNameBase : $"{propertyNameBase}_{index}";
                T value = item.GetProperty<T>(actualPropertyName);
                // A string counts as empty when it is null or "". Any other type counts as empty
                // when it equals default(T), so a genuine zero value is skipped as well.
                if (typeof(T) == typeof(string) ? !string.IsNullOrEmpty(value as string) : !value.IsDefaultForType())
                {
                    return value;
                }
            }

            return default(T);
        }

        private static bool IsDefaultForType<T>(this T variable)
        {
            return EqualityComparer<T>.Default.Equals(variable, default(T));
        }

        public static T GetProperty<T>(this IToolItem item, string propertyName)
        {
            return item.GetProperty<T>(propertyName, false);
        }
    }
}
