// Stand-in for the commercial CAD library devDept.Eyeshot, which is not to be had here: only the
// members that Eyeshot_DWG2DXFConverter calls. Unlock refuses every key, so the library's licence
// check stays in force and no drawing is ever read or written.
using System;

namespace devDept.Eyeshot
{
    public class ViewportLayout : IDisposable
    {
        public void Unlock(string licenseKey)
        {
            throw new UnauthorizedAccessException("Eyeshot licence key refused: '" + licenseKey + "'");
        }

        public void CreateGraphics()
        {
            throw new NotSupportedException("Eyeshot stand-in: no graphics");
        }

        public void Dispose()
        {
        }
    }
}

namespace devDept.Eyeshot.Translators
{
    public class ReadAutodesk
    {
        public enum hatchImportType
        {
            Native
        }

        public ReadAutodesk(string fileName, string password, bool fixErrors, hatchImportType hatchImport)
        {
        }

        public void DoWork()
        {
            throw new NotSupportedException("Eyeshot stand-in: DWG files are not read");
        }

        public void AddToScene(ViewportLayout viewport)
        {
            throw new NotSupportedException("Eyeshot stand-in: no scene");
        }
    }

    public class WriteParamsWithTextStyles
    {
        public WriteParamsWithTextStyles(ViewportLayout viewport, bool flag)
        {
        }
    }

    public class WriteAutodesk
    {
        public enum versionType
        {
            R2000
        }

        public WriteAutodesk(WriteParamsWithTextStyles parameters, string fileName, versionType version, double tolerance)
        {
        }

        public void DoWork()
        {
            throw new NotSupportedException("Eyeshot stand-in: DXF files are not written");
        }
    }
}
