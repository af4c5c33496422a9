/*
 * Process-wide static state holds the current user, data folders, the logging flag, the session,
 * serial settings and the connected meter.
 */
using System;
using System.IO;

namespace Common.Services
{
    public static class GlobalData
    {
        private static DeviceData meterInfo;

        public static UserInfo CurrentUser;
        public static string SystemDataFolder;
        public static string UserDBFile;
        public static string ErrorLogFolder;
        public static bool EnableDataLogging;

        public static AppSession SessionData;
        public static string CommPortToUse;
        public static string BaudRateToUse;
        public static string SampleInterval;
       
        public static String SecurityKey;

        /// <summary>
        /// Setting MeterInfo copies the meter's raw ReceivedData into SessionData.DeviceInfo, or an
        /// empty string when the meter is cleared. If SessionData is still null the copy is skipped
        /// and never replayed, so SessionData should be assigned first.
        /// </summary>
        public static DeviceData MeterInfo
        {
            get
            {
                return meterInfo;
            }
            set
            {
                meterInfo = value;
                if (SessionData != null)
                {
                    if (meterInfo != null)
                    {
                        SessionData.DeviceInfo = meterInfo.ReceivedData;
                    }
                    else
                    {
                        SessionData.DeviceInfo = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Needs SystemDataFolder and CurrentUser to be set. Each read creates the folder named
        /// after UserId if it is missing, so reading DataRegistryFile has that side effect too.
        /// </summary>
        public static string UserDataFolder
        {
            get
            {
                string folder = Path.Combine(SystemDataFolder, CurrentUser.UserId);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                return folder;
            }
        }

        public static string DataRegistryFile
        {
            get
            {
                return Path.Combine(UserDataFolder, "DataRegistry.xml");
            }
        }
    }
}
