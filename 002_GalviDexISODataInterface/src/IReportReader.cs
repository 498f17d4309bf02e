using System.Collections.Generic;

namespace GalviDex.ISODataInterface
{
    /// <summary>
    /// Reads the tool items of one extracted report.
    /// </summary>
    public interface IReportReader
    {
        IEnumerable<ISOToolItem> GetToolItems();
    }
}
