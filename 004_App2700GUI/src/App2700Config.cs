/*
 * Reads settings from the appSettings section of the application configuration file, with the
 * boolean one parsed from text. Setting CommPort, BaudRate or SampleInterval first copies the
 * value into GlobalData, then passes it to UpdateAppSetting, which writes the file and reloads the
 * cached section.
 */
using Common.Services;
using System.Configuration;

namespace App2700.GUI
{
    /// <summary>
    /// Getters read the application configuration file; the setters of CommPort, BaudRate and
    /// SampleInterval write to GlobalData and save the value in that file.
    /// </summary>
    public static class App2700Config
    {
        /// <summary>
        /// Specification of the port that is to be used in the appconfig file
        /// </summary>
        public static string CommPort
        {
            get
            {
                // A missing key makes the indexer return null, so ToString throws instead of
                // returning an empty value.
                return ConfigurationManager.AppSettings["CommPort"].ToString();
            }
            set
            {
                // GlobalData changes before the file write, so it keeps the new value even if
                // saving throws.
                GlobalData.CommPortToUse = value;
                UpdateAppSetting("CommPort", value);
            }
        }

        public static string BaudRate
        {
            get
            {
                return ConfigurationManager.AppSettings["BaudRate"].ToString();
            }
            set
            {
                GlobalData.BaudRateToUse = value;
                UpdateAppSetting("BaudRate", value);
            }
        }

        public static string SampleInterval
        {
            get
            {
                return ConfigurationManager.AppSettings["SampleInterval"].ToString();
            }
            set
            {
                GlobalData.SampleInterval = value;
                UpdateAppSetting("SampleInterval", value);
            }
        }

        public static string SecurityKey
        {
            get
            {
                return ConfigurationManager.AppSettings["SecurityKey"].ToString();
            }
        }

        public static bool EnableDataLogging
        {
            get
            {
                // bool.Parse accepts only "true" or "false", ignoring case and surrounding
                // whitespace; any other text throws FormatException.
                return bool.Parse(ConfigurationManager.AppSettings["EnableDataLogging"].ToString());
            }
        }

        private static void UpdateAppSetting(string key, string value)
        {
            var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var settings = configFile.AppSettings.Settings;
            // The key must already exist in the file; otherwise the indexer yields null.
            settings[key].Value = value;
            configFile.Save(ConfigurationSaveMode.Full);
            // Without this refresh, the getters would keep returning the cached values until
            // restart.
            ConfigurationManager.RefreshSection(configFile
                                 .AppSettings.SectionInformation.Name);
        }
    }
}
