/*
 * Checks that CrystalReportHelperThread.ConfigureCrystalReport loads the Payroll report and
 * prepares it. It logs the report and every table, including the first subreport's tables, on to
 * the branch or payroll database, sets the selection formula and fills formula texts from a
 * FormulaFieldModel. When a year, or a year and month, is given, it points the yearly and monthly
 * tables at dbo tables named for that period. Locations and AssertLogOn read the main report's
 * tables followed by the first subreport's tables.
 */
using System;
using System.IO;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Xunit;

namespace ElleRel.Helper.Tests
{
    public class CrystalReportHelperThreadTests
    {
        private static readonly string ReportPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "Payroll.rpt");

        private static readonly CrystalReportThreadModel ThreadModel = new CrystalReportThreadModel
        {
            BranchServerName = "BRANCHSRV",
            BranchDatabaseName = "Branch3",
            PayrollServerName = "PAYROLLSRV",
            PayrollDataBaseName = "Payroll3"
        };

        /// <summary>
        /// Needs at least one subreport, because it indexes Subreports[0].
        /// </summary>
        private static string[] Locations(ReportDocument report)
        {
            return report.Database.Tables.Concat(report.Subreports[0].Database.Tables).Select(t => t.Location).ToArray();
        }

        /// <summary>
        /// The user and the passwords per server must match the ReportUserID and
        /// ReportPassword.&lt;server&gt; settings that ConnectionStringData reads.
        /// </summary>
        private static void AssertLogOn(ReportDocument report, string server, string database, string password)
        {
            Assert.Equal(new[] { "report_user", password, server, database },
                new[] { report.DatabaseLogon.UserID, report.DatabaseLogon.Password, report.DatabaseLogon.ServerName, report.DatabaseLogon.DatabaseName });
            foreach (Table table in report.Database.Tables.Concat(report.Subreports[0].Database.Tables))
            {
                // LogOnInfo returns what was last applied, so finding these values proves
                // ApplyLogOnInfo ran for this table.
                ConnectionInfo connection = table.LogOnInfo.ConnectionInfo;
                Assert.Equal(new[] { "report_user", password, server, database },
                    new[] { connection.UserID, connection.Password, connection.ServerName, connection.DatabaseName });
            }
        }

        [Fact]
        public void ConfigureCrystalReportLogsEveryTableOnToTheBranchDatabase()
        {
            // With no year or month, the table locations keep their design names and the report
            // logs on to the branch server.
            ReportDocument report = CrystalReportHelperThread.ConfigureCrystalReport(ReportPath, "{Employees.BranchId} = 3",
                new FormulaFieldModel { Company = "Elle Branch", Notes = "" }, ThreadModel);

            AssertLogOn(report, "BRANCHSRV", "Branch3", "branch-secret");
            Assert.Equal("{Employees.BranchId} = 3", report.RecordSelectionFormula);
            // Company "Elle Branch" replaces its design text. Notes "" and the unset UserName keep
            // 'Design notes' and 'Design user', and the fourth formula is left unchanged.
            Assert.Equal(new[] { "Elle Branch", "'Design user'", "'Design notes'", "Sum({Results.Net})" },
                report.DataDefinition.FormulaFields.Select(f => f.Text).ToArray());
            Assert.Equal(new[] { "Employees", "ResultNet2022", "Results202201", "TimeAttend202201", "ResultNet2022", "Results202201", "TimeAttend202201" },
                Locations(report));
        }

        [Fact]
        public void ConfigureCrystalReportReadsFromPayrollAndRetargetsByYearAndMonth()
        {
            // "2023" and "05" with true turn ResultNet into dbo.ResultNet2023, Results into
            // dbo.Results202305 and TimeAttend into dbo.TimeAttend202305, and switch the logon to
            // the payroll server; Employees keeps its location.
            ReportDocument report = CrystalReportHelperThread.ConfigureCrystalReport(ReportPath, "",
                new FormulaFieldModel { UserName = "ahmed" }, ThreadModel, "2023", "05", true);

            AssertLogOn(report, "PAYROLLSRV", "Payroll3", "payroll-secret");
            Assert.Equal("", report.RecordSelectionFormula);
            Assert.Equal("ahmed", report.DataDefinition.FormulaFields.Single(f => f.Name == CrystalReportHelperThread.FormulaUserName).Text);
            Assert.Equal(new[] { "Employees", "dbo.ResultNet2023", "dbo.Results202305", "dbo.TimeAttend202305", "dbo.ResultNet2023", "dbo.Results202305", "dbo.TimeAttend202305" },
                Locations(report));
        }

        [Fact]
        public void ConfigureCrystalReportRetargetsOnlyResultNetWithYearAlone()
        {
            // With only a year, only the yearly ResultNet table is retargeted, and the monthly
            // tables keep their design locations.
            ReportDocument report = CrystalReportHelperThread.ConfigureCrystalReport(ReportPath, "", new FormulaFieldModel(), ThreadModel, "2023");

            Assert.Equal(new[] { "Employees", "dbo.ResultNet2023", "Results202201", "TimeAttend202201", "dbo.ResultNet2023", "Results202201", "TimeAttend202201" },
                Locations(report));
        }
    }
}
