/*
 * Builds a Crystal Reports ReportDocument that is ready to run. It loads the .rpt file and points
 * every table of the main report and of each subreport at either the branch database or the
 * payroll database. It can retarget period tables to names with a year or year-and-month suffix,
 * overrides formula fields from a FormulaFieldModel, and sets the record selection formula. Server
 * and database names come from the CrystalReportThreadModel passed in rather than from session
 * state, and the user id and password come from ConnectionStringData. The returned document is not
 * disposed here, so the caller must close and dispose it.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using SharedKernel;
using System.Linq;

namespace ElleRel.Helper
{
    public static class CrystalReportHelperThread
    {
        #region Crystal Formulas Names

        /// <summary>
        /// These are formula field names that GetFormulaField can override. Each must match the
        /// formula name in the .rpt exactly, including the space in "User Name".
        /// </summary>
        public static string FormulaCompany { get { return "Company"; } }
        public static string FormulaCond { get { return "Cond"; } }
        public static string FormulaGroupBy { get { return "GroupBy"; } }
        public static string FormulaMyGroup { get { return "MyGroup"; } }
        public static string FormulaMyGroupName { get { return "MyGroupName"; } }
        public static string FormulaMyName { get { return "MyName"; } }
        public static string FormulaMySort { get { return "MySort"; } }
        public static string FormulaNotes { get { return "Notes"; } }
        public static string FormulaSeparatePage { get { return "SeparatePage"; } }
        public static string FormulaUserName { get { return "User Name"; } }
        public static string FormulaBirthMonth { get { return "BirthMonth"; } }
        public static string FormulaStartDate { get { return "StartDate"; } }
        public static string FormulaEndDate { get { return "EndDate"; } }
        public static string FormulaMyMonth { get { return "MyMonth"; } }
        public static string FormulaMyYear { get { return "MyYear"; } }
        public static string FormulaConMonth { get { return "ConMonth"; } }
        public static string FormulaMonth2 { get { return "Month2"; } }
        public static string FormulaYear2 { get { return "Year2"; } }
        #endregion Crystal Formulas Names

        /// <summary>
        /// year and month are strings appended verbatim to table names, so they must already be in
        /// the exact form the database table names use. Empty values leave table locations as they
        /// are.
        /// </summary>
        public static ReportDocument ConfigureCrystalReport(string reportPath, string SelectionFormula, FormulaFieldModel formulaField, CrystalReportThreadModel threadModel,
            string year = "", string month = "", bool readFromPayRoll = false)
        {
            ConnectionInfo connectionInfo = new ConnectionInfo();
            connectionInfo.UserID = ConnectionStringData.UserID;
            // readFromPayRoll chooses the payroll server and database. The password is looked up
            // by whichever server name was chosen, so that lookup must change whenever the server
            // source changes.
            if (readFromPayRoll)
            {
                connectionInfo.ServerName = threadModel.PayrollServerName;
                connectionInfo.DatabaseName = threadModel.PayrollDataBaseName;
                connectionInfo.Password = ConnectionStringData.GetPassword(threadModel.PayrollServerName);
            }
            else
            {
                connectionInfo.ServerName = threadModel.BranchServerName;
                connectionInfo.DatabaseName = threadModel.BranchDatabaseName;
                connectionInfo.Password = ConnectionStringData.GetPassword(threadModel.BranchServerName);
            }

            ReportDocument cryRpt = new ReportDocument();
            cryRpt.Load(reportPath);
            // Credentials are set for the whole report here, and server and database are then
            // applied again to each table in the main report and in the subreports.
            cryRpt.SetDatabaseLogon(connectionInfo.UserID, connectionInfo.Password, connectionInfo.ServerName, connectionInfo.DatabaseName);

            //Get All tables of the Report
            TableLogOnInfo tableLogOnInfo = new TableLogOnInfo();
            foreach (Table table in cryRpt.Database.Tables)
            {
                if (tableLogOnInfo.TableName.StartsWith("ResultNet") && !string.IsNullOrEmpty(year))
                    tableLogOnInfo.TableName = "ResultNet" + year;
                if (tableLogOnInfo.TableName.StartsWith("Results") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                    tableLogOnInfo.TableName = "Results" + year + month;
                if (tableLogOnInfo.TableName.StartsWith("TimeAttend") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                    tableLogOnInfo.TableName = "TimeAttend" + year + month;

                // Each table's own LogOnInfo is taken, given the shared ConnectionInfo and applied
                // back through ApplyLogOnInfo.
                tableLogOnInfo = table.LogOnInfo;
                tableLogOnInfo.ConnectionInfo = connectionInfo;
                table.LogOnInfo.ConnectionInfo = connectionInfo;
                table.ApplyLogOnInfo(tableLogOnInfo);

                // A location starting with "ResultNet" needs only a year and becomes
                // "dbo.ResultNet" plus the year. Locations starting with "Results" or "TimeAttend"
                // need both year and month and become the dbo-prefixed name plus year then month.
                // "ResultNet" does not start with "Results", so the two rules never both fire, and
                // a location already prefixed with "dbo." matches none of them.
                if (table.Location.StartsWith("ResultNet") && !string.IsNullOrEmpty(year))
                    table.Location = "dbo.ResultNet" + year;
                if (table.Location.StartsWith("Results") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                    table.Location = "dbo.Results" + year + month;
                if (table.Location.StartsWith("TimeAttend") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                    table.Location = "dbo.TimeAttend" + year + month;
            }

            // Every formula in the main report is offered to GetFormulaField, and its text is
            // replaced only when the model has a non-empty value for that name. Subreport formulas
            // are not visited.
            foreach (FormulaFieldDefinition formulaFieldDefinition in cryRpt.DataDefinition.FormulaFields)
            {
                bool isValueOverride;
                string val = GetFormulaField(formulaField, formulaFieldDefinition.Name, formulaFieldDefinition.Text, out isValueOverride);
                if (isValueOverride)
                {
                    formulaFieldDefinition.Text = val;
                }
            }

            // get sub report tables
            Subreports subReports = cryRpt.Subreports;
            // Subreport tables get the same logon and location rewriting as the main report and
            // use the same connection.
            for (int i = 0; i < subReports.Count; i++)
            {
                TableLogOnInfo subReportLogon = new TableLogOnInfo();
                foreach (Table subTable in subReports[i].Database.Tables)
                {
                    if (subReportLogon.TableName.StartsWith("ResultNet") && !string.IsNullOrEmpty(year))
                        subReportLogon.TableName = "ResultNet" + year;
                    if (subReportLogon.TableName.StartsWith("Results") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                        subReportLogon.TableName = "Results" + year + month;
                    if (subReportLogon.TableName.StartsWith("TimeAttend") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                        subReportLogon.TableName = "TimeAttend" + year + month;

                    subReportLogon = subTable.LogOnInfo;
                    subReportLogon.ConnectionInfo = connectionInfo;
                    subTable.LogOnInfo.ConnectionInfo = connectionInfo;
                    subTable.ApplyLogOnInfo(subReportLogon);

                    if (subTable.Location.StartsWith("ResultNet") && !string.IsNullOrEmpty(year))
                        subTable.Location = "dbo.ResultNet" + year;
                    if (subTable.Location.StartsWith("Results") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                        subTable.Location = "dbo.Results" + year + month;
                    if (subTable.Location.StartsWith("TimeAttend") && !string.IsNullOrEmpty(year) && !string.IsNullOrEmpty(month))
                        subTable.Location = "dbo.TimeAttend" + year + month;
                }
            }

            // Set last, this replaces any record selection stored in the .rpt file.
            cryRpt.RecordSelectionFormula = SelectionFormula;
            return cryRpt;
        }

        /// <summary>
        /// Compares the formula name with each known name in turn. The first name whose model
        /// property is non-empty wins and keeps isValueOverride true. Unknown names, or known names
        /// with null or empty values, fall through, which sets the flag to false and returns
        /// oldValue unchanged. For example, "Notes" with Notes set to "'x'" returns "'x'", while
        /// "Notes" with Notes empty returns the old text. Returned values become formula text, so
        /// they must be valid Crystal formula syntax, such as quoted strings.
        /// </summary>
        private static string GetFormulaField(FormulaFieldModel formulaField, string formulaName, string oldValue, out bool isValueOverride)
        {
            // The flag starts true so that each early return reports an override without setting
            // it again.
            isValueOverride = true;
            if (formulaName == FormulaCompany && !string.IsNullOrEmpty(formulaField.Company))
            {
                return formulaField.Company;
            }
            if (formulaName == FormulaGroupBy && !string.IsNullOrEmpty(formulaField.GroupBy))
            {
                return formulaField.GroupBy;
            }
            if (formulaName == FormulaMyGroup && !string.IsNullOrEmpty(formulaField.MyGroup))
            {
                return formulaField.MyGroup;
            }
            if (formulaName == FormulaMyName && !string.IsNullOrEmpty(formulaField.MyName))
            {
                return formulaField.MyName;
            }
            if (formulaName == FormulaMyGroupName && !string.IsNullOrEmpty(formulaField.MyGroupName))
            {
                return formulaField.MyGroupName;
            }
            if (formulaName == FormulaCond && !string.IsNullOrEmpty(formulaField.Cond))
            {
                return formulaField.Cond;
            }
            if (formulaName == FormulaMySort && !string.IsNullOrEmpty(formulaField.MySort))
            {
                return formulaField.MySort;
            }
            if (formulaName == FormulaNotes && !string.IsNullOrEmpty(formulaField.Notes))
            {
                return formulaField.Notes;
            }
            if (formulaName == FormulaSeparatePage && !string.IsNullOrEmpty(formulaField.SeparatePage))
            {
                return formulaField.SeparatePage;
            }
            if (formulaName == FormulaUserName && !string.IsNullOrEmpty(formulaField.UserName))
            {
                return formulaField.UserName;
            }
            if (formulaName == FormulaBirthMonth && !string.IsNullOrEmpty(formulaField.BirthMonth))
            {
                return formulaField.BirthMonth;
            }
            if (formulaName == FormulaStartDate && !string.IsNullOrEmpty(formulaField.StartDate))
            {
                return formulaField.StartDate;
            }
            if (formulaName == FormulaEndDate && !string.IsNullOrEmpty(formulaField.EndDate))
            {
                return formulaField.EndDate;
            }
            if (formulaName == FormulaMyMonth && !string.IsNullOrEmpty(formulaField.MyMonth))
            {
                return formulaField.MyMonth;
            }
            if (formulaName == FormulaConMonth && !string.IsNullOrEmpty(formulaField.ConMonth))
            {
                return formulaField.ConMonth;
            }
            if (formulaName == FormulaMyYear && !string.IsNullOrEmpty(formulaField.MyYear))
            {
                return formulaField.MyYear;
            }
            if (formulaName == FormulaMonth2 && !string.IsNullOrEmpty(formulaField.Month2))
            {
                return formulaField.Month2;
            }
            if (formulaName == FormulaYear2 && !string.IsNullOrEmpty(formulaField.Year2))
            {
                return formulaField.Year2;
            }
            isValueOverride = false;
            return oldValue;
        }
    }

    /// <summary>
    /// The caller fills this data carrier with the branch and payroll server and database names
    /// that ConfigureCrystalReport connects to.
    /// </summary>
    public class CrystalReportThreadModel
    {
        public string BranchNameAr { get; set; }
        public string UserName { get; set; }
        public string PayrollServerName { get; set; }
        public string PayrollDataBaseName { get; set; }
        public string BranchServerName { get; set; }
        public string BranchDatabaseName { get; set; }
    }
}
