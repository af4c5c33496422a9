/*
 * User account record. A new instance defaults to non-admin, non-anonymous and not new.
 */
using System.Security.Cryptography;

namespace Common.Services
{
    public class UserInfo
    {
        private bool isAnonymousUser;

        public string UserName;
        public string UserId;
        public bool IsAdminUser;
        public bool IsNewUser;

        public UserInfo()
        {
            this.IsAdminUser = false;
            this.isAnonymousUser = false;
            this.IsNewUser = false;
        }

        public bool IsAnonymousUser
        {
            get
            {
                return this.isAnonymousUser;
            }
        }

        /// <summary>
        /// Builds a fresh instance on every read with a fixed UserId, and this is the only place
        /// isAnonymousUser becomes true. Users should therefore be compared by UserId, not by
        /// reference. GlobalData.UserDataFolder names the anonymous user's folder after this id.
        /// </summary>
        public static UserInfo AnonymousUser
        {
            get
            {
                var anonymousUser = new UserInfo();
                anonymousUser.UserName = "Anonymous User";
                anonymousUser.UserId = "62d7c9ec-33eb-4b35-a34c-3f0468a09c6b";
                anonymousUser.isAnonymousUser = true;
                return anonymousUser;
            }
        }
    }
}
