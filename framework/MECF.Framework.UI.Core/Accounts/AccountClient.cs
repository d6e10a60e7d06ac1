using MECF.Framework.Common.Account;
using Torrozo.Core.WCF;

namespace MECF.Framework.UI.Core.Accounts
{
    /// <summary>
    /// Logs the operator in and out through the RT's account service.
    /// </summary>
    public class AccountClient
    {
        private IAccountService _service;

        public IAccountService Service
        {
            get { return RtChannel.Connect(ref _service, "AccountService"); }
            set { _service = value; }
        }

        /// <summary>
        /// The logged-in account, or null.
        /// </summary>
        public Account CurrentUser { get; private set; }

        public bool Login(string user, string password)
        {
            CurrentUser = Service.Login(user, password);
            return CurrentUser != null;
        }

        public void Logoff()
        {
            if (CurrentUser != null)
                Service.Logout(CurrentUser.AccountId);
            CurrentUser = null;
        }
    }
}
