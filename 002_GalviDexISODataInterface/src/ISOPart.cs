/*
 * Builds a part record from imported tool data and saves it, with its picture record, in the main
 * database. The constructor sets owner, group, date, user and the next unit number. DuckCopyFrom
 * then copies same-named public properties from any source object, converting millimetre values to
 * inches when the application runs metric. ImportDrawing fills the picture from a DXF file.
 * DBInsertAllData places the part under an import class chain, makes the picture's name pair
 * unique, then writes picture and part. ExistsByMID lets callers load an existing part with the
 * same MID, so that the write becomes an update.
 */
using System;
using System.Data;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace GalviDex.ISODataInterface
{
    public class ISOPart : Part_allData
    {
        private static Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so the group lookup runs once per process and every later part reuses its
        /// result.
        /// </summary>
        private static int? UserGroupId = null;
        /// <summary>
        /// Per-instance cache of the class number found or created by GetOrCreateUClass.
        /// </summary>
        private int? ISO_UClass = null;
        private PartPic pp = null;
        private WTComp wtc = null;
        static string WTCompXML { get; } = Path.Combine(WTIO.GlobalConfigDirectory, "WTComp.xml");

        private string dataOrigin = "";  // filled in constructor
        private const string DEFAULT_CLASS_NAME = "Import";
        private const string IMPORTED_DATA_ID = "Import";
        protected virtual string ClassGroupName => "";

        public ISOPart(WTDataProvider wtdp, string origin) : base(wtdp)
        {
            OwnerNr = 0; //Must be stored in the main Database

            if (!UserGroupId.HasValue)
            {
                // Takes the lowest ID among groups with owner 0 and upper group 0. Rows[0] throws
                // when no such group exists.
                UserGroupId = ((int)WTDP.OpenDataTable("SELECT ID FROM Groups WHERE OwnerNr = 0 AND UpperGroup = 0 ORDER BY ID").Rows[0]["ID"]);
            }
            GroupID = UserGroupId.Value; //Must be stored in the UserGroup
            MDate = DateTime.Now;
            MUser = TempSettings.GetInstance().UserName;
            // Continues from the highest existing UNr, so a maximum of 41 gives 42. If UNr is
            // still null here, the sum is null and 999 is used.
            if ((int)WTDP.ExecuteScalar("SELECT COUNT(*) FROM Parts WHERE UNr IS NOT null",null,null) > 0)
            {
                UNr = (int)WTDP.ExecuteScalar("SELECT Max(Unr) FROM Parts");
            }
            UNr = UNr + 1 ?? 999;
            UActiv = true;
   
            pp = new PartPic();
            NonMetric = AppSettings.GetInstance().UnitSystem == UnitSystems.Metric;
            dataOrigin = origin;
        }

        public ISOPart DuckCopyFrom(object duckPart)
        {
            string member = null;
            foreach (var p in duckPart.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy))
            {
                try
                {
                    member = p.Name;
                    object o = p.GetValue(duckPart, null);

                    if (p.PropertyType == typeof(float) || p.PropertyType == typeof(float?))
                    {
                        // NaN becomes 0. Otherwise, in metric mode, listed unit-dependent values
                        // are divided by 25.4, so 50.8 becomes 2.
                        if (float.IsNaN((float)o)) o = 0f;
                        else if (AppSettings.GetInstance().UnitSystem == UnitSystems.Metric && UnitSystemDependentProperties.Contains(member)) o = (float)o / 25.4f;
                    }

                    // KeyWord holds text. In metric mode, text that parses as an invariant decimal
                    // number is converted the same way and rounded to three places, so "12.7"
                    // becomes "0.5". Any other text is copied unchanged.
                    if (member == "KeyWord")
                        o = (Double.TryParse((string)o, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double dVal) && AppSettings.GetInstance().UnitSystem == UnitSystems.Metric) ? (Math.Round(dVal / 25.4f, 3)).ToString() : (string)o;

                    Reflection.SetFieldOrPropertyValueByName(this, p.Name, o);
                }
                catch (Exception e)
                {
                    // A property that fails is logged and skipped, and the loop goes on with the
                    // remaining properties.
                    log.Error("Error when processing {0} property of {1}: {2}", member, duckPart, e.Message);
                }
            }
            return this;
        }

        /// <summary>
        /// Looks up a row of the given class-group type by name, limited to ParentId when the type
        /// has a foreign-key column. It inserts the row when none is found and returns its Nr in
        /// both cases.
        /// </summary>
        protected int GetOrCreateCGEntry<CGType>(string CGName, int ParentId = 0)
               where CGType : ClassBase, new()
        {
            var cg = new CGType() { WTDP = WTDP, ParentId = ParentId, Name = CGName };

            //Check if cg is already there
            var parentID = !string.IsNullOrEmpty(cg.FKColumnName) ? $"AND {cg.FKColumnName} = {ParentId}" : "";
            // The name is passed as a parameter, while the parent filter is written into the query
            // text from the integer ParentId.
            using (var dt = WTDP.OpenDataTable($"SELECT Nr FROM {cg.TableName} WHERE [Name] = @CName {parentID}", new string[] { "@CName" }, new object[] { CGName }))
                if (dt.Rows.Count > 0)
                    cg.Nr = (int)dt.Rows[0]["Nr"];
                else
                    cg.DBInsert();

            return (int)cg.Nr;
        }

        private string MaskName
        {
            get
            {
                // Falls back to mask 0 when MaskNr has no record, so a code is still returned.
                Mask mask = new Mask(null, MaskNr);
                try
                {
                    mask.FillData();
                }
                catch (WTRecordNotFoundException)
                {
                    mask.Nr = 0;
                    mask.FillData();  //To get correct code and reference documents for boring bits
                }
                return mask.Code;
            }
        }

        private int GetOrCreateUClass()
        {
            // Classes are grouped under the data origin given to the constructor, or under
            // ClassGroupName when that origin is empty.
            var className = dataOrigin == "" ? ClassGroupName : dataOrigin;

            if (!ISO_UClass.HasValue)
            {
                // Builds the chain in three steps: a ClassGroup1 named "Import", then a
                // ClassGroup2 named after the origin under it, then a Class named "Import" under
                // that. The resulting number is cached for this instance.
                var classGroup1Id = GetOrCreateCGEntry<ClassGroup1>(IMPORTED_DATA_ID);
                var classGroup2Id = GetOrCreateCGEntry<ClassGroup2>(className, classGroup1Id);                     
                ISO_UClass = GetOrCreateCGEntry<Class>(IMPORTED_DATA_ID, classGroup2Id);
            }

            return ISO_UClass.Value;
        }

        public void DBInsertAllData()
        {
            UClass = GetOrCreateUClass();

            // Name1 defaults to the unit number. While another picture of the same owner already
            // has this Name1 and Name2, Name2 is replaced with "(1)", "(2)" and so on until the
            // pair is unique.
            if (pp != null)
            {
                if (string.IsNullOrWhiteSpace(pp.Name1))
                {
                    pp.Name1 = UNr.ToString();
                }
                int i = 0;

                while (PPhasUCViolation(pp))
                {
                    pp.Name2 = $"({++i})";
                }

                // The picture is written first, and its ID is then copied into PartPicID. A
                // nonzero picture ID means an existing row, which is updated.
                if (pp.ID != 0)
                {
                    pp.DBUpdate();
                }
                else
                {
                    pp.DBInsert();
                }
            }
            PartPicID = pp?.ID;
            // A nonzero ID, for example one loaded by ExistsByMID, updates the existing part.
            // Otherwise a new row is inserted.
            if (ID != 0)
            {
                this.DBUpdate();
            }
            else
            {
                this.DBInsert();
            }
        }

        private bool PPhasUCViolation(PartPic pp)
        {
            // Leaves out the picture's own row, so saving an existing picture again does not count
            // as a clash with itself.
            return (int)WTDP.ExecuteScalar($"SELECT COUNT(*) FROM PartPics WHERE (NOT ID={pp.ID}) AND Name1=@Name1 AND Name2=@Name2 AND OwnerNr = {pp.OwnerNr}", new string[] { "@Name1", "@Name2" }, new object[] { pp.Name1, pp.Name2 }, null, null) > 0;
        }

        public void ImportDrawing(string DXFFileName, string Name1, string Name2)
        {
            pp.OwnerNr = 0; //Must be stored in the main Database
            pp.MDate = DateTime.Now;
            pp.Name1 = Name1;
            pp.Name2 = Name2;

            // For mask numbers 13 and 14, the front view and shape pictures are left as they are,
            // and only the detail and side views are replaced.
            bool donotImportPicShape = MaskNr == 13 || MaskNr == 14;

            if (File.Exists(DXFFileName))
            {
                wtc = new WTComp();
                // The DXF is read once for each view setting of the enum, and each result goes
                // into its matching picture field. When the file does not exist, only the names
                // and date are set.
                foreach (DXFViewConfig vc in Enum.GetValues(typeof(DXFViewConfig)))
                {
                    wtc.read_dxf(DXFFileName, vc, WTCompXML);

                    switch (vc)
                    {
                        case DXFViewConfig.Details:
                            pp.PicDetail = (byte[])wtc.value;
                            break;
                        case DXFViewConfig.FrontView:
                            if (!donotImportPicShape) //External/Grooving
                                pp.PicDraft1 = (byte[])wtc.value;
                            break;
                        case DXFViewConfig.SideView:
                            pp.PicDraft2 = (byte[])wtc.value;
                            break;
                        case DXFViewConfig.IsoView:
                            if (!donotImportPicShape) //External/Grooving
                                pp.PartShape = (byte[])wtc.value;
                            break;
                    }
                }
            }
        }

        public void SetImageFile(string FileName)
        {
            InfoLink1 = FileName;
        }

        public void SetStep(string FileName)
        {
            InfoLink3 = FileName;
        }

        public int ExistsByMID(bool FillDataIfExists)
        {
            // Returns the first matching part ID, and 0 is treated as not found.
            var Id = Convert.ToInt32(WTDP.ExecuteScalar("SELECT TOP 1 Id FROM Parts WHERE MID=@MID", new string[] { "@MID" }, new object[] { MID }, null, null));
            // When requested, loads the existing part and its picture into this object, so a later
            // DBInsertAllData updates them rather than inserting new rows.
            if (Id != 0 && FillDataIfExists)
            {
                this.ID = Id;
                this.FillData();
                if (PartPicID.HasValue)
                {
                    pp.ID = PartPicID.Value;
                    pp.FillData();
                }
            }
            return Id;
        }

        public bool IsUsedInTool()
        {
            // True when any tool in ToolParts references this part's ID.
            return WTDP.OpenDataTable("SELECT TOP 1 ToolNr FROM ToolParts WHERE PartId = {0} GROUP BY ToolNr", ID).Rows.Count > 0;
        }

    }
}
