/*
 * Runs one request through the ASP.NET pipeline inside this process and prints the response on the
 * console. Main makes a separate application domain for the site folder and calls ProcessRequest
 * on the Program instance living there. SignInHandler handles the request: it first fills Session
 * and Application with a sample signed-in user, a selected branch, labels, config parameters and
 * connection strings. It then writes one line for each value that AppBranchProperties reads back
 * from them, so the output shows the helper working against a real request context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Models.Base;
using Models.Common;
using Models.ElleRelClients;

namespace ElleRel.Helper.Example
{
    /// <summary>
    /// Runs one request to signin.axd through the ASP.NET pipeline of the site folder, in process
    /// </summary>
    public class Program : MarshalByRefObject
    {
        /// <summary>
        /// Program derives from MarshalByRefObject so that the host returned below is a proxy, and
        /// this call runs inside the new domain.
        /// </summary>
        public static void Main()
        {
            // Trimming the trailing separator makes GetDirectoryName return the parent folder: a
            // base directory of "/site/bin/" becomes "/site/bin" and then "/site". The program's
            // own folder is then the site's bin folder, where the new domain looks for this
            // assembly.
            string siteDir = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // Creates the hosting domain with virtual root "/" mapped to siteDir and returns a
            // Program instance created in that domain.
            Program host = (Program)ApplicationHost.CreateApplicationHost(typeof(Program), "/", siteDir);
            host.ProcessRequest("signin.axd");
        }

        /// <summary>
        /// Runs in the hosting domain, because HttpRuntime needs the domain that
        /// CreateApplicationHost configured.
        /// </summary>
        public void ProcessRequest(string page)
        {
            // The page path is relative to the virtual root, the query string is empty, and the
            // response body is written to Console.Out.
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", Console.Out));
            // Flushes so that the whole response is on the console before Main returns.
            Console.Out.Flush();
        }
    }

    /// <summary>
    /// Does the sign-in's part: keeps a sample user with its selected branch in Session and the
    /// application values in Application, then writes what AppBranchProperties gives for them
    /// </summary>
    public class SignInHandler : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// False makes the pipeline create a new handler for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// IRequiresSessionState gives this handler a writable Session. The Session and Application
        /// values must be stored before the reads below, because AppBranchProperties takes them
        /// from the current request.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            // Privileges 101 and 205 drive the CheckAuthorization lines at the end: the tests
            // expect true for 205 and false for 300. The branch settings feed IsHijri (from "H"),
            // BranchCountryCode (the tests expect "sa" as "SA") and AuditingDataEnabled.
            context.Session["LoggedUser"] = new LoggedUser
            {
                UserCode = 7,
                UserName = "ahmed",
                Token = "token-7",
                UserPrivileges = new List<int> { 101, 205 },
                Client = new ClientModel { HasWhatsAppService = "1" },
                SelectedBranch = new BranchModel
                {
                    BranchId = 3,
                    ClientCode = 46,
                    NameAr = "فرع الرياض",
                    ServerName = "BRANCHSRV",
                    DatabaseName = "Branch3",
                    LogDatabaseName = "Branch3Log",
                    PayrollServerName = "PAYROLLSRV",
                    PayrollDataBaseName = "Payroll3",
                    AppSettings = new Dictionary<ClientKeySetting, string>
                    {
                        { ClientKeySetting.Country, "sa" },
                        { ClientKeySetting.DateReportTypeCalendar, "H" },
                        { ClientKeySetting.AppAuditingDataEnabled, "true" }
                    }
                }
            };
            // GetLabelName("Save") below finds this entry. For a key that is not in the list, the
            // tests show GetLabelName returning null, so reading LabelName would throw.
            context.Session["LabelsName"] = new List<LabelsNameModel> { new LabelsNameModel { LabelKey = "Save", LabelName = "Save" } };
            // Stored as "MaxLoan" but looked up below as "maxloan"; the tests expect config keys
            // to match without regard to case.
            context.Session["AllConfigParameters"] = new List<ConfigParameterModel> { new ConfigParameterModel { ConfigKey = "MaxLoan", ConfigValue = "5000" } };
            context.Session["BranchAppConnection"] = "Data Source=BRANCHSRV;Initial Catalog=Branch3";
            context.Application["AppConnection"] = "Data Source=APPSERVER;Initial Catalog=ElleRelApp";
            // Stored here as an int; the tests store the string "15" and still expect 15 from
            // AppSessionExpireNotificationMinutes.
            context.Application["SessionExpireNotificationMinutes"] = 15;

            HttpResponse response = context.Response;
            response.Write("UserName: " + AppBranchProperties.UserName + "\n");
            response.Write("CurrentUserCode: " + AppBranchProperties.CurrentUserCode + "\n");
            response.Write("HasWhatsAppService: " + AppBranchProperties.HasWhatsAppService + "\n");
            response.Write("BranchId: " + AppBranchProperties.BranchId + "\n");
            response.Write("BranchNameAr: " + AppBranchProperties.BranchNameAr + "\n");
            response.Write("BranchServerName: " + AppBranchProperties.BranchServerName + "\n");
            response.Write("BranchDatabaseName: " + AppBranchProperties.BranchDatabaseName + "\n");
            response.Write("PayrollServerName: " + AppBranchProperties.PayrollServerName + "\n");
            response.Write("PayrollDataBaseName: " + AppBranchProperties.PayrollDataBaseName + "\n");
            response.Write("BranchCountryCode: " + AppBranchProperties.BranchCountryCode + "\n");
            response.Write("IsHijri: " + AppBranchProperties.IsHijri + "\n");
            response.Write("AuditingDataEnabled: " + AppBranchProperties.AuditingDataEnabled + "\n");
            response.Write("Label Save: " + AppBranchProperties.GetLabelName("Save").LabelName + "\n");
            response.Write("Config maxloan: " + AppBranchProperties.GetConfigParameter("maxloan").ConfigValue + "\n");
            response.Write("BranchAppConnection: " + AppBranchProperties.BranchAppConnection + "\n");
            response.Write("AppConnectionString: " + AppBranchProperties.AppConnectionString + "\n");
            response.Write("AppSessionExpireNotificationMinutes: " + AppBranchProperties.AppSessionExpireNotificationMinutes + "\n");
            // AppActiveMode and AppDatabaseName are not set by this handler; the tests expect them
            // as lower-cased text that comes from outside the request.
            response.Write("AppActiveMode: " + AppBranchProperties.AppActiveMode + "\n");
            response.Write("AppDatabaseName: " + AppBranchProperties.AppDatabaseName + "\n");
            // The tests show CurrentLanguage following the thread's current culture, not anything
            // stored in Session.
            response.Write("CurrentLanguage: " + AppBranchProperties.CurrentLanguage + "\n");
            response.Write("CheckAuthorization(205): " + AppBranchProperties.CheckAuthorization(205) + "\n");
            response.Write("CheckAuthorization(300): " + AppBranchProperties.CheckAuthorization(300) + "\n");
        }
    }
}
