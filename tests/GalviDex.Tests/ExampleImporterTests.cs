/*
 * Builds a zip holding report.csv and runs ExampleJob.Import through a real ISOPartDataProxy. The
 * test then checks each row's ToolItemImported event and the Successful and Failed counts.
 */
using System.Collections.Generic;
using System.IO;
using ISOImportExample;
using Xunit;

namespace GalviDex.Tests
{
    public class ExampleImporterTests
    {
        [Fact]
        public void ExampleJobImportsReportRowsThroughPartDataProxy()
        {
            string zip = Path.Combine(TestFiles.NewFolder(), "sample.zip");
            // Row EM-10 has ISO type 303_10 and values for DC, DN and LU. Row XX-1 has ISO type
            // 999_9 and only DC.
            File.WriteAllBytes(zip, TestFiles.Zip(("report.csv",
                "MID;ISO;MC;DC;DN;LU\nEM-10;303_10;;10;8;30\nXX-1;999_9;;5;;\n")));
            var job = new ExampleJob(zip, new ISOPartDataProxy.ISOPartDataProxy());
            var tools = new List<string>();
            job.ToolItemImported += (_, e) => tools.Add(e.ToolId + (e.Success ? " imported" : " not imported"));

            job.Import();

            // "(mask 2/17)" is the MaskNr/MasksSubNr that ExampleJob appends for the provider that
            // accepted the item. XX-1 gets no suffix because no provider accepted it.
            Assert.Equal(new[] { "EM-10 (mask 2/17) imported", "XX-1 not imported" }, tools);
            Assert.Equal(1, job.Successful);
            Assert.Equal(1, job.Failed);
        }
    }
}
