namespace GalviDex.Platform
{
    /// <summary>
    /// Base class of the technology applications.
    /// </summary>
    public class WTTechApplication
    {
    }
}
