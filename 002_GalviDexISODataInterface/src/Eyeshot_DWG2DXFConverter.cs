/*
 * Converts a DWG drawing to DXF in-process: the drawing is read into an Eyeshot viewport and the
 * viewport's contents are written back out as an R2000 DXF in the same folder. Installed and
 * Locate always report true, so callers never get a locate prompt from this converter. If anything
 * throws, the error is printed and an empty string is returned instead of a path.
 */
using System;
using System.IO;
using System.Reflection;
using devDept.Eyeshot;
using devDept.Eyeshot.Translators;
using GalviDex.Base;

namespace GalviDex.ISODataInterface
{
    public class Eyeshot_DWG2DXFConverter : IDWG2DXFConverter
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool Installed => true;

        public bool Locate()
        {
            return true;
        }

        public string Convert(string dwgFilePath)
        {
            log.Info("Converting {0} to DXF...", dwgFilePath);

            try
            {
                var dxfFilePath = Path.ChangeExtension(dwgFilePath, "dxf");

                // Reading only starts at DoWork below, after the viewport has been unlocked and
                // its graphics created.
                var dwgReader = new ReadAutodesk(dwgFilePath, null, false, ReadAutodesk.hatchImportType.Native);
                using (var viewport = new ViewportLayout())
                {
                    viewport.Unlock("EYESHOT-LICENSE-KEY");
                    viewport.CreateGraphics();

                    dwgReader.DoWork();
                    dwgReader.AddToScene(viewport);

                    var dxfWriter = new WriteAutodesk(new WriteParamsWithTextStyles(viewport, false), dxfFilePath,
                        WriteAutodesk.versionType.R2000, 0.01);

                    dxfWriter.DoWork();
                }

                log.Info("    ...OK: " + dxfFilePath);

                // The DXF path is returned only after the writer has finished.
                return dxfFilePath;
            }
            catch (Exception ex)
            {
                ex.Exception2Console();
                // An empty string tells the caller that conversion failed.
                return string.Empty;
            }
        }
    }
}
