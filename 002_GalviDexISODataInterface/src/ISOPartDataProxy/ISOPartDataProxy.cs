using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// Gives the part data of a tool item from the provider classes of the part-data DLL beside
    /// the running program.
    /// </summary>
    public class ISOPartDataProxy
    {
        private List<Type> partDataTypes;

        public string PartDataDllName => "ISOPartDataProvider.dll";

        public string PartDataDllPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PartDataDllName);

        /// <summary>
        /// The first provider class that accepts the item, with its defaults and the item's data;
        /// null when none does.
        /// </summary>
        public ISOPartDataBase GetPartData(IToolItem item)
        {
            if (partDataTypes == null)
            {
                partDataTypes = Assembly
                    .LoadFrom(PartDataDllPath)
                    .GetTypes()
                    .Where(type => typeof(ISOPartDataBase).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
                    .ToList();
            }

            ISOPartDataBase partData = partDataTypes
                .Select(t => (ISOPartDataBase)Activator.CreateInstance(t))
                .FirstOrDefault(instance => instance.IsMatchingType(item));
            if (partData != null)
            {
                partData.GetDefaults();
                partData.GetData(item);
            }

            return partData;
        }
    }
}
