// Stand-in for the Crystal Reports engine, which no package registry serves and which cannot run
// here. It renders nothing: ReportDocument.Load reads a plain XML report definition, and the
// document keeps the logons, table locations, formula texts and selection formula applied to it.
//
// <Report>
//   <Table Name="Employees" Location="Employees" />
//   <Formula Name="Company" Text="'Design'" />
//   <Subreport>
//     <Table Name="Results" Location="Results" />
//   </Subreport>
// </Report>
using System.Collections.Generic;
using System.Xml.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
    }

    public class TableLogOnInfo
    {
        public string TableName { get; set; } = "";
        public ConnectionInfo ConnectionInfo { get; set; }
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        public Database Database { get; } = new Database();
        public DataDefinition DataDefinition { get; } = new DataDefinition();
        public Subreports Subreports { get; } = new Subreports();
        public string RecordSelectionFormula { get; set; }
        /// <summary>
        /// The logon given to SetDatabaseLogon.
        /// </summary>
        public ConnectionInfo DatabaseLogon { get; private set; }

        public void Load(string filename)
        {
            Read(XElement.Load(filename));
        }

        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            DatabaseLogon = new ConnectionInfo { UserID = user, Password = password, ServerName = server, DatabaseName = database };
        }

        private void Read(XElement report)
        {
            RecordSelectionFormula = (string)report.Attribute("SelectionFormula") ?? "";
            foreach (XElement table in report.Elements("Table"))
            {
                Database.Tables.Add(new Table((string)table.Attribute("Name"), (string)table.Attribute("Location")));
            }
            foreach (XElement formula in report.Elements("Formula"))
            {
                DataDefinition.FormulaFields.Add(new FormulaFieldDefinition { Name = (string)formula.Attribute("Name"), Text = (string)formula.Attribute("Text") });
            }
            foreach (XElement subreport in report.Elements("Subreport"))
            {
                ReportDocument document = new ReportDocument();
                document.Read(subreport);
                Subreports.Add(document);
            }
        }
    }

    public class Database
    {
        public List<Table> Tables { get; } = new List<Table>();
    }

    public class Table
    {
        private TableLogOnInfo appliedLogOnInfo;

        public Table(string name, string location)
        {
            Name = name;
            Location = location;
            appliedLogOnInfo = new TableLogOnInfo { TableName = name };
        }

        public string Name { get; }
        public string Location { get; set; }

        /// <summary>
        /// A copy of the logon last applied; changing it changes nothing until ApplyLogOnInfo.
        /// </summary>
        public TableLogOnInfo LogOnInfo
        {
            get { return new TableLogOnInfo { TableName = appliedLogOnInfo.TableName, ConnectionInfo = appliedLogOnInfo.ConnectionInfo }; }
        }

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            appliedLogOnInfo = logOnInfo;
        }
    }

    public class DataDefinition
    {
        public List<FormulaFieldDefinition> FormulaFields { get; } = new List<FormulaFieldDefinition>();
    }

    public class FormulaFieldDefinition
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class Subreports : List<ReportDocument>
    {
    }
}
