using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using Common.Services;
using Common.Services.Schemas;
using Common.Services.Exceptions;

namespace App2700.Core
{
    /// <summary>
    /// Class to manage users in the Login database
    /// </summary>
    public class UserManager : IDisposable
    {
        #region Local Data

        /// <summary>
        /// The registry set is reloaded from its file at the start of each registry method, so rows
        /// written by other instances are seen.
        /// </summary>
        AppDB userDB = null;

        AppDB dataRegistryDB = null;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor, loads the user DB
        /// </summary>
        public UserManager()
        {
            // When no user file exists, the first construction creates the default admin user and
            // writes the file.
            LoadUserDB();
        }

        #endregion

        #region Private Methods

        static string EscapeFilterValue(string value)
        {
            // A single quote is doubled so the value stays one DataTable filter literal. Example:
            // O'Neil becomes O''Neil inside '…'.
            return value == null ? null : value.Replace("'", "''");
        }

        AppDB.UserDetailsRow GetUserDetails(string userName)
        {
            AppDB.UserDetailsRow[] userDetails = (AppDB.UserDetailsRow[])userDB.UserDetails.Select(string.Format("UserName = '{0}'", EscapeFilterValue(userName)));
            // Exactly one match is required. No match or duplicate names both give null.
            if (userDetails.Length == 1)
                return userDetails[0];

            return null;
        }

        void AddUser(string userName, string password, bool isAdmin)
        {
            userDB.UserDetails.AddUserDetailsRow(Guid.NewGuid().ToString(), userName, password, isAdmin);
            SaveUserDB();
        }
        
        /// <summary>
        /// Save the UserDB DataSet as an XML file to the user data folder.
        /// </summary>
        void SaveUserDB()
        {
            // IgnoreSchema writes data only. Reading back relies on the typed AppDB schema.
            userDB.WriteXml(GlobalData.UserDBFile, XmlWriteMode.IgnoreSchema);
        }

        void SaveDataRegistry()
        {
            dataRegistryDB.WriteXml(GlobalData.DataRegistryFile, XmlWriteMode.IgnoreSchema);
        }

        void LoadDataRegistry()
        {
            dataRegistryDB = new AppDB();
            // A missing file leaves the registry empty.
            if(File.Exists(GlobalData.DataRegistryFile))
                dataRegistryDB.ReadXml(GlobalData.DataRegistryFile);
        }

        /// <summary>
        /// Load the UserDB DataSet from an XML file in the user data folder
        /// </summary>
        void LoadUserDB()
        {
            userDB = new AppDB();
            if (File.Exists(GlobalData.UserDBFile))
                userDB.ReadXml(GlobalData.UserDBFile);
            else
            {
                // Add default admin user
                AddUser("Admin", Utility.Encrypt("admin", true), true);
                SaveUserDB();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Build the session information for the next session of today.
        /// </summary>
        /// <returns>Returns the next session information.</returns>
        public AppSession RetrieveNextSessionInfoToday()
        {
            LoadDataRegistry();
            AppDB.DataRegistryRow[] sortedSessions = (AppDB.DataRegistryRow[])(dataRegistryDB.DataRegistry.Select());
            if (sortedSessions.Length > 0)
            {
                // formats[0] is the current culture's short-date form of today, so the filter
                // keeps rows from midnight today onward.
                string[] formats = DateTime.Now.GetDateTimeFormats();
                AppDB.DataRegistryRow[] todaysSessions = (AppDB.DataRegistryRow[])(dataRegistryDB.DataRegistry.Select(string.Format("DateTime >= '{0}'", formats[0])));
                int lastIndex = todaysSessions.Length - 1;
                // The next id is the SessionId of the last row of today plus one, so it relies on
                // row order. For example, ids 1, 2, 3 today give 4. With no sessions today, the
                // default AppSession is returned.
                if(todaysSessions.Length > 0)
                    return new AppSession(DateTime.Now, todaysSessions[lastIndex].SessionId + 1, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            return new AppSession();
        }

        public void AddSessionToDataRegistry(AppSession sessionInfo)
        {
            LoadDataRegistry();
            // Rows are added without checking for an existing session with the same id.
            dataRegistryDB.DataRegistry.AddDataRegistryRow(sessionInfo.DateTime, sessionInfo.SessionId, sessionInfo.MeasurementMode, sessionInfo.DataFile, sessionInfo.SystemMode, sessionInfo.DeviceInfo);
            SaveDataRegistry();
        }

        public IList<AppSession> RetrieveDataLogHistory()
        {
            LoadDataRegistry();
            IList<AppSession> sessionList = new List<AppSession>();
            foreach (AppDB.DataRegistryRow row in dataRegistryDB.DataRegistry.Rows)
            {
                sessionList.Add(new AppSession(row.DateTime, row.SessionId, row.MeasurementMode, row.DataFile, row.SystemMode, row.DeviceInfo));
            }
            return sessionList;
        }

        public void RemoveSession(AppSession sessionInfo)
        {
            LoadDataRegistry();

            // Rows are matched on id and both modes in the filter, then on the exact DateTime
            // below. The data file of each matching row is deleted.
            AppDB.DataRegistryRow[] rows = (AppDB.DataRegistryRow[])dataRegistryDB.DataRegistry.Select(string.Format("SessionId = {0} and MeasurementMode = '{1}' and SystemMode = '{2}'",
                sessionInfo.SessionId, EscapeFilterValue(sessionInfo.MeasurementMode), EscapeFilterValue(sessionInfo.SystemMode)));

            if(rows.Length > 0)
            {
                foreach (AppDB.DataRegistryRow row in rows)
                {
                    if (row.DateTime == sessionInfo.DateTime)
                    {
                        dataRegistryDB.DataRegistry.RemoveDataRegistryRow(row);
                        // Delete the data file as well
                        File.Delete(Path.Combine(GlobalData.UserDataFolder, sessionInfo.DataFile));
                    }
                }                
            }
            
            // The registry is saved even when no row was removed.
            SaveDataRegistry();
        }

        /// <summary>
        /// Authenticate a user from the UserDB DataSet
        /// </summary>
        /// <param name="userName">user name to be authenticated</param>
        /// <param name="password">password to be authenticated</param>
        /// <returns>Returns the authenticated user information.</returns>
        public UserInfo AuthenticateUser(string userName, string password)
        {
            AppDB.UserDetailsRow userDetails = GetUserDetails(userName);
            string encryptedPassword = Utility.Encrypt(password, true);

            if (userDetails != null)
            {
                // An empty password marks a reset. The first password supplied after a reset
                // becomes the new one.
                if (userDetails.Password.Equals(string.Empty))
                {
                    userDetails.Password = encryptedPassword;
                    SaveUserDB();
                }
                    
                if (userDetails.Password.Equals(encryptedPassword))
                {
                    UserInfo authenticatedInfo = new UserInfo();
                    authenticatedInfo.UserId = userDetails.UserId;
                    authenticatedInfo.UserName = userDetails.UserName;
                    authenticatedInfo.IsAdminUser = userDetails.IsAdmin;

                    return authenticatedInfo;
                }

                throw new LoginException("Invalid user password.");
            }
            else
            {
                // An unknown name registers a new non-admin user. The count includes admin rows:
                // with 10 rows an 11th is still added, and at 11 the login fails.
                if (userDB.UserDetails.Rows.Count <= 10)
                {
                    AddUser(userName, encryptedPassword, false);

                    // Get the user details for the newly added user
                    userDetails = GetUserDetails(userName);

                    UserInfo authenticatedInfo = new UserInfo();
                    authenticatedInfo.UserId = userDetails.UserId;
                    authenticatedInfo.UserName = userDetails.UserName;
                    authenticatedInfo.IsNewUser = true;
                    authenticatedInfo.IsAdminUser = userDetails.IsAdmin;

                    return authenticatedInfo;
                }
                throw new LoginException("No.of users exceeded.");
            }
        }

        /// <summary>
        /// Reset passwords for the given list of users
        /// </summary>
        /// <param name="users">List of users to reset passwords</param>
        public void ResetUserPassword(IList<string> users)
        {
            foreach (string user in users)
            {
                AppDB.UserDetailsRow userDetail = GetUserDetails(user);
                if (userDetail != null)
                {
                    // Unknown names are skipped. The cleared password is set again at the next
                    // login.
                    userDetail.Password = "";
                }
            }
            SaveUserDB();
        }

        /// <summary>
        /// Change a users password
        /// </summary>
        /// <param name="userName">user name for which the password has to be changed</param>
        /// <param name="oldPassword">old password to verify</param>
        /// <param name="newPassword">new password to change to</param>
        public void ChangeUserPassword(string userName, string oldPassword, string newPassword)
        {
            AppDB.UserDetailsRow userDetail = GetUserDetails(userName);
            // An unknown user returns without error or change.
            if (userDetail != null)
            {
                string encryptedPassword = Utility.Encrypt(oldPassword, true);
                if (userDetail.Password.Equals(encryptedPassword))
                {
                    userDetail.Password = Utility.Encrypt(newPassword, true);
                    SaveUserDB();
                }
                else
                    throw new Exception("Invalid old password.");
            }
        }

        /// <summary>
        /// Delete a given list of users
        /// </summary>
        /// <param name="users">list of users to be deleted</param>
        public void DeleteUser(IList<string> users)
        {
            foreach (string user in users)
            {
                AppDB.UserDetailsRow userDetail = GetUserDetails(user);
                if (userDetail != null)
                {
                    // Unknown names are skipped, and the file is written once after the loop.
                    userDB.UserDetails.Rows.Remove(userDetail);
                }
            }
            SaveUserDB();
        }

        /// <summary>
        /// Retrieve the list of users added to the UserDB. The list does not include the admin username(s).
        /// </summary>
        /// <returns>Returns the list of users in the UserDB DataSet</returns>
        public IList<string> GetUserList()
        {
            IList<string> userList = new List<string>();
            foreach (AppDB.UserDetailsRow row in userDB.UserDetails.Rows)
            {
                if (row.IsAdmin == false)
                    userList.Add(row.UserName);
            }
            return userList;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases both data sets. Callers hold the manager in a using block, as DataManager does.
        /// </summary>
        public void Dispose()
        {
            if (userDB != null)
                userDB.Dispose();

            if (dataRegistryDB != null)
                dataRegistryDB.Dispose();
        }

        #endregion
    }
}
