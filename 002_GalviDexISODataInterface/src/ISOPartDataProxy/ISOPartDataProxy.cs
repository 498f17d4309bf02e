using System;
using System.IO;

namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// Gives the part data of a tool item from the provider classes of the part-data DLL beside
    /// the running program.
    /// </summary>
    public class ISOPartDataProxy
    {
        public string PartDataDllName => "ISOPartDataProvider.dll";

        public string PartDataDllPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PartDataDllName);
    }
}
