using System;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace Common.Services
{
  /// <summary>
  /// Utility function library
  /// </summary>
  public static class Utility
  {
    #region Common Methods

    /// <summary>
    /// This method splits the incoming message on 'space' and creates an array of strings and returns this to the called
    /// If the message argument passed is 'null' or empty string then 'null' is returned
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public static string[] ParseMessage(string message)
    {
      if (string.IsNullOrEmpty(message))
      {
        return null;
      }

      // Trailing commas, spaces and carriage returns are trimmed first, then the message is split
      // on commas. For example "7.01,pH, \r" gives ["7.01","pH"].
      var str = message.TrimEnd(new char[] { ',', ' ', '\r' });
      return str.Split(new char[] { ',' });
    }

    /// <summary>
    /// This method coverts a string in float and returns
    /// If passed string is empty or 'null' then zero value is returned to the caller
    /// </summary>
    /// <param name="inputData"></param>
    /// <returns></returns>
    public static float GetFloatValue(string inputData)
    {
      var floatValue = 0.0F;
      // TryParse leaves 0 on failure, so unparsable input cannot be told apart from "0". Parsing
      // uses the current culture.
      Single.TryParse(inputData, out floatValue);

      return floatValue;
    }

    /// <summary>
    /// This method converts a string into an integer and returns to the called.
    /// If the passed value is an empty string or null, the zero value is returned to the called
    /// </summary>
    /// <param name="inputData"></param>
    /// <returns></returns>
    public static int GetIntValue(string inputData)
    {
      var intValue = 0;
      // TryParse leaves 0 on failure, including overflow, so bad input reads as 0.
      int.TryParse(inputData, out intValue);

      return intValue;
    }

    /// <summary>
    /// This method return the string passed to it after removing leading and trailing spaces.
    /// If a Null string is passed then 'Null' is returned (Even though the type specified is
    /// string so one has to careful with passing and assignments
    /// </summary>
    /// <param name="inputData"></param>
    /// <returns></returns>
    public static string GetStringValue(string inputData)
    {
      if (inputData == null)
      {
        return null;
      }
      else
      {
        return inputData.Trim();
      }
    }

    public static DateTime GetDateTimeValue(string date, string time)
    {
      // Date and time are joined with one space before parsing.
      return GetDateTimeValue(date + " " + time);
    }

    public static DateTime GetDateTimeValue(string dateTime)
    {
      // Any parse failure, including null, returns the current time instead of throwing.
      try
      {
        return DateTime.Parse(dateTime);
      }
      catch
      {
        return DateTime.Now;
      }
    }

    /// <summary>
    /// Only the DO modes get custom names. Other modes show their enum name.
    /// </summary>
    public static string GetMeasurementModeDisplayName(MeasurementMode mode)
    {
      if (mode == MeasurementMode.DOmgl)
      {
        return "DO (mg/l)";
      }
      else if (mode == MeasurementMode.DOPercent)
      {
        return "DO (%)";
      }

      return mode.ToString();
    }

    public static string GetCalibrationModeDisplayName(CalibrationMode mode)
    {
      if (mode == CalibrationMode.DOmgl)
      {
        return "DO (mg/l)";
      }
      else if (mode == CalibrationMode.DOPercent)
      {
        return "DO (%)";
      }

      return mode.ToString();
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and throws on null, empty or unknown names.
    /// </summary>
    public static MeasurementMode GetMeasurementMode(string modeString)
    {
      var mode = MeasurementMode.None;

      mode = (MeasurementMode)Enum.Parse(typeof(MeasurementMode), modeString);

      return mode;
    }

    /// <summary>
    /// Encrypt and Decrypt must be called with the same useHashing flag and SecurityKey. With
    /// hashing, the key is the 16-byte MD5 digest. Without it, the UTF-8 key bytes must be a length
    /// TripleDES accepts, or setting Key throws.
    /// </summary>
    public static string Encrypt(string toEncrypt, bool useHashing)
    {
      byte[] keyArray;
      var toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

      if (useHashing)
      {
        var hasher = new MD5CryptoServiceProvider();
        keyArray = hasher.ComputeHash(Encoding.UTF8.GetBytes(GlobalData.SecurityKey));
        hasher.Clear();
      }
      else
      {
        keyArray = Encoding.UTF8.GetBytes(GlobalData.SecurityKey);
      }

      var tdes = new TripleDESCryptoServiceProvider();
      tdes.Key = keyArray;
      tdes.Mode = CipherMode.ECB;
      tdes.Padding = PaddingMode.PKCS7;

      var cTransform = tdes.CreateEncryptor();
      var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
      tdes.Clear();
      return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static string Decrypt(string cipherString, bool useHashing)
    {
      byte[] keyArray;
      // Input must be Base64 produced by Encrypt. A key or useHashing that differs from the one
      // used in Encrypt makes the padding check fail and throw.
      var toEncryptArray = Convert.FromBase64String(cipherString);

      if (useHashing)
      {
        var hasher = new MD5CryptoServiceProvider();
        keyArray = hasher.ComputeHash(Encoding.UTF8.GetBytes(GlobalData.SecurityKey));
        hasher.Clear();
      }
      else
      {
        keyArray = Encoding.UTF8.GetBytes(GlobalData.SecurityKey);
      }

      //set the secret key for the tripleDES algorithm
      var tdes = new TripleDESCryptoServiceProvider();
      tdes.Key = keyArray;
      tdes.Mode = CipherMode.ECB;
      tdes.Padding = PaddingMode.PKCS7;

      var cTransform = tdes.CreateDecryptor();
      var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
      tdes.Clear();

      return Encoding.UTF8.GetString(resultArray);
    }


    /// <summary>
    /// Model matching ignores case and accepts names with or without a space. An unknown model
    /// gives an empty list, and null throws.
    /// </summary>
    public static List<MeasurementMode> GetMeasurementModesSupported(string meterModel)
    {
      var list = new List<MeasurementMode>();
      switch (meterModel.ToUpper())
      {
        case "PC 2700":
        case "PC2700":
          list.Add(MeasurementMode.pH);
          list.Add(MeasurementMode.mV);
          list.Add(MeasurementMode.Ion);
          list.Add(MeasurementMode.Conductivity);
          list.Add(MeasurementMode.TDS);
          list.Add(MeasurementMode.Salinity);
          list.Add(MeasurementMode.Resistivity);
          break;
        case "PH 2700":
        case "PH2700":
          list.Add(MeasurementMode.pH);
          list.Add(MeasurementMode.mV);
          break;
        case "ION 2700":
        case "ION2700":
          list.Add(MeasurementMode.pH);
          list.Add(MeasurementMode.mV);
          list.Add(MeasurementMode.Ion);
          break;
        case "CON 2700":
        case "CON2700":
          list.Add(MeasurementMode.Conductivity);
          list.Add(MeasurementMode.TDS);
          list.Add(MeasurementMode.Salinity);
          list.Add(MeasurementMode.Resistivity);
          break;
        case "DO 2700":
        case "DO2700":
          list.Add(MeasurementMode.DOmgl);
          list.Add(MeasurementMode.DOPercent);
          break;
        default:
          break;
      }
      return list;
    }

    public static bool IsValidPassword(string password)
    {
      // Accepts 5 to 10 characters inclusive, with no character rules.
      if (string.IsNullOrEmpty(password) || password.Length < 5 || password.Length > 10)
      {
        return false;
      }

      return true;
    }

    public static bool IsValidUserName(string userName)
    {
      // Accepts 5 to 20 characters.
      if (string.IsNullOrEmpty(userName) || userName.Length < 5 || userName.Length > 20 ||
        userName.StartsWith(" ") || userName.EndsWith(" "))
      {
        return false;
      }

      // Only ASCII letters and digits may appear.
      var regex = new Regex(@"^[a-zA-Z0-9]*$");

      return regex.IsMatch(userName);
    }
    #endregion // Methods
  }
}
