/*
 * Exercises UserManager directly on a fresh data folder for each test, with no form. Login opens a
 * new UserManager for each attempt, so each result comes from what earlier instances left behind
 * rather than from one object's state. The tests cover logins and the user limit, then password
 * change, reset and deletion, each checked by logging in again. Finally they cover the session
 * registry, which belongs to GlobalData.CurrentUser and hands out session numbers, lists sessions
 * and removes them together with their data files.
 */
using System;
using System.IO;
using System.Linq;
using App2700.Core;
using Common.Services;
using Common.Services.Exceptions;
using Xunit;

namespace App2700.Tests
{
    /// <summary>
    /// UserManager on a temporary data folder: logins, the user limit, password and user upkeep,
    /// and the per-user session registry.
    /// </summary>
    public class UserManagerTests
    {
        public UserManagerTests()
        {
            TestSetup.NewDataFolder();
        }

        /// <summary>
        /// The manager is disposed before the result is handed back.
        /// </summary>
        static UserInfo Login(string user, string password)
        {
            using (UserManager userManager = new UserManager())
            {
                return userManager.AuthenticateUser(user, password);
            }
        }

        [Fact]
        public void DefaultAdminNewUserAndWrongPassword()
        {
            // A fresh data folder already holds the Admin account with password admin, and it is
            // not marked as new.
            UserInfo admin = Login("Admin", "admin");
            Assert.True(admin.IsAdminUser);
            Assert.False(admin.IsNewUser);

            // An unknown name is added on its first login and marked as new.
            UserInfo created = Login("chemist1", "secret1");
            Assert.True(created.IsNewUser);
            Assert.False(created.IsAdminUser);

            UserInfo again = Login("chemist1", "secret1");
            Assert.False(again.IsNewUser);
            // The second login finds the same user, who is no longer marked as new.
            Assert.Equal(created.UserId, again.UserId);

            LoginException refused = Assert.Throws<LoginException>(() => Login("chemist1", "wrong1"));
            Assert.Equal("Invalid user password.", refused.Message);
        }

        [Fact]
        public void UsersPastTheLimitAreRefused()
        {
            // Ten names, chemist0 to chemist9, are all accepted as new users.
            for (int index = 0; index < 10; index++)
            {
                Assert.True(Login("chemist" + index, "secret").IsNewUser);
            }

            // The eleventh new name is refused with the limit message.
            LoginException refused = Assert.Throws<LoginException>(() => Login("chemist10", "secret"));
            Assert.Equal("No.of users exceeded.", refused.Message);
        }

        [Fact]
        public void ChangeResetAndDeleteUsers()
        {
            Login("chemist1", "secret1");
            Login("chemist2", "secret2");

            using (UserManager userManager = new UserManager())
            {
                Assert.Equal(new[] { "chemist1", "chemist2" }, userManager.GetUserList());
                // xUnit's Throws requires exactly Exception here, not a subtype such as
                // LoginException.
                Assert.Throws<Exception>(() => userManager.ChangeUserPassword("chemist1", "wrong1", "newpass"));
                userManager.ChangeUserPassword("chemist1", "secret1", "newpass");
            }
            // After the change, the old password is refused.
            Assert.Throws<LoginException>(() => Login("chemist1", "secret1"));
            Assert.Equal("chemist1", Login("chemist1", "newpass").UserName);

            using (UserManager userManager = new UserManager())
            {
                userManager.ResetUserPassword(new[] { "chemist1" });
            }
            // After a reset the next login sets the password.
            Assert.False(Login("chemist1", "fresh1").IsNewUser);
            // Once set by that login, fresh1 keeps working.
            Assert.Equal("chemist1", Login("chemist1", "fresh1").UserName);

            using (UserManager userManager = new UserManager())
            {
                userManager.DeleteUser(new[] { "chemist2" });
                Assert.Equal(new[] { "chemist1" }, userManager.GetUserList());
            }
            // A deleted name is free again and comes back as a new user.
            Assert.True(Login("chemist2", "secret2").IsNewUser);
        }

        [Fact]
        public void SessionRegistryAddsNumbersListsAndRemoves()
        {
            // The registry belongs to the current user, so a user must be set first.
            GlobalData.CurrentUser = Login("chemist1", "secret1");

            using (UserManager userManager = new UserManager())
            {
                // Session numbers start at 1, and the next call after a session is added gives 2.
                AppSession first = userManager.RetrieveNextSessionInfoToday();
                Assert.Equal(1, first.SessionId);
                first.MeasurementMode = MeasurementMode.pH.ToString();
                first.DataFile = "session1.txt";
                first.SystemMode = SystemMode.Live.ToString();
                // Only the first session gets a data file, written so that its deletion can be
                // checked.
                File.WriteAllText(Path.Combine(GlobalData.UserDataFolder, first.DataFile), "line\r\n");
                userManager.AddSessionToDataRegistry(first);

                AppSession second = userManager.RetrieveNextSessionInfoToday();
                Assert.Equal(2, second.SessionId);
                second.MeasurementMode = MeasurementMode.DOmgl.ToString();
                second.DataFile = "session2.txt";
                second.SystemMode = SystemMode.Saved.ToString();
                userManager.AddSessionToDataRegistry(second);

                var history = userManager.RetrieveDataLogHistory();
                Assert.Equal(new[] { 1, 2 }, history.Select(s => s.SessionId));
                // The column values are the session number, the mode, the date and time, and the
                // system mode.
                Assert.Equal(new[] { "1", "pH", first.DateTime.ToString(), "Live" }, history[0].GetColumnValues());
                // Modes are listed by display name, so DOmgl appears as DO (mg/l).
                Assert.Equal("DO (mg/l)", history[1].GetColumnValues()[1]);

                // Removing a session deletes its data file and its registry entry, and the other
                // session keeps its number.
                userManager.RemoveSession(history[0]);
                Assert.False(File.Exists(Path.Combine(GlobalData.UserDataFolder, "session1.txt")));
                Assert.Equal(new[] { 2 }, userManager.RetrieveDataLogHistory().Select(s => s.SessionId));
            }

            // Each user has a registry of his own.
            GlobalData.CurrentUser = Login("chemist2", "secret2");
            using (UserManager userManager = new UserManager())
            {
                Assert.Empty(userManager.RetrieveDataLogHistory());
            }
        }
    }
}
