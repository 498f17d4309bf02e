/*
 * Runs one import of a zipped tool package. The archive is opened against a temp folder, the
 * report file is extracted and read into tool items, and each item goes to ImportToolItem. When an
 * item's MID is listed in overwriteItems, a dialog is shown first. Subclasses supply the report
 * name, the reader, the mapping from report paths to archive paths and the per-item work, and
 * report each result through OnToolItemImported. GetDXFFile and GetDWGFileAsDXF read from the open
 * archive, so they belong inside ImportToolItem while Import holds zipFile open. The extraction
 * folder is deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.ISOPartDataProxy;

namespace GalviDex.ISODataInterface
{
    /// <summary>
    /// Carries one item through the ToolItemImported event: InToolItem goes in, Success and ToolId
    /// come back.
    /// </summary>
    public class ToolImportedEventArgs : EventArgs
    {
        public bool Success;

        public string ToolId;

        /// <summary>
        /// in argument
        /// </summary>
        public IToolItem InToolItem;
    }

    public class ISOJob
    {
        public delegate void ToolItemImportedEventHandler(object sender, ToolImportedEventArgs e);

        public event ToolItemImportedEventHandler ToolItemImported;

        public int Successful;

        public int Failed;

        /// <summary>
        /// One converter instance is shared by every job.
        /// </summary>
        public static readonly IDWG2DXFConverter Dwg2DxfConverter = new Eyeshot_DWG2DXFConverter();

        public readonly string FileName;

        protected UnZiper zipFile;
        private IReportReader reader;

        public IEnumerable<ISOToolItem> Items;

        /// <summary>
        /// Tool items whose import needs confirmation, matched by MID. The caller fills this list
        /// before Import, and the loop removes entries or clears the list as answers come in.
        /// </summary>
        public List<ISOToolItem> overwriteItems = new List<ISOToolItem>();

        public ISOJob(string fileName)
        {
            FileName = fileName;
        }

        protected virtual string ReportName => "";

        protected virtual IReportReader GetReportReader(string reportFilePath) => null;

        protected virtual string GetZippedPath(string pathFromReport) => pathFromReport;

        public void Import()
        {
            // Extract zip file
            System.IO.DirectoryInfo extractDir;

            // zipFile is disposed at the end of this block, so every item import, including
            // drawing extraction, has to finish inside it.
            using (zipFile = new UnZiper(FileName, WTDataPaths.Temp))
            {
                extractDir = new System.IO.DirectoryInfo(zipFile.ExtractDir);
                // ReportName may contain '*' wildcards. The first matching archive entry is
                // extracted.
                var reportFile = zipFile.ExtractFile(ReportName);

                reader = GetReportReader(reportFile);

                Items = reader.GetToolItems();
                // parse reportfile for tools
                ImportComponentWithOverwriteForm(overwriteItems);
            }
            // If the temp folder cannot be deleted, the error is only written to the console and
            // does not reach the caller.
            try
            {
                extractDir.Delete(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void ImportComponentWithOverwriteForm(List<ISOToolItem> overwriteItems)
        {
            foreach (var item in Items)
            {
                // Yes imports this item only; Retry imports this item and drops all further prompts,
                // so the remaining listed items are imported when the loop reaches them;
                // None drops all further prompts, and so skips those items; Cancel stops the whole
                // loop, leaving later items unimported.
                if (overwriteItems.Count != 0 && overwriteItems.Exists(x => x.MID == item.MID))
                {
                    // The dialog shows how many confirmations are still pending and the MID of
                    // this item.
                    var result = new CaltaVo.OverwriteForm(overwriteItems.Count, item.MID).ShowDialog();
                    switch (result)
                    {
                        case DialogResult.Yes:
                            ImportToolItem(item);
                            overwriteItems.Remove(item);
                            break;
                        case DialogResult.Retry:
                            ImportToolItem(item);

                            overwriteItems.Clear();
                            break;
                        case DialogResult.None:
                            overwriteItems.Clear();
                            break;
                        case DialogResult.Cancel:
                            return;
                        // Any other answer, such as No, skips this item and keeps prompting for
                        // later listed items.
                        default:
                            break;
                    }
                }
                else
                {
                    ImportToolItem(item);
                }
            }
        }

        /// <summary>
        /// Returns the extracted DXF path, or the report's empty value when the item names no DXF.
        /// A name that matches no archive entry throws from the archive lookup.
        /// </summary>
        protected string GetDXFFile(IISOToolItem item)
        {
            var ret = item.GetDXFFromReport();
            if (!string.IsNullOrEmpty(ret))
            {
                ret = zipFile.ExtractFile(GetZippedPath(ret));
            }

            return ret;
        }

        /// <summary>
        /// Returns the converter's DXF path. It returns an empty string when the report names no
        /// DWG or when extraction produced no file.
        /// </summary>
        protected string GetDWGFileAsDXF(IISOToolItem item)
        {
            var ret = item.GetDWGFromReport();
            if (!string.IsNullOrEmpty(ret))
            {
                var dwg = zipFile.ExtractFile(GetZippedPath(ret));
                if (!System.IO.File.Exists(dwg))
                {
                    return string.Empty;
                }

                return Dwg2DxfConverter.Convert(dwg);
            }

            return string.Empty;
        }

        protected virtual void ImportToolItem(ISOToolItem item)
        {
        }

        /// <summary>
        /// Subclasses call this once per item after filling Success and ToolId. When there are no
        /// subscribers, nothing happens.
        /// </summary>
        protected void OnToolItemImported(ToolImportedEventArgs e)
        {
            ToolItemImported?.Invoke(this, e);
        }
    }
}
