/*
 * Loads a nine-column mapping table into a list of ISOClassMapItem rows. It reads the first
 * worksheet of an Excel workbook through COM interop when the file exists, and otherwise falls
 * back to the embedded ISOMappingData.ValueArray. Either way the first row is taken as the header:
 * it is moved into Headers and removed from Items. A shared, lazily created instance uses the
 * default file name and loads on first access. Each row can be written out tab-separated, or as a
 * C# string-array initializer line in the shape LoadFromValueArray takes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace GalviDex.ISODataInterface
{
    public class ISOClassMapper
    {
        /// <summary>
        /// Nothing is built or loaded until Instance is first read, and the default Lazy mode is
        /// thread-safe, so only one shared instance is ever created.
        /// </summary>
        private static readonly Lazy<ISOClassMapper> instance = new Lazy<ISOClassMapper>(() => new ISOClassMapper());

        public ISOClassMapItem Headers;
        public List<ISOClassMapItem> Items = new List<ISOClassMapItem>();

        private string FileName;

        /// <summary>
        /// With loadImmediately false, Items stays empty and Headers null until Load or
        /// LoadFromFile is called.
        /// </summary>
        public ISOClassMapper(string fileName = "2.5 - MCType ISO GTC.xlsx", bool loadImmediately = true)
        {
            FileName = fileName;

            if (loadImmediately)
            {
                Load();
            }
        }

        /// <summary>
        /// Items is not cleared first, so each call appends to what is already there.
        /// </summary>
        public void Load()
        {
            if (File.Exists(FileName))
            {
                LoadFromFile();
            }
            else
            {
                LoadFromValueArray(ISOMappingData.ValueArray);
            }
        }

        public void LoadFromFile(string fName = null)
        {
            var excelApp = new Microsoft.Office.Interop.Excel.Application();
            excelApp.Visible = true;

            try
            {
                // A non-null fName overrides FileName for this call only.
                var workbook = excelApp.Workbooks.Open(fName ?? FileName);
                try
                {
                    var sht = ((Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1]);
                    var xlRange = sht.UsedRange;

                    // UsedRange rows are 1-based. Empty cells give null through the
                    // null-conditional chain, and numeric cells become text, so a cell holding 42
                    // arrives as "42".
                    for (int i = 1; i <= xlRange.Rows.Count; i++)
                    {
                        Items.Add(new ISOClassMapItem(
                            xlRange.Cells[i, 1]?.Value2?.ToString(),
                            xlRange.Cells[i, 2]?.Value2?.ToString(),
                            xlRange.Cells[i, 3]?.Value2?.ToString(),
                            xlRange.Cells[i, 4]?.Value2?.ToString(),
                            xlRange.Cells[i, 5]?.Value2?.ToString(),
                            xlRange.Cells[i, 6]?.Value2?.ToString(),
                            xlRange.Cells[i, 7]?.Value2?.ToString(),
                            xlRange.Cells[i, 8]?.Value2?.ToString(),
                            xlRange.Cells[i, 9]?.Value2?.ToString()
                        ));
                    }
                }
                finally
                {
                    // The workbook is closed without saving and released before Excel itself is
                    // quit. The _Workbook cast selects the Close method rather than the Close
                    // event.
                    if (workbook != null)
                    {
                        ((Microsoft.Office.Interop.Excel._Workbook)workbook).Close(false);
                        Marshal.ReleaseComObject(workbook);
                    }
                }
            }
            finally
            {
                if (excelApp != null)
                {
                    excelApp.Quit();
                    // Dropping every runtime reference lets the Excel process exit.
                    Marshal.FinalReleaseComObject(excelApp);
                }
            }

            // If the sheet yielded no rows, Items[0] throws ArgumentOutOfRangeException.
            Headers = this.Items[0];
            this.Items.RemoveAt(0);
        }

        public static ISOClassMapper Instance
        {
            get
            {
                return instance.Value;
            }
        }

        private void LoadFromValueArray(string[][] valueArray)
        {
            // Every inner array needs at least nine entries, or the constructor throws
            // IndexOutOfRangeException.
            this.Items.AddRange(valueArray.Select(a => new ISOClassMapItem(a)));
            Headers = this.Items[0];
            this.Items.RemoveAt(0);
        }

        /// <summary>
        /// Indexes data rows only, so this[0] is the first row after the header.
        /// </summary>
        public ISOClassMapItem this[int i]
        {
            get
            {
                return Items[i];
            }
        }
    }

    public class ISOClassMapItem
    {
        private string MC_TYPE_ID;
        private string DIN4000;
        private string ISO13399;
        private string ISO_13399_Class_Name;
        private string GTC_Group;
        private string GTC_Generic_Version;
        private string GTC_Class_Name;
        private string ISO_Hierachy;
        private string ISO_Class;

        /// <summary>
        /// Elements past the ninth are ignored. Null entries stay null, and others are trimmed, so
        /// " A1 " is stored as "A1".
        /// </summary>
        public ISOClassMapItem(params string[] sRange)
        {
            this.MC_TYPE_ID = sRange[0]?.Trim();
            this.DIN4000 = sRange[1]?.Trim();
            this.ISO13399 = sRange[2]?.Trim();
            this.ISO_13399_Class_Name = sRange[3]?.Trim();
            this.GTC_Group = sRange[4]?.Trim();
            this.GTC_Generic_Version = sRange[5]?.Trim();
            this.GTC_Class_Name = sRange[6]?.Trim();
            this.ISO_Hierachy = sRange[7]?.Trim();
            this.ISO_Class = sRange[8]?.Trim();
        }

        /// <summary>
        /// Backslashes are doubled and double quotes escaped, so each value stays one C# string.
        /// </summary>
        private string Escape(string stringToEscape)
        {
            return stringToEscape?.Replace(@"\", @"\\").Replace("\"", "\\\"");
        }

        public override string ToString()
        {
            // Null fields appear as nothing between their tabs.
            return $"{MC_TYPE_ID}\t{DIN4000}\t{ISO13399}\t{ISO_13399_Class_Name}\t{GTC_Group}\t{GTC_Generic_Version}\t{GTC_Class_Name}\t{ISO_Hierachy}\t{ISO_Class}";
        }

        public string ToArrayString()
        {
            // A value a"b is written as "a\"b". A null field becomes "", because Escape returns
            // null and concatenation treats it as empty. The trailing comma lets lines be stacked
            // inside an outer array.
            return "new[] { \"" + Escape(MC_TYPE_ID) + "\", \"" + Escape(DIN4000) + "\", \"" + Escape(ISO13399) + "\", \"" + Escape(ISO_13399_Class_Name) + "\", \"" + Escape(GTC_Group) + "\", \"" + Escape(GTC_Generic_Version) + "\", \"" + Escape(GTC_Class_Name) + "\", \"" + Escape(ISO_Hierachy) + "\", \"" + Escape(ISO_Class) + "\" },";
        }
    }
}
