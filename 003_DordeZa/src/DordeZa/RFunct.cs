/*
 * Wraps Microsoft.Win32 registry calls so that callers get null or a silent no-op instead of an
 * exception. The read methods open the key read-only and return null for a missing key, a missing
 * value or any failure. The write methods create the key path if needed and swallow errors.
 * ReadValueHKUser does the same read inside one user's hive under HKEY_USERS, which is keyed by
 * that user's SID.
 */
using System;
using System.Management;
using Microsoft.Win32;

namespace DordeZa
{
    public static class RFunct
    {
        /// <summary>
        /// ReadSubKeys
        /// Avläs nycklar underordnade ett angivet nyckelvärde vid angiven valfri plats i registret.
        /// </summary>
        public static String[] ReadSubKeys(RegistryKey regGroup, String subKey)
        {
            RegistryKey group = regGroup;
            // OpenSubKey with one argument opens the key read-only. It returns null when the path
            // does not exist.
            RegistryKey readFromSubKey = regGroup.OpenSubKey(subKey);

            if (readFromSubKey is null)
                return null;
            try
            {
                // Any failure also returns null, so a caller cannot tell a missing key from an
                // unreadable one.
                return readFromSubKey.GetSubKeyNames();
            }
            catch
            {
                return null;
            }
            finally
            {
                readFromSubKey.Close();
            }
        }

        /// <summary>
        /// ReadValue. Läs valfri nyckel i registret.
        /// </summary>
        public static String ReadValue(RegistryKey regGroup, String subKey, String keyName)
        {
            RegistryKey readFromSubKey = regGroup.OpenSubKey(subKey);

            if (readFromSubKey == null)
                return null;
            try
            {
                // GetValue returns null for a missing value, and calling ToString on it throws.
                // The catch turns that into null. A DWord value of 1 comes back as "1".
                return readFromSubKey.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                readFromSubKey.Close();
            }
        }

        /// <summary>
        /// Skriver dword-nyckel i valfri nyckel i registret.
        /// </summary>
        public static void WriteDWordValue(RegistryKey regGroup, String subKey, String KeyName, Object Value)
        {
            // CreateSubKey opens the key for writing, creating it and any missing parent keys
            // along the way.
            RegistryKey CreateSubKey = regGroup.CreateSubKey(subKey);

            if (CreateSubKey == null)
                return;
            try
            {
                // With DWord kind, Value must convert to a 32-bit integer. A value like "abc"
                // throws, the catch swallows it, and nothing is written.
                CreateSubKey.SetValue(KeyName, Value, RegistryValueKind.DWord);
            }
            catch
            { return; }
            finally
            { CreateSubKey.Close(); }
        }

        /// <summary>
        /// Skrivningsfält i valfri nyckel i registret
        /// </summary>
        public static void WriteValue(RegistryKey regGroup, String subKey, String KeyName, Object Value)
        {
            RegistryKey CreateSubKey = regGroup.CreateSubKey(subKey);

            if (CreateSubKey == null)
                return;
            try
            {
                // Without a kind, SetValue picks one from the runtime type: int becomes DWord,
                // string becomes String, string[] becomes MultiString and byte[] becomes Binary.
                CreateSubKey.SetValue(KeyName, Value);
            }
            catch
            { return; }
            finally
            { CreateSubKey.Close(); }
        }

        /// <summary>
        /// Tar bort valfri nyckel i registret med tillhörande undernycklar.
        /// </summary>
        public static void DeleteSubKeyTree(RegistryKey regGroup, String subKey, String keyName)
        {
            try
            {
                RegistryKey group = regGroup;
                // The key's existence is checked first because DeleteSubKeyTree throws when the
                // path is missing. Any other failure, such as access denied, is swallowed.
                RegistryKey subKeyTree = group.OpenSubKey(subKey + @"\" + keyName);
                if (subKeyTree != null)
                {
                    subKeyTree.Close();
                    group.DeleteSubKeyTree(subKey + @"\" + keyName);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ReadValueHKUser. Läs en valfri nyckel i hiven ägt av en inloggad användare.
        /// </summary>
        /// <param name="sid">String (Security IDentifier)</param>
        /// <param name="subKey">Sökväg i registret</param>
        /// <param name="keyName">Namnet på nyckeln</param>
        internal static String ReadValueHKUser(String sid, String subKey, String keyName)
        {
            // A user's hive appears under HKEY_USERS, named by the SID, only while that user's
            // profile is loaded.
            RegistryKey group = Registry.Users;

            RegistryKey readFromSubKey = null;

            try
            {
                // Opening can throw, for example on access denied. That case is treated the same
                // as a missing key.
                readFromSubKey = group.OpenSubKey(sid + @"\" + subKey);
            }
            catch (Exception)
            {
                return null;
            }
            if (readFromSubKey == null)
            {
                return null;
            }
            try
            {
                return readFromSubKey.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                readFromSubKey.Close();
            }
        }
    }

}
