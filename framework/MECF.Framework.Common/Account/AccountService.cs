using System.ServiceModel;

namespace MECF.Framework.Common.Account
{
    /// <summary>
    /// A logged-in operator.
    /// </summary>
    public class Account
    {
        public string AccountId { get; set; }
        public string Role { get; set; }
    }

    [ServiceContract]
    public interface IAccountService
    {
        /// <summary>
        /// The account when user and password match one the RT holds, else null.
        /// </summary>
        [OperationContract]
        Account Login(string user, string password);

        [OperationContract]
        void Logout(string user);
    }
}
