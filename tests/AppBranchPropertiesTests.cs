/*
 * Checks that AppBranchProperties reads the user, branch, connection and list values from the
 * current Session and Application, and checks its lookups, settings and language. Each test starts
 * from SessionContext.Start and stores only the values it needs. SignIn puts one sample LoggedUser
 * in Session["LoggedUser"]. The results cover the edge cases: missing lists, keys that are not
 * found, keys in different case and a null branch id.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web;
using Models.Base;
using Models.Common;
using Models.ElleRelClients;
using Models.WorkFlow;
using Xunit;

namespace ElleRel.Helper.Tests
{
    public class AppBranchPropertiesTests
    {
        /// <summary>
        /// The calendar parameter becomes the branch's DateReportTypeCalendar setting, which
        /// IsHijri is tested against. The user is returned so that a test can change it after
        /// storing it.
        /// </summary>
        private static LoggedUser SignIn(HttpContext context, string calendar = "H")
        {
            LoggedUser user = new LoggedUser
            {
                UserCode = 7,
                UserName = "ahmed",
                Token = "token-7",
                IsSendMail = true,
                IsGeneralPassword = true,
                UserPrivileges = new List<int> { 101, 205 },
                Client = new ClientModel { HasWhatsAppService = "1" },
                SelectedBranch = new BranchModel
                {
                    BranchId = 3,
                    ClientCode = 46,
                    NameAr = "الرياض",
                    ServerName = "BRANCHSRV",
                    DatabaseName = "Branch3",
                    LogDatabaseName = "Branch3Log",
                    PayrollServerName = "PAYROLLSRV",
                    PayrollDataBaseName = "Payroll3",
                    AppSettings = new Dictionary<ClientKeySetting, string>
                    {
                        { ClientKeySetting.Country, "sa" },
                        { ClientKeySetting.DateReportTypeCalendar, calendar },
                        { ClientKeySetting.AppAuditingDataEnabled, "true" }
                    }
                }
            };
            context.Session["LoggedUser"] = user;
            return user;
        }

        [Fact]
        public void UserAndBranchContextComesFromSessionAndApplication()
        {
            // Every Session and Application key is filled so that each property can be compared
            // with the object or text stored under its key.
            HttpContext context = SessionContext.Start();
            LoggedUser user = SignIn(context);
            context.Session["ForeignerLoggedUser"] = new ForeignerLoggedUser();
            context.Session["CurrentForeignerSelectedBranch"] = new BranchModel();
            context.Session["BranchAppConnection"] = "branch-connection";
            context.Session["PayrollAppConnection"] = "payroll-connection";
            context.Session["BranchLogConnection"] = "log-connection";
            context.Session["menu"] = new SystemMenuModel();
            context.Session["AlertNotification"] = new AlertNotification();
            context.Session["WorkFlowNotifications"] = new WorkFlowNotificationModel();
            context.Session["AppVersion"] = new ConfigurationUpdateModel();
            context.Session["SystemLanguageList"] = new List<SystemLanguageModel>();
            context.Session["CurentSysLanguage"] = new SystemLanguageModel();
            context.Application["AppConnection"] = "app-connection";
            // Stored as the string "15" while the expected value is the int 15, so the property
            // converts the value.
            context.Application["SessionExpireNotificationMinutes"] = "15";
            context.Application["AppSettings"] = new AppSettings();

            Assert.Same(user, AppBranchProperties.CurrentUser);
            Assert.Equal("ahmed", AppBranchProperties.UserName);
            Assert.Equal(7, AppBranchProperties.CurrentUserCode);
            Assert.Equal("token-7", AppBranchProperties.Token);
            Assert.True(AppBranchProperties.IsSendMail);
            Assert.True(AppBranchProperties.IsGeneralPassword);
            Assert.Equal("1", AppBranchProperties.HasWhatsAppService);
            Assert.Same(user.SelectedBranch, AppBranchProperties.SelectedBranch);
            Assert.Equal("Branch3", AppBranchProperties.BranchDatabaseName);
            Assert.Equal("Branch3Log", AppBranchProperties.BranchLogDatabaseName);
            Assert.Equal("BRANCHSRV", AppBranchProperties.BranchServerName);
            Assert.Equal("PAYROLLSRV", AppBranchProperties.PayrollServerName);
            Assert.Equal("Payroll3", AppBranchProperties.PayrollDataBaseName);
            Assert.Equal(46, AppBranchProperties.ClientCode);
            Assert.Equal(3, AppBranchProperties.BranchId);
            Assert.Equal("الرياض", AppBranchProperties.BranchNameAr);
            // Assert.Same checks that these properties return the stored objects themselves, not
            // copies.
            Assert.Same(context.Session["ForeignerLoggedUser"], AppBranchProperties.CurrentForeignerLoggedUser);
            Assert.Same(context.Session["CurrentForeignerSelectedBranch"], AppBranchProperties.CurrentForeignerSelectedBranch);
            Assert.Equal("branch-connection", AppBranchProperties.BranchAppConnection);
            Assert.Equal("payroll-connection", AppBranchProperties.PayrollAppConnection);
            Assert.Equal("log-connection", AppBranchProperties.BranchLogConnection);
            Assert.Equal("app-connection", AppBranchProperties.AppConnectionString);
            Assert.Equal(15, AppBranchProperties.AppSessionExpireNotificationMinutes);
            Assert.Same(context.Application["AppSettings"], AppBranchProperties.CurrentAppSettings);
            Assert.Same(context.Session["menu"], AppBranchProperties.Menu);
            Assert.Same(context.Session["AlertNotification"], AppBranchProperties.AlertNotification);
            Assert.Same(context.Session["WorkFlowNotifications"], AppBranchProperties.WorkFlowNotificationList);
            Assert.Same(context.Session["AppVersion"], AppBranchProperties.AppVersion);
            Assert.Same(context.Session["SystemLanguageList"], AppBranchProperties.SystemLanguageList);
            Assert.Same(context.Session["CurentSysLanguage"], AppBranchProperties.CurentSysLanguage);
        }

        [Fact]
        public void BranchWithoutIdGivesZero()
        {
            // Changes the user after it is stored; this works because, as Assert.Same shows in the
            // first test, Session gives back the same LoggedUser object.
            SignIn(SessionContext.Start()).SelectedBranch.BranchId = null;

            // A null BranchId is read as 0.
            Assert.Equal(0, AppBranchProperties.BranchId);
        }

        [Fact]
        public void CheckAuthorizationNeedsTheSignedInUsersPrivilege()
        {
            HttpContext context = SessionContext.Start();
            // Before SignIn there is no LoggedUser, and CheckAuthorization gives false instead of
            // failing.
            Assert.False(AppBranchProperties.CheckAuthorization(101));

            SignIn(context);
            Assert.True(AppBranchProperties.CheckAuthorization(205));
            // 300 is not among the privileges 101 and 205.
            Assert.False(AppBranchProperties.CheckAuthorization(300));
        }

        [Fact]
        public void GetLabelNameFindsTheKeyInTheLabelList()
        {
            HttpContext context = SessionContext.Start();
            // With no LabelsName list, GetLabelName still returns an object whose LabelName is
            // null.
            Assert.Null(AppBranchProperties.GetLabelName("Save").LabelName);

            context.Session["LabelsName"] = new List<LabelsNameModel> { new LabelsNameModel { LabelKey = "Save", LabelName = "حفظ" } };
            Assert.Equal("حفظ", AppBranchProperties.GetLabelName("Save").LabelName);
            // With a list present but no matching key, the result is null itself, so callers must
            // handle both shapes.
            Assert.Null(AppBranchProperties.GetLabelName("Delete"));
        }

        [Fact]
        public void GetConfigParameterComparesKeysWithoutCase()
        {
            HttpContext context = SessionContext.Start();
            Assert.Null(AppBranchProperties.GetConfigParameter("MaxLoan").ConfigValue);

            context.Session["AllConfigParameters"] = new List<ConfigParameterModel> { new ConfigParameterModel { ConfigKey = "MaxLoan", ConfigValue = "5000" } };
            // "MAXLOAN" finds the entry stored as "MaxLoan".
            Assert.Equal("5000", AppBranchProperties.GetConfigParameter("MAXLOAN").ConfigValue);
            Assert.Null(AppBranchProperties.GetConfigParameter("MinLoan"));
        }

        [Fact]
        public void BranchSettingsComeFromTheSelectedBranch()
        {
            // A lower-case "h" still counts as Hijri, and "sa" comes back as "SA".
            SignIn(SessionContext.Start(), "h");
            Assert.True(AppBranchProperties.IsHijri);
            Assert.Equal("SA", AppBranchProperties.BranchCountryCode);
            Assert.Equal("true", AppBranchProperties.AuditingDataEnabled);

            // Any calendar other than h or H, here "G", gives false.
            SignIn(SessionContext.Start(), "G");
            Assert.False(AppBranchProperties.IsHijri);
        }

        [Fact]
        public void WebConfigSettingsAreLowerCased()
        {
            // Nothing is stored in Session or Application, so these values come from outside the
            // request; every expected value is lower case.
            SessionContext.Start();

            Assert.Equal("production", AppBranchProperties.AppActiveMode);
            Assert.Equal("hr.example.local", AppBranchProperties.ServerDomainName);
            Assert.Equal("appserver", AppBranchProperties.AppServerName);
            Assert.Equal("ellerelapp", AppBranchProperties.AppDatabaseName);
        }

        [Theory]
        [InlineData("ar", Languages.Arabic)]
        [InlineData("fr", Languages.French)]
        [InlineData("ar-SA", Languages.English)]
        public void CurrentLanguageFollowsTheThreadCulture(string culture, Languages language)
        {
            // The culture is set on the test thread and restored in finally, so later tests on the
            // same thread see the culture they started with.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                Assert.Equal(language, AppBranchProperties.CurrentLanguage);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
