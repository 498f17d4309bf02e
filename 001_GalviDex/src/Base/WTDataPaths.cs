using System.IO;

namespace GalviDex.Base
{
    public static class WTDataPaths
    {
        /// <summary>
        /// The program's temp folder under the user's temp path; created when missing.
        /// </summary>
        public static string Temp
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "GalviDex");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
