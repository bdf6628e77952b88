using System.Collections.Generic;
using Models.ElleRelClients;

namespace Models.Base
{
    /// <summary>
    /// The signed-in user, kept in Session["LoggedUser"] by the application's sign-in
    /// </summary>
    public class LoggedUser
    {
        public int UserCode { get; set; }
        public string UserName { get; set; }
        public string Token { get; set; }
        public bool IsSendMail { get; set; }
        /// <summary>
        /// True mean The Password is general
        /// </summary>
        public bool IsGeneralPassword { get; set; }
        /// <summary>
        /// The privilege codes granted to the user
        /// </summary>
        public List<int> UserPrivileges { get; set; }
        public ClientModel Client { get; set; }
        public BranchModel SelectedBranch { get; set; }
    }
}
