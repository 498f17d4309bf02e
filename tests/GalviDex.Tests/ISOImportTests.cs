/*
 * Runs ISO package imports through TestJob, an ISOJob subclass that returns fixed tool items and
 * records each import, using zips written by PackageFile. Other tests answer the overwrite form
 * and the missing-DLL message box through FormDriver, check UnZiper's path and size rules, and
 * call ProcessArgs through a subclass that can reach it. ProcessArgs keeps its results in static
 * fields, and one test moves a file that sits beside the test binaries. The assembly attribute
 * keeps tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalviDex.ISODataInterface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalviDex.Tests
{
    public class ISOImportTests
    {
        /// <summary>
        /// Only the report and per-item steps of ISOJob are replaced. The reader returns
        /// ReportItems unchanged, and each imported item's MID goes into Imported and is announced
        /// through ToolItemImported with Success set.
        /// </summary>
        private class TestJob : ISOJob
        {
            public readonly List<ISOToolItem> ReportItems;
            public readonly List<string> Imported = new List<string>();
            public string ReportText;

            /// <summary>
            /// Each MID becomes an item that carries only that MID. The reader hands these same
            /// instances to Import, so a test can put them into overwriteItems.
            /// </summary>
            public TestJob(string fileName, params string[] mids) : base(fileName)
            {
                ReportItems = mids.Select(mid => new ISOToolItem { MID = mid }).ToList();
            }

            /// <summary>
            /// The tests expect this pattern to find both a nested data/tool_report_1.csv and a
            /// top-level report.csv.
            /// </summary>
            protected override string ReportName => "*report*.csv";

            protected override IReportReader GetReportReader(string reportFilePath)
            {
                // Reading the file here shows that the report was extracted before the reader was
                // requested; the first test checks this text.
                ReportText = File.ReadAllText(reportFilePath);
                return new TestReader { Items = ReportItems };
            }

            protected override void ImportToolItem(ISOToolItem item)
            {
                Imported.Add(item.MID);
                OnToolItemImported(new ToolImportedEventArgs { Success = true, ToolId = item.MID, InToolItem = item });
            }
        }

        private class TestReader : IReportReader
        {
            public List<ISOToolItem> Items;

            public IEnumerable<ISOToolItem> GetToolItems() => Items;
        }

        private class TestApp : ISODataInterface.ISODataInterface
        {
            public static void Run(params string[] args)
            {
                // ProcessArgs leaves its results in static fields, so InFile and setConfig are
                // cleared first; otherwise values from an earlier Run would carry over.
                InFile = null;
                setConfig = false;
                ProcessArgs(args);
            }
        }

        private static string PackageFile(params (string Name, string Text)[] entries)
        {
            // A fresh folder and a GUID name for each package keep job.FileName, and the
            // extraction folder named after it, distinct between tests.
            string zip = Path.Combine(TestFiles.NewFolder(), "pkg-" + Guid.NewGuid().ToString("N") + ".zip");
            File.WriteAllBytes(zip, TestFiles.Zip(entries));
            return zip;
        }

        [Fact]
        public void ImportExtractsReportImportsEveryItemAndRemovesExtraction()
        {
            var job = new TestJob(PackageFile(("data/tool_report_1.csv", "MID;ISO")), "A", "B", "C");
            var events = new List<string>();
            job.ToolItemImported += (_, e) => events.Add(e.ToolId);

            job.Import();

            Assert.Equal("MID;ISO", job.ReportText);
            Assert.Equal(new[] { "A", "B", "C" }, events);
            // The extraction folder is Base.WTDataPaths.Temp joined with the package name without
            // ".zip", and Import is expected to have removed it.
            Assert.False(Directory.Exists(Path.Combine(Base.WTDataPaths.Temp, Path.GetFileNameWithoutExtension(job.FileName))));
        }

        [Theory]
        [InlineData(new[] { "overwrite", "skip all" }, new[] { "A", "B", "C" })]
        [InlineData(new[] { "overwrite all" }, new[] { "A", "B", "C", "D" })]
        public void ListedItemsAskOverwriteForm(string[] answers, string[] imported)
        {
            var job = new TestJob(PackageFile(("report.csv", "")), "A", "B", "C", "D");
            // B and D need an answer. In case one, "overwrite" at B keeps B and "skip all" at D
            // drops D, giving A, B, C. In case two, "overwrite all" at B checks checkBoxAll, so no
            // form appears for D and all four items are imported.
            job.overwriteItems.AddRange(job.ReportItems.Where(i => i.MID == "B" || i.MID == "D"));
            var questions = new Queue<string>(answers);

            Assert.True(FormDriver.Run(job.Import, form =>
            {
                // Only direct children of the form are found here, and ToDictionary throws if two
                // controls share a name.
                var controls = form.Controls.Cast<Control>().ToDictionary(c => c.Name);
                string answer = questions.Dequeue();
                ((CheckBox)controls["checkBoxAll"]).Checked = answer.EndsWith("all");
                ((Button)controls[answer.StartsWith("overwrite") ? "buttonOverwrite" : "buttonSkip"]).PerformClick();
            }));

            // An empty queue shows that every answer was used; an extra form would have failed at
            // Dequeue.
            Assert.Empty(questions);
            Assert.Equal(imported, job.Imported);
        }

        [Fact]
        public void UnZiperRefusesEntriesOutsideItsFolderAndExtractsTheBiggest()
        {
            // big.dwg holds 4 characters, big.dxf 2 and small.dwg 1. The biggest match across both
            // patterns wins, even though "*.dxf" is listed first.
            string zip = PackageFile(("../evil.txt", "x"), ("pics/small.dwg", "1"), ("pics/big.dwg", "1234"), ("big.dxf", "12"));
            string extractTo = TestFiles.NewFolder();
            using (var unZiper = new UnZiper(zip, extractTo))
            {
                Assert.Throws<IOException>(() => unZiper.ExtractFile("../evil.txt"));
                Assert.Equal(Path.Combine(unZiper.ExtractDir, "pics", "big.dwg"), unZiper.ExtractBiggest(new[] { "*.dxf", "pics/*" }));
            }

            Assert.False(File.Exists(Path.Combine(extractTo, "evil.txt")));
        }

        [Fact]
        public void ProcessArgsChoosesCommandLineConfigOrDialogMode()
        {
            string file = PackageFile(("report.csv", ""));
            TestApp.Run(file);
            Assert.Equal(file, ISODataInterface.ISODataInterface.InFile);
            Assert.False(ISODataInterface.ISODataInterface.IsDialogMode);

            TestApp.Run("/config");
            Assert.True(ISODataInterface.ISODataInterface.setConfig);
            Assert.True(ISODataInterface.ISODataInterface.IsDialogMode);

            TestApp.Run(file, "/config");
            Assert.False(ISODataInterface.ISODataInterface.setConfig);
            Assert.True(ISODataInterface.ISODataInterface.IsDialogMode);
        }

        [Fact]
        public void ImportFormClosesWhenPartDataDllIsMissing()
        {
            var boxes = new List<string>();
            // The form, and the proxy from its property initializer, are created before the DLL is
            // moved away.
            var form = new ImportBaseFormWithProxy();
            string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ISOPartDataProvider.dll");
            // The finally block puts the DLL back so that later tests, including the part-data
            // ones, can still load it.
            File.Move(dll, dll + ".away");
            try
            {
                Assert.True(FormDriver.Run(() => form.ShowDialog(), box =>
                {
                    boxes.Add(box.GetType().Name);
                    box.Close();
                }));
            }
            finally
            {
                File.Move(dll + ".away", dll);
            }

            Assert.Equal(new[] { "MessageBoxForm" }, boxes);
        }

        private class ImportBaseFormWithProxy : ImportBaseForm
        {
            protected override ISOPartDataProxy.ISOPartDataProxy partDataProxy { get; } = new ISOPartDataProxy.ISOPartDataProxy();
        }
    }
}
