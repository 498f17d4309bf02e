namespace GalviDex.ISODataInterface
{
    public interface IDWG2DXFConverter
    {
        bool Installed { get; }

        /// <summary>Asks where the converter is; true when it is found.</summary>
        bool Locate();

        /// <summary>The DXF file's path, or an empty string when the conversion fails.</summary>
        string Convert(string dwgFilePath);
    }
}
