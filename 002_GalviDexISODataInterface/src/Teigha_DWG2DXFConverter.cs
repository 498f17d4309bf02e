/*
 * Converts DWG to DXF by running an external converter executable whose path is stored in the
 * shared IsoDataSettings. The converter counts as installed only when that path is set and the
 * file exists. Locate asks the user to confirm, lets them browse to the executable and saves the
 * choice. Convert runs the tool hidden, waits for it to exit and returns the expected DXF path, or
 * an empty string if an exception is thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using GalviDex.Base;

namespace GalviDex.ISODataInterface
{
    public class Teigha_DWG2DXFConverter : IDWG2DXFConverter
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IsoDataSettings isoDataSettings = IsoDataSettings.GetInstance();

        private string TeighaExe => isoDataSettings.DWGConverter;

        /// <summary>
        /// {0} is filled with the source folder twice and {1} with the file name. For C:\a\b.dwg
        /// this yields "C:\a" "C:\a" ACAD14 DXF 0 0 "b.dwg".
        /// </summary>
        private string DWG2DXFcmdLine = "\"{0}\" \"{0}\" ACAD14 DXF 0 0 \"{1}\"";

        public bool Installed => !string.IsNullOrEmpty(TeighaExe) && File.Exists(TeighaExe);

        public bool Locate()
        {
            if (WTForms.ShowInfoOKCancelMessageBox(
                    "DWG Converter wasn't found.\nIf you already installed it from\n" +
                    "http://www.opendesign.com/guestfiles/teighafileconverter\npress OK to define the path.") !=
                System.Windows.Forms.DialogResult.OK)
            {
                // Declining the prompt returns false and leaves the stored path unchanged.
                return false;
            }

            var ofd = new System.Windows.Forms.OpenFileDialog
            {
                Filter = "Executables (*.exe) | *.exe",
                InitialDirectory = @"C:\Program Files (x86)\ODA"
            };

            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return false;

            // Stored in the shared settings, so Installed turns true as long as the chosen file
            // exists.
            isoDataSettings.DWGConverter = ofd.FileName;
            return true;
        }

        public string Convert(string dwgFilePath)
        {
            try
            {
                log.Info("Converting {0} to DXF...", dwgFilePath);

                string workingDir = Path.GetDirectoryName(dwgFilePath);

                var info = new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = TeighaExe,
                    Arguments = string.Format(DWG2DXFcmdLine, workingDir, Path.GetFileName(dwgFilePath))
                };

                using (var p = Process.Start(info))
                {
                    // Process.Start may return null, hence the null check. Otherwise Convert waits
                    // for the converter to exit before building the path.
                    p?.WaitForExit();
                }

                // The path comes from the input name with its extension swapped to dxf, in the
                // same folder the converter was given as its output folder.
                var dxfFilePath = Path.ChangeExtension(dwgFilePath, "dxf");

                log.Info("    ...OK: " + dxfFilePath);

                return dxfFilePath;
            }
            catch (Exception ex)
            {
                ex.Exception2Console();
                return string.Empty;
            }
        }
    }
}
