using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalviDex.ISODataInterface;
using GalviDex.ISOPartDataProxy;

namespace ISOImportExample
{
    /// <summary>
    /// The vendor importer's part: the application, its import window and its job. Started with a
    /// package file it imports it and closes; without one it asks for a package.
    /// </summary>
    public class ExampleImporter : ISODataInterface
    {
        [STAThread]
        public static void Main(string[] args)
        {
            ProcessArgs(args);
            Application.Run(new ExampleImportForm());
        }
    }

    public class ExampleImportForm : ImportBaseForm
    {
        private readonly ISOPartDataProxy proxy = new ISOPartDataProxy();

        protected override ISOPartDataProxy partDataProxy => proxy;

        protected override ISOJob GetISOJob(string isoFileName) => new ExampleJob(isoFileName, proxy);
    }

    /// <summary>
    /// Imports the tools of report.csv: each gets its part data through the proxy.
    /// </summary>
    public class ExampleJob : ISOJob
    {
        private readonly ISOPartDataProxy proxy;

        public ExampleJob(string fileName, ISOPartDataProxy proxy) : base(fileName)
        {
            this.proxy = proxy;
        }

        protected override string ReportName => "report.csv";

        protected override IReportReader GetReportReader(string reportFilePath) => new ExampleReportReader(reportFilePath);

        protected override void ImportToolItem(ISOToolItem item)
        {
            ISOPartDataBase partData = proxy.GetPartData(item);
            if (partData != null)
            {
                Successful++;
            }
            else
            {
                Failed++;
            }

            OnToolItemImported(new ToolImportedEventArgs
            {
                Success = partData != null,
                ToolId = item.MID + (partData != null ? " (mask " + partData.MaskNr + "/" + partData.MasksSubNr + ")" : ""),
                InToolItem = item
            });
        }
    }

    /// <summary>
    /// A ';'-separated table: MID, ISO type, MC type, then one column per ISO symbol named in the
    /// header line; empty cells are left out.
    /// </summary>
    public class ExampleReportReader : IReportReader
    {
        private readonly string reportFilePath;

        public ExampleReportReader(string reportFilePath)
        {
            this.reportFilePath = reportFilePath;
        }

        public IEnumerable<ISOToolItem> GetToolItems()
        {
            string[][] rows = File.ReadAllLines(reportFilePath)
                .Where(line => line.Trim().Length > 0)
                .Select(line => line.Split(';').Select(cell => cell.Trim()).ToArray())
                .ToArray();
            string[] symbols = rows[0];

            foreach (string[] row in rows.Skip(1))
            {
                var item = new ISOToolItem { MID = row[0] };
                item.ClassInfo.ISOType = row.ElementAtOrDefault(1);
                item.ClassInfo.MCType = row.ElementAtOrDefault(2);
                for (int i = 3; i < row.Length && i < symbols.Length; i++)
                {
                    if (row[i].Length > 0)
                    {
                        item.Properties[symbols[i]] = row[i];
                    }
                }

                yield return item;
            }
        }
    }
}
