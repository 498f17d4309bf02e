/*
 * Holds the import settings and the startup logic that chooses between file mode and dialog mode.
 * ProcessArgs first sets the thread's decimal separator, then reads the command line. A single
 * argument that names an existing file becomes InFile. A single "/config" argument sets setConfig.
 * IsDialogMode stays true whenever InFile was never set.
 */
using System;
using System.IO;
using GalviDex.Base;
using GalviDex.Platform;
using System.Globalization;
using System.Threading;
using System.Linq;

namespace GalviDex.ISODataInterface
{
    public class IsoDataSettings : LocalSettings
    {
        /// <summary>
        /// Lazy creates one shared settings object on the first GetInstance call. Each property
        /// reads its value with an empty-string default when nothing is stored.
        /// </summary>
        private static readonly Lazy<IsoDataSettings> instance = new Lazy<IsoDataSettings>();

        public static IsoDataSettings GetInstance() => instance.Value;

        public string DWGConverter
        {
            get => GetSetting<string>(nameof(DWGConverter), string.Empty);
            set => SetSetting(nameof(DWGConverter), value);
        }

        public string ISOPath
        {
            get => GetSetting<string>(nameof(ISOPath), string.Empty);
            set => SetSetting(nameof(ISOPath), value);
        }

        public string SandvikPath
        {
            get => GetSetting<string>(nameof(SandvikPath), string.Empty);
            set => SetSetting(nameof(SandvikPath), value);
        }
    }

    public class ISODataInterface : WTTechApplication
    {
        private static Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static bool setConfig = false;

        public static string InFile;

        /// <summary>
        /// True until ProcessArgs stores an existing file path, so a null or empty InFile means
        /// dialog mode.
        /// </summary>
        public static bool IsDialogMode => String.IsNullOrEmpty(InFile);

        protected static void ProcessArgs(string[] args)
        {
            SetNumberDecimalSeperator();

            // Any other count, including no arguments or two or more, leaves both flags unchanged
            // and only logs the arguments.
            if (args.Length == 1)
            {
                string arg = args[0];
                if (File.Exists(arg))
                {
                    InFile = arg;
                }
                if (arg == "/config")
                {
                    setConfig = true;
                }

            }
            else
            {
                log.Info("No command line input provided or file not found, running in dialog mode, ran with args:'{0}'", String.Join(" ", args)
                );
            }
        }

        /// <summary>
        /// Force . as numberdecimalseperator. WT Date Format does not support custom numberdecimalseperator
        /// </summary>
        private static void SetNumberDecimalSeperator()
        {
            // Builds a new culture from the current one's identifier, so its other settings stay
            // as they were. Only the decimal separator becomes '.', so a culture that normally
            // writes "1,5" then formats that value as "1.5".
            CultureInfo c = new CultureInfo(Thread.CurrentThread.CurrentCulture.LCID);
            c.NumberFormat.NumberDecimalSeparator = ".";

            Thread.CurrentThread.CurrentCulture = c;
        }
    }
}
