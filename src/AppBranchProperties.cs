/*
 * Gives code running in a web request static access to the signed-in user, the selected branch and
 * related data kept in ASP.NET session state, plus a few values from application state and
 * web.config appSettings. Nothing here writes to session; each getter reads its key on demand, so
 * results reflect whatever was last stored under that key. Most user and branch properties go
 * through CurrentUser, and the branch ones through CurrentUser.SelectedBranch, so they need a
 * logged-in user with a selected branch. Most session lookups use Session?[...] and give null when
 * session state is unavailable, while the connection-string and menu properties index Session
 * directly.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Web;
using Models.Base;
using Models.Common;
using Models.ElleRelClients;
using System.Collections.Generic;
using Models.WorkFlow;

namespace ElleRel.Helper
{
    /// <summary>
    /// مجموعة خواص والدوال اللازمة للنظام
    /// </summary>
    public static class AppBranchProperties
    {
        /// <summary>
        /// The flag is read from the client of the logged-in user and is a string rather than a
        /// bool. CurrentUser is dereferenced directly, so a request with no "LoggedUser" session
        /// entry throws here.
        /// </summary>
        public static string HasWhatsAppService
        {
            get
            {
                return CurrentUser.Client.HasWhatsAppService;
            }
        }
        /// <summary>
        /// Determines whether the current user has the specified privilege.
        /// </summary>
        /// <param name="privilegeCode">The privilege code.</param>
        /// <returns></returns>
        public static bool CheckAuthorization(int privilegeCode)
        {
            // Gives false rather than throwing when nobody is logged in. Otherwise it is true only
            // if the code appears in UserPrivileges, so that list must be non-null whenever a user
            // exists.
            return CurrentUser != null && CurrentUser.UserPrivileges.Any(p => p == privilegeCode);
        }

        /// <summary>
        /// There are three outcomes: a missing label list gives a new empty LabelsNameModel, a list
        /// with no entry for the key gives null, and a match gives the first entry with that
        /// LabelKey, so callers must still check for null.
        /// </summary>
        public static LabelsNameModel GetLabelName(string key)
        {
            if (LabelsNameList != null)
                return LabelsNameList.FirstOrDefault(p => p.LabelKey == key);
            else
                return new LabelsNameModel();
        }

        public static SystemLanguageModel CurentSysLanguage
        {
            get
            {
                // The session key keeps the spelling "CurentSysLanguage". The as-cast gives null
                // when the entry is missing or of another type, as well as when session state is
                // off.
                return HttpContext.Current.Session?["CurentSysLanguage"] as SystemLanguageModel;
            }
        }
        /// <summary>
        /// Gets the Current User from session
        /// </summary>
        public static LoggedUser CurrentUser
        {
            get
            {
                // Every user- and branch-dependent property below starts here. A null result can
                // mean either that session state is unavailable for the request or that no one has
                // logged in.
                return HttpContext.Current.Session?["LoggedUser"] as LoggedUser;
            }
        }

        public static List<ConfigParameterModel> AllConfigParameters
        {
            get
            {
                return HttpContext.Current.Session?["AllConfigParameters"] as List<ConfigParameterModel>;
            }
        }

        /// <summary>
        /// ConfigKey is matched without regard to case by lowering both sides, so "MaxRows" finds
        /// "maxrows", and configKey must not be null. A missing or empty parameter list gives a new
        /// default model, but a list with no match gives null. SingleOrDefault throws if two stored
        /// keys differ only by case.
        /// </summary>
        public static ConfigParameterModel GetConfigParameter(string configKey)
        {
            if (AllConfigParameters != null && AllConfigParameters.Any())
            {
                return AllConfigParameters.SingleOrDefault(p => p.ConfigKey.ToLower() == configKey.ToLower());
            }
            return new ConfigParameterModel();
        }

        public static List<LabelsNameModel> LabelsNameList
        {
            get
            {
                // GetLabelName searches this list, which is stored under the session key
                // "LabelsName".
                return HttpContext.Current.Session?["LabelsName"] as List<LabelsNameModel>;
            }
        }

        public static List<SystemLanguageModel> SystemLanguageList
        {
            get
            {
                return HttpContext.Current.Session?["SystemLanguageList"] as List<SystemLanguageModel>;
            }
        }
        public static AlertNotification AlertNotification
        {
            get
            {
                return HttpContext.Current.Session?["AlertNotification"] as AlertNotification;
            }
        }

        public static WorkFlowNotificationModel WorkFlowNotificationList
        {
            get
            {
                // This is a single WorkFlowNotificationModel stored under "WorkFlowNotifications",
                // not a list.
                return HttpContext.Current.Session?["WorkFlowNotifications"] as WorkFlowNotificationModel;
            }
        }
        public static ConfigurationUpdateModel AppVersion
        {
            get
            {
                return HttpContext.Current.Session?["AppVersion"] as ConfigurationUpdateModel;
            }
        }
        /// <summary>
        /// IsSendMail, IsGeneralPassword, CurrentUserCode, Token and UserName all read straight
        /// from CurrentUser, so each one requires a logged-in user.
        /// </summary>
        public static bool IsSendMail
        {
            get
            {
                return CurrentUser.IsSendMail;
            }
        }
        /// <summary>
        /// Gets the General Password from session
        /// True mean The Password is general 
        /// </summary>
        public static bool IsGeneralPassword
        {
            get
            {
                return CurrentUser.IsGeneralPassword;
            }
        }
        /// <summary>
        /// Gets the current user code.
        /// </summary>
        public static int CurrentUserCode
        {
            get
            {
                return CurrentUser.UserCode;
            }
        }

        public static string Token
        {
            get
            {
                return CurrentUser.Token;
            }
        }
        
        public static string BranchCountryCode
        {
            get
            {
                // The country setting of the selected branch is upper-cased, so "ab" becomes "AB".
                // GetAppSettingByKey must return a non-null value or ToUpper throws.
                return SelectedBranch.GetAppSettingByKey(ClientKeySetting.Country).ToUpper();
            }
        }
        /// <summary>
        /// The server and database properties below, along with ClientCode and BranchNameAr, repeat
        /// the path CurrentUser.SelectedBranch. They therefore all require both a user and a
        /// selected branch.
        /// </summary>
        public static BranchModel SelectedBranch
        {
            get
            {
                return CurrentUser.SelectedBranch;
            }
        }
        /// <summary>
        /// Gets the selected branch database name.
        /// </summary>
        public static string BranchDatabaseName
        {
            get
            {
                return CurrentUser.SelectedBranch.DatabaseName;
            }
        }
        /// <summary>
        /// Gets the Selected branch log database name
        /// </summary>
        public static string BranchLogDatabaseName
        {
            get
            {
                return CurrentUser.SelectedBranch.LogDatabaseName;
            }
        }
        /// <summary>
        /// Gets the selected branch database server name.
        /// </summary>
        public static string BranchServerName
        {
            get
            {
                return CurrentUser.SelectedBranch.ServerName;
            }
        }

        public static string PayrollDataBaseName
        {
            get
            {
                return CurrentUser.SelectedBranch.PayrollDataBaseName;
            }
        }

        public static string PayrollServerName
        {
            get
            {
                return CurrentUser.SelectedBranch.PayrollServerName;
            }
        }
        public static int ClientCode
        {
            get
            {
                return CurrentUser.SelectedBranch.ClientCode;
            }
        }
        /// <summary>
        /// Gets the Id of selected Branch.
        /// </summary>
        public static int BranchId
        {
            get
            {
                // BranchId is nullable on the model, and an unset id comes back as 0 instead of
                // throwing.
                return CurrentUser.SelectedBranch.BranchId.GetValueOrDefault();

            }
        }
        public static string BranchNameAr
        {
            get
            {
                return CurrentUser.SelectedBranch.NameAr;
            }
        }
        /// <summary>
        /// Gets the User Name .
        /// </summary>
        public static string UserName
        {
            get
            {
                return CurrentUser.UserName;
            }
        }
        public static ForeignerLoggedUser CurrentForeignerLoggedUser
        {
            get
            {
                // The foreigner user and branch have their own session keys, separate from
                // LoggedUser, so the branch properties above never read them.
                return HttpContext.Current.Session?["ForeignerLoggedUser"] as ForeignerLoggedUser;
            }
        }
        public static BranchModel CurrentForeignerSelectedBranch
        {
            get
            {
                return HttpContext.Current.Session?["CurrentForeignerSelectedBranch"] as BranchModel;
            }
        }

        /// <summary>
        /// Gets current Application connection string
        /// It read from selected branch connection
        /// </summary>
        public static string BranchAppConnection
        {
            get
            {
                // Session is indexed without ?., so this throws when session state is unavailable.
                // A missing key gives null, which Convert.ToString turns into an empty string
                // rather than null; the payroll and log connections below behave the same way.
                return Convert.ToString(System.Web.HttpContext.Current.Session["BranchAppConnection"]);
            }
        }

        /// <summary>
        /// Gets current payroll connection string
        /// It read from selected branch connection
        /// </summary>
        public static string PayrollAppConnection
        {
            get
            {
                return Convert.ToString(System.Web.HttpContext.Current.Session["PayrollAppConnection"]);
            }
        }

        /// <summary>
        /// Gets current Application log connection string
        /// It read from selected branch connection
        /// </summary>
        public static string BranchLogConnection
        {
            get
            {
                return Convert.ToString(System.Web.HttpContext.Current.Session["BranchLogConnection"]);
            }
        }
        /// <summary>
        /// Gets current Application connection string
        /// from the application state
        /// </summary>
        public static string AppConnectionString
        {
            get
            {
                // This value comes from Application state, which all sessions share. The
                // per-branch connection strings above come from the user's own session instead.
                return Convert.ToString(System.Web.HttpContext.Current.Application["AppConnection"]);
            }
        }
        /// <summary>
        /// Gets the application acitve mode from web config. 
        /// </summary>
        public static string AppActiveMode
        {
            get
            {
                // The "ActiveMode" appSetting must exist, because AppSettings gives null for a
                // missing key and ToLower would then throw. The value is lower-cased, so any
                // comparison must use lower-case text.
                return System.Configuration.ConfigurationManager.AppSettings["ActiveMode"].ToLower();
            }
        }

        /// <summary>
        /// Gets the server domain name.
        /// </summary>
        public static string ServerDomainName
        {
            get
            {
                // Like AppActiveMode, the server domain, server name and database appSettings are
                // lower-cased and must be present.
                return System.Configuration.ConfigurationManager.AppSettings["ServerDomainName"].ToLower();
            }
        }
        /// <summary>
        /// Gets the server name.
        /// </summary>
        public static string AppServerName
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["ServerName"].ToLower();
            }
        }
        /// <summary>
        /// Gets the User Database name.
        /// </summary>
        public static string AppDatabaseName
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["Database"].ToLower();
            }
        }

        public static int AppSessionExpireNotificationMinutes
        {
            get
            {
                // Convert.ToInt32 turns a missing entry into 0 and throws when the stored value
                // cannot be read as an integer.
                return Convert.ToInt32(HttpContext.Current.Application["SessionExpireNotificationMinutes"]);
            }
        }

        public static Languages CurrentLanguage
        {
            get
            {
                // Only bare culture names match: "ar" in any case gives Arabic and "fr" gives
                // French. A specific culture such as "ar-SA" lowercases to "ar-sa", matches
                // neither check and falls through to English.
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower() == "ar")
                {
                    return Languages.Arabic;
                }
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower() == "fr")
                {
                    return Languages.French;
                }
                return Languages.English;
            }
        }
        public static AppSettings CurrentAppSettings
        {
            get
            {
                return HttpContext.Current.Application["AppSettings"] as AppSettings;
            }
        }

        #region "Menu"

        /// <summary>
        /// Get menu from session
        /// </summary>
        public static SystemMenuModel Menu
        {
            get
            {
                // Session is indexed directly, so this throws when session state is unavailable;
                // otherwise it gives null if no menu is stored under "menu".
                return System.Web.HttpContext.Current.Session["menu"] as SystemMenuModel;
            }
        }

        #endregion

        /// <summary>
        /// true Enable Hijri 
        /// false UnEnable Hijri
        /// </summary>
        public static bool IsHijri
        {
            get
            {
                // The result is true when the selected branch's calendar setting is "H" or "h",
                // and false for any other value.
                return SelectedBranch.GetAppSettingByKey(ClientKeySetting.DateReportTypeCalendar).ToLower() == "h";
            }
        }

        /// <summary>
        /// Gets the auditing data setting of the selected branch
        /// </summary>
        public static string AuditingDataEnabled
        {
            get
            {
                // The raw setting string is returned without being parsed to a bool, so callers
                // decide which values count as enabled.
                return SelectedBranch.GetAppSettingByKey(ClientKeySetting.AppAuditingDataEnabled);
            }
        }

    }
}
