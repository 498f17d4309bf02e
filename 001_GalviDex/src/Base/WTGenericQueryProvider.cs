using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace GalviDex.Base
{
	/// <summary>
	/// The GenericQueryProvider will supply 
	/// any DBMS and construction specific parts 
	/// of queries or the reasonable value.
	/// </summary>
	/// <remarks> The GenericQueryProvider is implemented as a 
	///	Singleton. You get the QueryProvider for the DBMS of a 
	///	data provider over GetInstance.
	///	When you need a query with more then a value (e.g parameterized) you need
	///	to know about the construction of needed query. Because you will get not
	///	a query the will return you the required data immediately. Instead you get 
	///	back the necessary parts of the query you can or need to construct.
	/// </remarks>
	/// <example>		
	///	Here you get a list of tools you provided every RCStatus of these tools
	///	and the informations about the duplos those used.
	///	<code lang="C#">
	/// 	dpc_getToolsByRCState.CommandText = string.Format(provider.S_ToolsByRCState(), whereSubQueryXPath);
	/// </code>
	/// </example>
	/// <seealso cref="WTMSSQLDialectQueryProvider"/>
	/// <seealso cref="WTDataProvider"/>
	public abstract class WTGenericQueryProvider : IQueryProvider
	{
		protected WTDataProvider wtdp;

		private static WTGenericQueryProvider instance;

		#region QueryProvider Query Definitions

		#region Query Snippets

		/// <summary>
		/// The LEFT JOIN with COUNT(ToolDuplos.Id) gives 0 for tools without duplos, so the INNER
		/// JOIN drops no tool. The text needs an outer query that has Tools in its FROM.
		/// </summary>
		public const string DuplosUsedSelect =
				" INNER JOIN " +
				"     (SELECT Tools.Nr AS Nr, COUNT(ToolDuplos.Id) AS DuplosUsed" +
				"       FROM Tools LEFT JOIN ToolDuplos ON Tools.Nr=ToolDuplos.ToolNr" +
				"       GROUP BY Tools.Nr) AS d " +
				" ON d.Nr=Tools.Nr";

		/// <summary>
		/// Subselect template to get blobsize for different dbms
		/// MS uses Datalength, access uses LEN
		/// </summary>
		protected abstract string S_BuildBLOBSizeSQLString_token_tpl { get; }


		/// <summary>
		/// Select the partlists of a tool
		/// </summary>
		/// <param name="toolNr">Tool idr (T-Idr)</param>
		/// <returns>The appropriate sql</returns>
		public abstract string S_PartListQuery(long toolNr);
		protected abstract string ValueIfNull(string field, object value);

		/// <summary>
		/// This function will return a string that contains
		/// the a number that represents the size of a tool.
		/// </summary>	
		/// <returns>Returns the part of a query to calculate the size of a tool.</returns>
		protected abstract string toolSizeQPart();

		#endregion

		#region Selects

		/// <summary>
		/// This function will return a SQL-String to get Values out of the database 
		/// that you need to see what multipleuse NC Objects you have in the database.
		/// </summary>
		/// <param name="fullFileName">the searchstring</param>
		/// <returns>Returns the appropriate sql.</returns>
		public abstract string S_NCOFMultiUse(string fullFileName);

		/// <summary>
		/// Get all the tables that you need to build a location tree
		/// </summary>
		/// <returns>Returns the appropriate sql.</returns>
		public abstract string S_LocationsTreeView();

		/// <summary>
		/// Get all the data from tables objects file (existing and to sent - with status) for an NC port
		/// </summary>
		/// <returns>Returns the appropriate sql.</returns>
		protected abstract string S_NCObjectsFilesList(int AppUserId, int NCFolderNr, string excludeRC, string includeExcludeNCOTs, int? IntServerType = null, int? NotNCOFNr = null);

		/// <summary>
		/// Get all the object types that a user is allowed to see at a machine 
		/// with a select verb, and the templates of these object types
		/// </summary>
		/// <returns>Returns the appropriate sql.</returns>
		public abstract string S_NCGetObjectType();

		/// <summary>
		/// Get query definition for "FindJob"-Query, use FindJob.Sql property instead
		/// </summary>
		/// <returns>Returns the appropriate sql.</returns>
		public abstract string S_FindJob();

		/// <summary>
		/// Get query definition for "FindJobMaster"-Query, use FindJobMaster.Sql property instead
		/// </summary>
		public abstract string S_FindJobMaster();

		/// <summary>
		/// Get query definition for "ToolDuplosUsage"-Query, use ToolDuplosUsage.Sql property instead
		/// </summary>
		public abstract string S_ToolDuplosUsage();

		/// <summary>
		/// Get query definition for "ToolDuplosUsageForNCFolder"-Query, use ToolDuplosUsageForNCFolder.Sql property instead
		/// </summary>
		public abstract string S_ToolDuplosUsageForNCFolder();

		#endregion

		#region Select specific Helper

		/// <summary>
		/// DMBS specific part for S_NCMachines
		/// </summary>
		protected abstract string S_NCMachines_DBMSpecific { get; }

		/// <summary>
		/// DMBS specific part for S_NCObjectTypes
		/// </summary>
		protected abstract string S_NCObjectTypes_DBMSpecific { get; }

		/// <summary>
		/// DMBS specific part for S_NetCalc_CheckStock
		/// </summary>
		protected abstract string S_NetCalc_CheckStock_DBMSpecific { get; }

		#endregion

		#region Inserts

		/// <summary>
		/// Get last index of Parts with the prefix <paramref name="NewGenericNamePrefix"/>
		/// </summary>
		/// <param name="NewGenericNamePrefix">NewGenericNamePrefix prefix of new generic parts</param>
		/// <returns>Returns the appropriate sql.</returns>
		public abstract string S_LastGenericWSIndex(string NewGenericNamePrefix);

		#endregion

		#region Inserts, Selects specific Helper

		/// <summary>
		/// DBMS specific Random sorting statement.
		/// </summary>
		/// <param name="keyName">name of the key to sort</param>
		/// <returns>Returns the appropriate sql.</returns>
		protected abstract string S_Random_DBMSpecific(string keyName);

		#endregion

		#region LogMe Statements

		/// <summary>
		/// Get LogMe "Job_Duplos" Statement for wearing
		/// </summary>
		public abstract string S_Job_Duplos { get; }

		/// <summary>
		/// Get Update statement to update ToolDuplo Measured time in database
		/// </summary>
		/// <returns>Returns the appropriate sql.</returns>
		public abstract string U_ToolDuplosMeasured();

		/// <summary>
		/// Get Update statement to update ToolDuplo LastUsed time in database
		/// </summary>
		/// <returns>Returns the appropriate sql.</returns>
		public abstract string U_ToolDuplosLastUsed();

		#endregion

		#endregion

		/// <summary>
		/// One instance is shared by every data provider. It is replaced only when a provider of
		/// the other DBMS type asks, so a second provider of the same type gets the existing
		/// instance, which keeps the wtdp it was created with. Any other provider type throws
		/// instead of falling back to a dialect.
		/// </summary>
		public static WTGenericQueryProvider GetInstance(WTDataProvider forWTDP)
		{
			if (forWTDP is WTMSSQLDataProvider) {
				if (instance == null || !(instance is WTMSSQLDialectQueryProvider)) {
					instance = new WTMSSQLDialectQueryProvider() { wtdp = forWTDP };
				}
			} else if (forWTDP is WTOleDbDataProvider) {
				if (instance == null || !(instance is WTOleDbDialectQueryProvider)) {
					instance = new WTOleDbDialectQueryProvider() { wtdp = forWTDP };
				}
			} else {
				throw new WTException("Usage of WTDataProvider without existing QueryProvider detected!");
			}
			return instance;
		}

		protected WTGenericQueryProvider()
		{
		}

		/// <summary>
		/// {0} is used twice, in the select list and in the WHERE, so it must be a self-contained
		/// expression; both uses are wrapped in parentheses. The Nr column keeps UNION from merging
		/// two actions with equal values. Only parts with UDisp &gt; 0 whose value differs from {0}
		/// are returned. Example: UDisp 10, in 7, out 2 gives StockDiff 5.
		/// </summary>
		protected string S_StockUpdaterTable_Query(string iifQueryPart, int stockAccountNr)
		{
			return string.Format(
				  "SELECT ID, UDisp, StockDiff, InStock, OutStock, UDisp - ({0}) as insertIntoStock " +
				  "FROM Parts " +
				  "Left Join " +
				  "( " +
				  "SELECT DiffTable.PartID, Sum(DiffTable.toStock) - Sum(DiffTable.fromStock) AS StockDiff, Sum(DiffTable.fromStock) AS OutStock, Sum(DiffTable.toStock) AS InStock " +
				  "From " +
				  "( " +
				  "SELECT Nr, PartID, Value as fromStock, 0 as toStock FROM Actions WHERE AccountNrFrom = {1} " +
				  "Union " +
				  "SELECT Nr,  PartID, 0 as fromStock, Value as toStock FROM Actions WHERE AccountNrTo = {1} " +
				  ") " +
				  "AS DiffTable GROUP BY DiffTable.PartID " +
				  ") " +
				  "AS SummedDiffTable " +
				  "ON Parts.ID = SummedDiffTable.PartID " +
				  "Where (UDisp > 0) AND (UDisp <> ({0}))",
			iifQueryPart, stockAccountNr);
		}
		/// <summary>
		/// Select a list of CutData Nrs of the given tool.
		/// </summary>
		/// <param name="toolNr">Tooldata-index (T-Index)</param>
		/// <returns></returns>
		public string S_AllCutDataForTool(int toolNr)
		{
			return string.Format("SELECT Nr FROM CutData WHERE CutData.ToolNr = {0}", toolNr);
		}

		/// <summary>
		/// Build sub-SQL-Statement to get MaxSize for all columns of type given by <paramref name="dataColumnCriteria" /> for a given table
		/// </summary>
		/// <param name="tableName">Name of the table to get info on</param>
		/// <param name="dataColumnCriteria">Function for types of columns to search for</param>
		/// <returns></returns>
		public string S_BuildMaxSizeByTypeSQLString(string tableName, Func<DataColumn, bool> dataColumnCriteria)
		{
			// "{0}" is passed as an argument so the skeleton keeps a slot for the joined column
			// terms. The template must take the column name as {0}. Example: columns A and B give
			// MAX(tpl(A)+tpl(B)), the largest per-row sum. With no matching column the MAX
			// argument is empty.
			string querySkel = string.Format("SELECT MAX({0}) AS MaxLen FROM {1};", "{0}", tableName);
			List<string> colsOfType = wtdp.GetColumnsByType(tableName, dataColumnCriteria);
			string[] colQueries = new string[colsOfType.Count];
			for (int i = 0; i < colsOfType.Count; i++) {
				colQueries[i] = string.Format(S_BuildBLOBSizeSQLString_token_tpl, colsOfType[i]);
			}
			string fulfilledColsQuery = String.Join("+", colQueries);
			return string.Format(querySkel, fulfilledColsQuery);
		}

		/// <summary>
		/// Hands the dialect the RCState field with 1 as the fallback value. Parts and tools
		/// without a revision row have no RCState from their outer joins.
		/// </summary>
		public string RCStateQPart()
		{
			return ValueIfNull("RCState", 1);
		}

		/// <summary>
		/// Get the query of the given property/field name out of the Instance of this queryprovider
		/// </summary>
		/// <param name="propName">Name of the Property or field to get - definetly not NULL</param>
		/// <returns>The Query</returns>
		public string GetQueryByPropertyName(string propName)
		{
			try {
				// Convert.ToString turns a null member value into an empty string. Only the
				// not-found case is rethrown as WTDataException; other exceptions pass unchanged.
				return Convert.ToString(Reflection.GetFieldOrPropertyValueByName(this, propName));
			} catch (WTItemNotFoundException) {
				throw new WTDataException("{0} hasn't found the requested query '{1}'", GetType().Name, propName);
			}
		}

		/// <summary>
		/// The string is not formatted here, so {0} stays for the caller's condition between the
		/// CutData join and GROUP BY. CutData is joined only for that condition, and GROUP BY folds
		/// its extra rows. revparts keeps each part's highest revision. Parts with no RCParts row
		/// still appear through the outer join.
		/// </summary>
		public string S_PartsOfGroupByRCAndAllAccounts()
		{
			// wurde in POGetAccountParts speziell getestet!
			// do not change, hard tested for several needs!
			return
			"SELECT Parts.ID as ID, " + RCStateQPart() + " as RCState, 0 as DSum, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, "
			+ "OwnerNr, Preferred, UClass, GroupID, 1 as AccountNr, 1 as State, Owner.OName as OName, DMC, CLength, CRadius, CMainArc, Length,"
			+ " ZConflict, UNr, Parts.UID FROM (Owner INNER JOIN (SiteParts RIGHT JOIN (Parts LEFT OUTER JOIN ( "
			+ "SELECT ID, PartID, Revision, ChangeToState AS RCState FROM RCParts, "
			+ "(SELECT PartID AS pid, MAX(Revision) AS maxrevision FROM RCParts GROUP BY PartID) as maxrevst "
			+ "WHERE RCParts.PartID=pid AND Revision=maxrevision) AS revparts "
			+ "ON Parts.ID=revparts.PartID) ON SiteParts.PartID=Parts.ID) ON Parts.OwnerNr=Owner.Nr ) LEFT JOIN CutData ON CutData.PartID = Parts.ID{0} "
			+ "GROUP BY Parts.ID, RCState, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, OwnerNr, Preferred, UClass, GroupID, OName, "
			+ "DMC, CLength,  CRadius, CMainArc, Length, ZConflict, CRadius, UNr, Parts.UID";
		}

		/// <summary>
		/// The tail with the caller's {0} is appended after string.Format, so that placeholder
		/// survives for the caller. Only this method's own {0} takes RCStateQPart. Debit is summed
		/// per part and receiving account, only for accounts not of type 1 and actions in State 2.
		/// Only positive sums are kept, giving one row per part and account.
		/// </summary>
		public string S_PartsOfGroupByRCAndNotOnStock()
		{
			// wurde in POGetAccountParts speziell getestet!
			// do not change, hard tested for several needs!
			return string.Format(
			"SELECT Parts.ID as ID, {0} as RCState, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, Parts.UID, " +
			"OwnerNr, Preferred, UClass, GroupID, AccountParts.AccountNr, " +
			"Owner.OName as OName, DMC, CLength, CRadius, CMainArc, Length, ZConflict, CRadius, UNr " +
			"FROM (Owner INNER JOIN " +
			"(SiteParts RIGHT JOIN " +
			"((Parts LEFT OUTER JOIN " +
			"(" +
			"\t        SELECT ID, PartID, Revision, ChangeToState as RCState " +
			"		    FROM RCParts, (SELECT PartID AS pid, MAX(Revision) AS maxrevision FROM RCParts GROUP BY PartID) as maxrevst " +
			"		    WHERE RCParts.PartID=pid AND Revision=maxrevision" +
			") AS revparts " +
			"\t        ON Parts.ID=revparts.PartID) " +
			"INNER JOIN (SELECT Parts.ID AS PartID," +
			"AccountNrTo AS AccountNr," +
			"                          SUM(Debit) AS AmountOnAccount" +
			"                   FROM   (Parts" +
			"                           INNER JOIN Actions" +
			"                             ON Actions.PartID = Parts.ID)" +
			"                          INNER JOIN Accounts" +
			"                            ON Accounts.Nr = Actions.AccountNrTo" +
			"                   WHERE  Accounts.AccountTypeNr <> 1" +
			"                          AND Actions.State = 2" +
			"                    Group  BY Parts.ID," +
			"AccountNrTo" +
			"                   HAVING SUM(Debit) > 0) AS AccountParts" +
			"         ON Parts.ID = AccountParts.PartID ) ", RCStateQPart()) +
			"ON SiteParts.PartID=Parts.ID) ON Parts.OwnerNr=Owner.Nr) LEFT JOIN CutData ON CutData.PartID = Parts.ID{0} ORDER BY KeyWord, Descript, Design, Parts.ID";
		}

		/// <summary>
		/// Only accounts of type 1. The balance is incoming Value minus outgoing Value, so incoming
		/// 5, incoming 5 and outgoing 3 give 7. UNION ALL is needed: plain UNION would merge the
		/// two equal 5 rows and give 2. Unlike the two sibling queries, CutData is INNER joined, so
		/// parts without cut data drop out.
		/// </summary>
		public string S_PartsOfGroupByRCAndOnStock()
		{
			// wurde in POGetAccountParts speziell getestet!
			// do not change, hard tested for several needs!
			return string.Format(
			"SELECT Parts.ID as ID, {0} as RCState, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, Parts.UID, " +
			"OwnerNr, Preferred, UClass, GroupID, " +
			"Owner.OName as OName, AccountParts.AccountNr, DMC, CLength, CRadius, CMainArc, Length, ZConflict, CRadius, UNr " +
			"FROM (Owner INNER JOIN " +
			"(SiteParts RIGHT JOIN " +
			"((Parts LEFT OUTER JOIN " +
			"(" +
			"\t        SELECT ID, PartID, Revision, ChangeToState as RCState " +
			"		    FROM RCParts, (SELECT PartID AS tnr, MAX(Revision) AS maxrevision FROM RCParts GROUP BY PartID) as maxrevst " +
			"		    WHERE RCParts.PartID=tnr AND Revision=maxrevision" +
			") AS revparts " +
			"\t        ON Parts.ID=revparts.PartID) " +
			"INNER JOIN (SELECT PartID,AccountNr,SUM(PosNegVal) AS AmountOnAccount" +
			"                   FROM   (SELECT PartID,AccountNrTo AS AccountNr, Value AS" +
			"                                  PosNegVal" +
			"                           FROM   Actions" +
			"                                  INNER JOIN Accounts" +
			"                                    ON Accounts.Nr = Actions.AccountNrTo" +
			"                           WHERE  Accounts.AccountTypeNr = 1" +
			"                           UNION ALL" +
			"                           SELECT PartID,AccountNrFrom AS AccountNr," +
			"                                  Value * -1 AS PosNegVal" +
			"                           FROM   Actions" +
			"                                  INNER JOIN Accounts" +
			"                                    ON Accounts.Nr = Actions.AccountNrFrom" +
			"                           WHERE  Accounts.AccountTypeNr = 1) AS UnionQuery" +
			"                   GROUP  BY PartID,AccountNr" +
			"                   HAVING Sum(PosNegVal) > 0) AS AccountParts" +
			"         ON Parts.ID = AccountParts.PartID ) ", RCStateQPart()) +
			"ON SiteParts.PartID=Parts.ID) ON Parts.OwnerNr=Owner.Nr) INNER JOIN CutData ON CutData.PartID = Parts.ID{0} ORDER BY KeyWord, Descript, Design, Parts.ID";
		}

		/// <summary>
		/// INNER JOIN CutData keeps only tools with cut data. DISTINCT folds the extra rows that
		/// several cut data rows produce. The d subquery is the text of DuplosUsedSelect. {0} is
		/// the caller's condition.
		/// </summary>
		public string S_ToolsByMatClassAndRCState()
		{
			// do not change, hard tested for several needs!
			return
			"SELECT DISTINCT Tools.Nr as ID, Tools.Nr, Tools.DMC AS DMC, CLength, CRadius, CArc, CMainArc, LColl, Length, Descript, Design, OldName, Sort, "
			+ "ClassNr, MachineNr, Preferred, KeyWord, [T-Number] AS TNo, " + RCStateQPart() + " AS RCState, DuplosUsed FROM ((Tools LEFT JOIN "
			+ "     (SELECT RCTools.ToolsNr, RCTools.ChangeToState AS RCState"
			+ "      FROM "
			+ "           (SELECT ToolsNr, Max(RCTools.Revision) AS MaxRCTRev FROM RCTools GROUP BY ToolsNr) AS RCMaxRevTable"
			+ "           INNER JOIN RCTools ON RCTools.ToolsNr = RCMaxRevTable.ToolsNr AND RCTools.Revision = RCMaxRevTable.MaxRCTRev) AS RCToolTable"
			+ "           ON Tools.Nr = RCToolTable.ToolsNr)"
			+ "      INNER JOIN CutData ON CutData.ToolNr=Tools.Nr) "
			+ " INNER JOIN "
			+ "     (SELECT Tools.Nr AS Nr, COUNT(ToolDuplos.Id) AS DuplosUsed"
			+ "       FROM Tools LEFT JOIN ToolDuplos ON Tools.Nr=ToolDuplos.ToolNr"
			+ "       GROUP BY Tools.Nr) AS d "
			+ " ON d.Nr=Tools.Nr {0}";

		}

		/// <summary>
		/// Like S_ToolsByMatClassAndRCState but without the CutData join, so tools without cut data
		/// are listed too.
		/// </summary>
		public string S_ToolsByRCState()
		{
			// do not change, hard tested for several needs!
			return
			"SELECT DISTINCT Tools.Nr as ID, Tools.Nr, Tools.DMC AS DMC, CLength, CRadius, CArc, CMainArc, LColl, Length, Descript, Design, OldName, Sort, " +
			"ClassNr, MachineNr, Preferred, KeyWord, [T-Number] AS TNo, " + RCStateQPart() + " AS RCState, DuplosUsed FROM (Tools LEFT JOIN (SELECT RCTools.ToolsNr, " +
			"RCTools.ChangeToState AS RCState FROM" +
			"(SELECT ToolsNr, Max(RCTools.Revision) AS MaxRCTRev FROM RCTools GROUP BY ToolsNr) AS RCMaxRevTable INNER JOIN RCTools ON RCTools.ToolsNr =" +
			" RCMaxRevTable.ToolsNr AND RCTools.Revision = RCMaxRevTable.MaxRCTRev) AS RCToolTable ON Tools.Nr = RCToolTable.ToolsNr) " +
			" INNER JOIN " +
			"     (SELECT Tools.Nr AS Nr, COUNT(ToolDuplos.Id) AS DuplosUsed" +
			"       FROM Tools LEFT JOIN ToolDuplos ON Tools.Nr=ToolDuplos.ToolNr" +
			"       GROUP BY Tools.Nr) AS d " +
			" ON d.Nr=Tools.Nr {0}";
		}

		public string S_DuploOccupiesPlace()
		{
			return string.Format(
			"SELECT LocationPlaces.ID, LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3, {0} AS TSize, LocationPlaces.LocationId, LocationPlacesWhere.Dim1 AS lpwD1, LocationPlacesWhere.Dim2 AS lpwD2, LocationPlacesWhere.Dim3 AS lpwD3, ToolDuplos.Id AS DuploId " +
			"FROM ((LocationPlaces INNER JOIN LocationPlaces AS LocationPlacesWhere ON LocationPlaces.LocationId = LocationPlacesWhere.LocationId) LEFT JOIN ToolDuplos ON ToolDuplos.CurPlace = LocationPlaces.ID) LEFT JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr " +
			"WHERE LocationPlacesWhere.Id = @PlaceId " +
			"ORDER BY LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3;", toolSizeQPart());
		}

		/// <summary>
		/// Doubles single quotes for use inside '...' literals. null stays null, and string.Format
		/// prints it as empty.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// With "C:\p\ABC.nc" this matches FileName 'ABC.nc', or FileName 'ABC' where the {3}
		/// expression equals '.nc'. GetExtension keeps the dot, and a name without extension
		/// compares against ''. The three file parts are quote-escaped. The expression in {3} is
		/// inserted as SQL.
		/// </summary>
		protected string S_NCOFMultiUse_Query(string fullFileName, string iifQueryPart)
		{
			return string.Format(
					"SELECT NCObjectsFiles.* FROM (((NCObjectsFiles INNER JOIN NCObjectTypes ON " +
					"NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr) " +
					"INNER JOIN NCFolders ON NCFolders.Nr = NCObjectsFiles.NCFolderNr) " +
					"INNER JOIN NCMachinePath ON NCMachinePath.NCObjectTypeNr = NCObjectTypes.Nr " +
					"AND NCMachinePath.NCMachineNr = NCFolders.NCMachineNr) WHERE FileName = '{0}' OR (FileName = '{1}' AND {3} = '{2}')",
					EscapeSqlLiteral(System.IO.Path.GetFileName(fullFileName)), EscapeSqlLiteral(System.IO.Path.GetFileNameWithoutExtension(fullFileName)),
					EscapeSqlLiteral(System.IO.Path.GetExtension(fullFileName)), iifQueryPart);
		}

		protected string S_LocationsTreeView_Query(string iifQueryPart)
		{
			return
				"SELECT LocationId, Name, " + iifQueryPart + " AS UpLocId, LocationTypeId FROM Locations ORDER BY Name, UpLocationId, LocationId";
		}

		/// <summary>
		/// The LEFT JOINs keep a row for a location that holds no duplos. Its size sum is then
		/// null.
		/// </summary>
		public string S_HasSpaceLeft()
		{
			return
				"SELECT LocationTypeId, RealPlaces, Overload, Sum(" + toolSizeQPart() + ") AS TotalToolSize "
				+ "FROM (Locations LEFT JOIN ToolDuplos ON Locations.LocationId = ToolDuplos.CurLoc) LEFT JOIN Tools ON ToolDuplos.ToolNr = Tools.Nr WHERE LocationId = @LocationId GROUP BY LocationTypeId, RealPlaces, Overload;";
		}

		/// <summary>
		/// {0} is the caller's condition and sits before GROUP BY. The size expression is repeated
		/// in GROUP BY because it is not aggregated. UsedInJobs counts JobDuplos rows per duplo.
		/// </summary>
		public string S_FindToolDuplo()
		{
			return
				"SELECT ToolDuplos.Id, ToolDuplos.ToolNr, ToolDuplos.DuploNr, ToolDuplos.T, Tools.Descript, CurLocations.Name AS CurLocation, LocationPlaces.Name AS CurPlace, "
				+ toolSizeQPart() + " AS TSize, ToolDuplos.ToolLife, COUNT(JobDuplos.JobId) AS UsedInJobs FROM (LocationPlaces RIGHT JOIN (Locations "
				+ "AS PrevLocations RIGHT JOIN (Tools RIGHT JOIN (ToolDuplos LEFT JOIN JobDuplos "
				+ "ON ToolDuplos.Id = JobDuplos.DuploId) ON Tools.Nr = ToolDuplos.ToolNr) " +
				"ON PrevLocations.LocationId = ToolDuplos.PrevLoc) ON LocationPlaces.Id = ToolDuplos.CurPlace) LEFT JOIN Locations AS CurLocations ON " +
				"ToolDuplos.CurLoc = CurLocations.LocationId {0} GROUP BY ToolDuplos.Id, ToolDuplos.ToolNr, ToolDuplos.DuploNr, ToolDuplos.T, Tools.Descript," +
				" CurLocations.Name, LocationPlaces.Name, " + toolSizeQPart() + ", ToolDuplos.ToolLife " +
				" ORDER BY ToolDuplos.ToolNr, ToolDuplos.DuploNr;";
		}

		public string S_NCFFilePanel(int AppUserId, int NCFolderNr, bool exRCE, bool exRCR, bool exRCL, bool exRCA, string[] ncotNbrs, bool includeNCOTs)
		{
			return S_NCObjectsFilesList(AppUserId, NCFolderNr, excludeRC(exRCE, exRCR, exRCL, exRCA), includeExcludeNCOTs(ncotNbrs, includeNCOTs));
		}

		public string S_NCFFileSelect(int AppUserId, int NCFolderNr, bool exRCE, bool exRCR, bool exRCL, bool exRCA, string[] ncotNbrs, bool includeNCOTs, int IntServerType, int NotNCOFNr)
		{
			return S_NCObjectsFilesList(AppUserId, NCFolderNr, excludeRC(exRCE, exRCR, exRCL, exRCA), includeExcludeNCOTs(ncotNbrs, includeNCOTs), IntServerType, NotNCOFNr);
		}

		/// <summary>
		/// Each set flag removes one RCState value, 1 to 4. With no flag set the result is empty.
		/// Each part starts with AND because it is appended to an existing WHERE.
		/// </summary>
		private string excludeRC(bool exRCE, bool exRCR, bool exRCL, bool exRCA)
		{
			return (exRCE ? " AND RCState <> 1" : "") + (exRCR ? " AND RCState <> 2" : "") + (exRCL ? " AND RCState <> 3" : "") + (exRCA ? " AND RCState <> 4" : "");
		}

		/// <summary>
		/// The result still holds {0} for the caller's column. Example: ["3","7"] with include
		/// gives " AND ({0} = 3 OR {0} = 7) ". With exclude it gives " AND ({0} &lt;&gt; 3 AND {0}
		/// &lt;&gt; 7) ". A null array adds no filter. An empty array matches nothing when
		/// including and adds no filter when excluding.
		/// </summary>
		private string includeExcludeNCOTs(string[] ncotNbrs, bool include)
		{
			if (ncotNbrs == null)
				return "";
			if (ncotNbrs.Count() == 0) {
				if (include)
					return " AND 0 = 1";
				else
					return "";
			}
			string[] ncotLiterals = ToNumberLiterals(ncotNbrs);
			string r = " AND ({0}";
			if (include)
				r += " = " + string.Join(" OR {0} = ", ncotLiterals);
			else
				r += " <> " + string.Join(" AND {0} <> ", ncotLiterals);
			return r + ") ";
		}

		/// <summary>
		/// Each entry is parsed and printed back with the invariant culture, so only plain integer
		/// digits reach the SQL text, e.g. " +05" becomes "5". Text that is not an integer throws
		/// FormatException, and values beyond long throw OverflowException.
		/// </summary>
		private static string[] ToNumberLiterals(IEnumerable<string> values)
		{
			return values.Select(v => long.Parse(v, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)).ToArray();
		}

		protected string S_NCGetObjectType_Query(string iifQueryPart)
		{
			return string.Format(
		"SELECT NCObjectTypes.Nr, NCObjectTypes.Caption, NCMachinePath.TemplateName FROM " +
		"	((((NCObjectTypes " +
		"		   INNER JOIN NCObjectTypeVerbs " +
		"		     ON NCObjectTypes.Nr = NCObjectTypeVerbs.NCObjectTypeNr)" +
		"           INNER JOIN NCRoleObjectTypes " +
		"           ON NCObjectTypes.Nr = NCRoleObjectTypes.NCObjectTypeNr) " +
		"		  INNER JOIN 	NCRoleObjectTypeVerbs " +
		"		    ON NCObjectTypeVerbs.Nr = NCRoleObjectTypeVerbs.NCObjectTypeVerbNr) " +
		"		 INNER JOIN AppUserRoleLinks " +
		"		   ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypeVerbs.UserRoleId) " +
		"		INNER JOIN NCMachinePath " +
		"		  ON NCMachinePath.NCObjectTypeNr = NCObjectTypes.Nr " +
		"WHERE " +
		"	AppUserRoleLinks.AppUserId = @AppUserId " +
		"		AND NCObjectTypeVerbs.NCObjectVerbNr = @VerbNr " +
		"		AND NCMachinePath.NCMachineNr = @MachineNr " +
		"		AND  {0}" +
		"GROUP BY NCObjectTypes.Nr, NCObjectTypes.Caption, NCMachinePath.TemplateName ORDER BY NCObjectTypes.Caption, NCObjectTypes.Nr ", iifQueryPart);
		}

		/// <summary>
		/// Not formatted here, so {0} stays for the caller's condition after the last join.
		/// </summary>
		protected string S_FindJob_Query(string dbmsSpecific)
		{
			return
				"SELECT Jobs.Id, OrderNo, ToolLists.Ident, ToolLists.Descript, NCFolders.Name AS NCFolderName, " + dbmsSpecific + ", EndDate, PrepDate, Locations.Name AS MLocation " +
				"FROM (((Jobs LEFT JOIN Locations ON Jobs.MLocationId = Locations.LocationId) " +
				"LEFT JOIN JobMaster ON JobMaster.Id = Locations.JobMasterId) " +
				"LEFT JOIN ToolLists ON Jobs.ToolListNr = ToolLists.Nr) " +
				"LEFT JOIN NCFolders ON Jobs.NCFolderNr = NCFolders.Nr{0}";
		}

		/// <summary>
		/// "{0}" is put back so the result keeps a slot for the caller's condition.
		/// </summary>
		protected string S_FindJobMaster_Query(string dbmsSpecific)
		{
			return string.Format(
					"SELECT Id, Name, {0}, ToolListReport FROM JobMaster{1}", dbmsSpecific, "{0}");
		}

		private string ToolDuplosUsage_CommonFields(string dbmsSpecific)
		{
			return "Jobs.Id AS Id, Jobs.OrderNo AS OrderNo, " + dbmsSpecific +
				   " AS Status, ToolLists.Ident AS Ident, Jobs.EndDate AS EndDate, Jobs.Qty AS Qty, JobMaster.JobType AS JobType, Locations.Name AS LocationName";
		}

		protected string S_ToolDuplosUsage_Query(string dbmsSpecific)
		{
			return
				"SELECT " + ToolDuplosUsage_CommonFields(dbmsSpecific) +
				", JobDuplos.Id AS JobDuplosId, JobDuplos.How As How FROM JobMaster " +
				"INNER JOIN (Locations INNER JOIN (ToolLists INNER JOIN (ToolDuplos INNER JOIN (Jobs INNER JOIN JobDuplos ON Jobs.Id = JobDuplos.JobId) ON " +
				"ToolDuplos.Id = JobDuplos.DuploId) ON ToolLists.Nr = Jobs.ToolListNr) ON Locations.LocationId = Jobs.MLocationId) ON JobMaster.Id = Locations.JobMasterId {0}";
		}

		/// <summary>
		/// The LEFT JOINs keep jobs without a location, job master or tool list, unlike the INNER
		/// joins of S_ToolDuplosUsage_Query.
		/// </summary>
		protected string S_ToolDuplosUsageForNCFolder_Query(string dbmsSpecific)
		{
			return
				"SELECT " + ToolDuplosUsage_CommonFields(dbmsSpecific) +
				" FROM (((Jobs INNER JOIN NCFolders ON Jobs.NCFolderNr = NCFolders.Nr) LEFT JOIN Locations " +
				"ON Locations.LocationId = Jobs.MLocationId) LEFT JOIN JobMaster ON Locations.JobMasterId = " +
				" JobMaster.Id) LEFT JOIN ToolLists ON ToolLists.Nr = Jobs.ToolListNr {0}";
		}

		/// <summary>
		/// Top-level paths sort at Pos * 100 and children at parent Pos * 100 + own Pos. Example:
		/// parent Pos 2 gives 200, and its children with Pos 1 and 3 give 201 and 203. A child Pos
		/// of 100 or more would sort under the next parent. Children of 'Local' are listed only for
		/// this workstation.
		/// </summary>
		public string S_DataPaths(int WorkstationId)
		{
			return string.Format("SELECT Nr, DPName, IsDataPath, DisplayName, DataPath, DataPath AS OrgPath FROM " +
					"( SELECT Nr, Pos * 100 AS DPPos,  DPName, IsDataPath, DisplayName, DataPath FROM DataPaths WHERE UpNr IS NULL " +
					"UNION " +
					"SELECT SubDP.Nr AS Nr, UpDP.Pos * 100 + SubDP.Pos AS DPPos, SubDP.DPName, SubDP.IsDataPath, SubDP.DisplayName, SubDP.DataPath " +
					"FROM DataPaths AS SubDP " +
					"INNER JOIN DataPaths AS UpDP ON SubDP.UpNr = UpDP.Nr WHERE UpDp.DPName <> 'Local' OR SubDP.WorkstationId = {0} " +
					") AS DPSubQuery ORDER BY DPPos ", WorkstationId);
		}

		public string S_ExpertSelectForm()
		{
			return
				"SELECT * FROM Owner WHERE (Owner.Expert <> 0) ORDER BY Owner.Nr";
		}

		/// <summary>
		/// The dialect part goes into {0}, and "{0}" is put back as {1}. The result's {0} is
		/// therefore the user id, filled in by the caller.
		/// </summary>
		public string S_NCMachines()
		{
			return string.Format(
				  "SELECT NCMachines.Nr, {0} AS MachineName FROM " +
				  "NCMachines INNER JOIN " +
				  "(SELECT NCRoleMachines.NCMachineNr FROM " +
				  "(AppUserRoles INNER JOIN NCRoleMachines ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId) " +
				  "INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) " +
				  "GROUP BY NCRoleMachines.NCMachineNr) AS AppUserMachines " +
				  "ON NCMachines.Nr = AppUserMachines.NCMachineNr ORDER BY NCMachines.Name;", S_NCMachines_DBMSpecific, "{0}");
		}

		/// <summary>
		/// The arguments shift the placeholders. In the result, {0} is the user id, used twice, and
		/// {1} is the caller's condition before GROUP BY. The dialect part must appear in GROUP BY
		/// as well as in the select list.
		/// </summary>
		public string S_NCFolderSearch()
		{
			return string.Format(
				  "SELECT NCFolders.Nr, NCFolders.Name AS NCFolderName, NCFolders.Descript1, NCFolders.Descript2, NCFolders.Descript3, " +
				  "NCFolders.DrawingIdx, NCFolders.WorkSeq, NCFolders.NCMachineNr, NCFolders.NCFolderStatusNr, {0} AS NCMachineDescript FROM " +
				  "((NCMachines INNER JOIN " +
				  "(SELECT NCRoleMachines.NCMachineNr FROM (AppUserRoles INNER JOIN NCRoleMachines ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) GROUP BY NCRoleMachines.NCMachineNr) AS AppUserMachines ON NCMachines.Nr = AppUserMachines.NCMachineNr) INNER JOIN " +
				  "(NCFolders INNER JOIN (SELECT NCRoleFolderStati.NCFolderStatusNr FROM (AppUserRoles INNER JOIN NCRoleFolderStati ON AppUserRoles.UserRoleId = NCRoleFolderStati.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) GROUP BY NCRoleFolderStati.NCFolderStatusNr) AS AppUserFolderStati ON NCFolders.NCFolderStatusNr = AppUserFolderStati.NCFolderStatusNr) ON NCMachines.Nr = NCFolders.NCMachineNr) {2} " +
				  "GROUP BY NCFolders.Nr, NCFolders.Name, NCFolders.Descript1, NCFolders.Descript2, NCFolders.Descript3, " +
				  "NCFolders.DrawingIdx, NCFolders.WorkSeq, NCFolders.NCMachineNr, NCFolders.NCFolderStatusNr, {0};", S_NCMachines_DBMSpecific, "{0}", "{1}");
		}

		/// <summary>
		/// In the result, {0} is the user id, used three times. {1} follows the WHERE directly, so
		/// it must start with AND or OR. Files with an empty FileName are kept only when they have
		/// a tool list.
		/// </summary>
		public string S_NCObjectsFileSearch()
		{
			return string.Format(
				  "SELECT NCFolders.Nr AS NCFolderNr, NCObjectsFiles.Nr AS NCObjectsFilesNr, NCObjectsFiles.NCObjectTypeNr, NCObjectsFiles.FileName AS NCObjectsFileName," +
				  " NCObjectsFiles.DateInserted AS DateInserted, NCObjectsFiles.DateModified AS DateModified," +
				  " NCObjectsFiles.Comment, NCFolders.Name AS NCFoldersName, NCFolders.Descript1," +
				  " NCFolders.Descript2, NCFolders.Descript3, NCObjectsFiles.ToolListNr, ToolLists.Ident AS ToolListIdent, NCFolders.NCMachineNr," +
				  " NCFolders.NCFolderStatusNr, {0} AS NCMachineDescript FROM" +
				  " (NCMachines INNER JOIN" +
				  " (SELECT NCRoleMachines.NCMachineNr" +
				  " FROM (AppUserRoles INNER JOIN NCRoleMachines ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) GROUP BY NCRoleMachines.NCMachineNr) AS AppUserMachines ON NCMachines.Nr = AppUserMachines.NCMachineNr) INNER JOIN (ToolLists RIGHT JOIN ((NCObjectTypes INNER JOIN (SELECT NCRoleObjectTypes.NCObjectTypeNr FROM (AppUserRoles INNER JOIN NCRoleObjectTypes ON AppUserRoles.UserRoleId = NCRoleObjectTypes.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) GROUP BY NCRoleObjectTypes.NCObjectTypeNr) AS AppUserObjectTypes ON NCObjectTypes.Nr = AppUserObjectTypes.NCObjectTypeNr) INNER JOIN ((NCFolders INNER JOIN (SELECT NCRoleFolderStati.NCFolderStatusNr FROM (AppUserRoles INNER JOIN NCRoleFolderStati ON AppUserRoles.UserRoleId = NCRoleFolderStati.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) GROUP BY NCRoleFolderStati.NCFolderStatusNr) AS AppUserFolderStati ON NCFolders.NCFolderStatusNr = AppUserFolderStati.NCFolderStatusNr) INNER JOIN NCObjectsFiles ON NCFolders.Nr = NCObjectsFiles.NCFolderNr) ON NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr) ON ToolLists.Nr = NCObjectsFiles.ToolListNr) ON NCMachines.Nr = NCFolders.NCMachineNr WHERE ((((NCObjectsFiles.FileName)<>'')) OR ((Not (NCObjectsFiles.ToolListNr) Is Null))){2};", S_NCMachines_DBMSpecific, "{0}", "{1}");
		}

		/// <summary>
		/// Same placeholder shift as S_NCMachines: the result's {0} is the user id.
		/// </summary>
		public string S_NCObjectTypes()
		{
			return string.Format(
				  "SELECT NCObjectTypes.Nr AS NCObjectTypesNr, {0} AS TypeName, InternalServerType FROM " +
				  "NCObjectTypes INNER JOIN " +
				  "(SELECT NCRoleObjectTypes.NCObjectTypeNr FROM (AppUserRoles INNER JOIN NCRoleObjectTypes ON AppUserRoles.UserRoleId = NCRoleObjectTypes.UserRoleId) INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) GROUP BY NCRoleObjectTypes.NCObjectTypeNr) AS AppUserObjectTypes " +
				  "ON NCObjectTypes.Nr = AppUserObjectTypes.NCObjectTypeNr ORDER BY NCObjectTypes.Caption;", S_NCObjectTypes_DBMSpecific, "{0}");
		}

		/// <summary>
		/// Tools is a comma list of numbers. Spaces around them are allowed, but an empty entry or
		/// text throws. Needed counts are summed per part over the listed tools of the tool list.
		/// The stock balance is incoming minus outgoing, with UNION ALL so equal values are not
		/// merged. Example: needed 5 with balance 3 gives MissingCount 2. Only counts above 0 are
		/// returned.
		/// </summary>
		public string S_NetCalc_CheckStock(string Tools, int ToolListNr, int StockAccount)
		{
			return string.Format("SELECT ID, UNr, Descript, Design, MissingCount " +
		 "FROM " +
		 "( " +
		 "SELECT NeededTable.PartID, Needed - {0} AS MissingCount " +
		 "FROM " +
		 "( " +
		 "SELECT PartID, SUM(Nbr) AS Needed " +
		 "FROM ToolParts INNER JOIN ToolList ON ToolList.ToolNr = ToolParts.ToolNr " +
		 "WHERE ToolList.ToolNr IN ({1}) AND ToolList.ToolListNr = {2} " +
		 "GROUP BY PartID " +
		 ") AS NeededTable " +
		 "LEFT JOIN ( " +
		 "SELECT PartID, SUM(PosNeg) AS TotAccountValue " +
		 "FROM   (SELECT PartID, Value AS PosNeg " +
		 "FROM Actions " +
		 "WHERE AccountNrTo = {3} " +
		 "UNION ALL " +
		 "SELECT PartID, Value * -1 AS PosNeg " +
		 "FROM Actions " +
		 "WHERE AccountNrFrom = {3}) AS ActionsTable " +
		 "GROUP  BY PartID" +
		 ") AS ActionsSummed" +
		 " ON NeededTable.PartID = ActionsSummed.PartID " +
		 ") AS MissingParts " +
		 "INNER JOIN Parts " +
		 "ON Parts.ID = MissingParts.PartID " +
		 "WHERE MissingCount > 0 " +
		 "ORDER BY UNr", S_NetCalc_CheckStock_DBMSpecific, string.Join(",", ToNumberLiterals(Tools.Split(','))), ToolListNr, StockAccount);
		}

		/// <summary>
		/// {0} is left for the caller's condition on the first select. The UNION adds one '----'
		/// row with Id 0. Because that row is selected FROM LocationPlaces, it is missing when the
		/// table has no rows.
		/// </summary>
		public string S_FindLocationPlace()
		{
			return
				"SELECT LocationId, LocationPlaces.Id AS Id, Dim1, Dim2, Dim3, Name, ToolNr AS CurTool, Descript AS ToolDescript, " + toolSizeQPart() + " AS ToolSize, DuploNr AS Nr, DefTool, DefDuploNr FROM ((LocationPlaces LEFT JOIN ToolDuplos ON LocationPlaces.Id = ToolDuplos.CurPlace) LEFT JOIN Tools " +
				"ON Tools.Nr = ToolDuplos.ToolNr){0}" +
				" UNION SELECT 0 AS LocationId, 0 AS Id, NULL As Dim1, NULL AS Dim2, NULL AS Dim3, '----' AS Name, NULL AS CurTool, NULL AS ToolDescript, NULL AS ToolSize, NULL AS Nr, 0 AS DefTool, 0 AS DefDuploNr FROM LocationPlaces" +
				" ORDER BY Dim1, Dim2, Dim3;";
		}


		/// <summary>
		/// Names are concatenated unquoted. TOP 1 with the dialect's random order picks one key per
		/// call.
		/// </summary>
		public string S_RandomKeyValue(string tableName, string keyName)
		{
			return "SELECT TOP 1 " + keyName + " FROM " + tableName + " ORDER BY " + S_Random_DBMSpecific(keyName);
		}
	}
}
