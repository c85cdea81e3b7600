/*
 * Wraps Windows registry access for reading, writing and deleting keys and values below a
 * caller-supplied root key or below HKEY_USERS. Each method opens the subkey it needs, does one
 * operation and releases that handle, while the root key passed in stays open for the caller. Most
 * errors become a null result or a silent return, so callers cannot tell a missing key from a
 * failed read or write.
 */
using System;
using Microsoft.Win32;


namespace TelvaRix
{
    public static class RFunct
    {
        #region ReadFunctions


        /// <summary>
        /// Lies die Subkeys von regGroup unter SubKey
        /// </summary>
        public static string[] ReadSubKeys(RegistryKey regGroup, string subKey)
        {
            RegistryKey tmpKeyBase = regGroup;
            // Opened read-only, so a missing path returns null, while an exception from opening
            // itself is not caught here and reaches the caller.
            RegistryKey tmpK = regGroup.OpenSubKey(subKey);
            if (tmpK == null)
                return null;

            try
            {
                return tmpK.GetSubKeyNames();
            }
            catch
            {
                return null;
            }
            finally
            {
                tmpK.Close();
            }
        }

        public static string ReadValue(RegistryKey regGroup, string subKey, string keyName)
        {
            RegistryKey tmpK = regGroup.OpenSubKey(subKey);
            if (tmpK == null)
                return null;

            try
            {
                // GetValue yields null for a missing name, so ToString throws and the catch turns
                // that case into null too.
                return tmpK.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                tmpK.Close();
            }
        }

        #endregion



        public static void WriteDWordValue(RegistryKey regGroup, string subKey, string KeyName, object Value)
        {
            // CreateSubKey creates the path if it is absent and opens it for writing. A Value that
            // cannot be stored as a 32-bit DWORD makes SetValue throw, and that is ignored.
            RegistryKey tmpKeyG = regGroup.CreateSubKey(subKey);
            if (tmpKeyG == null)
                return;
            try
            {
                tmpKeyG.SetValue(KeyName, Value, RegistryValueKind.DWord);
            }
            catch
            {
            }
            finally
            {
                tmpKeyG.Close();
            }

        }

        public static void WriteValue(RegistryKey regGroup, string subKey, string KeyName, object Value)
        {
            RegistryKey tmpKeyG = regGroup.CreateSubKey(subKey);
            if (tmpKeyG == null)
                return;
            try
            {
                // Without a kind, the registry type follows the runtime type of Value: an int
                // becomes a DWORD and a string a string value.
                tmpKeyG.SetValue(KeyName, Value);
            }
            catch
            {
            }
            finally
            {
                tmpKeyG.Close();
            }

        }



        /// <summary>
        /// Schreibt einen Wert unter HKEY_USERS
        /// </summary>
        public static void WriteValueUsers(string subKey, string KeyName, object Value)
        {
            RegistryKey tmpBase = Registry.Users;
            // Every direct subkey of HKEY_USERS is treated as a user entry and gets the value.
            string[] users = tmpBase.GetSubKeyNames();

            foreach (string user in users)
            {
                RegistryKey tmpKeyG = null;
                // A failure to create the key for one entry skips only that entry, and the loop
                // goes on with the rest.
                try
                {
                    tmpKeyG = tmpBase.CreateSubKey(user + "\\" + subKey);
                }
                catch (Exception)
                {
                }
                if (tmpKeyG == null)
                    continue;
                try
                {
                    tmpKeyG.SetValue(KeyName, Value);
                }
                catch
                {
                }
                finally
                {
                    tmpKeyG.Close();
                }
            }

        }



        /// <summary>
        /// Löscht den Subkey rekursiv
        /// </summary>
        public static void DeleteSubKeyTree(RegistryKey regGroup, string subKey, string keyName)
        {
            try
            {
                RegistryKey tmpK = regGroup;
                // The key keyName below subKey is checked first and its handle closed before
                // deleting, so a missing tree is a no-op. Any other error is swallowed.
                RegistryKey exist = tmpK.OpenSubKey(subKey + "\\" + keyName);
                if (exist != null)
                {
                    exist.Close();
                    tmpK.DeleteSubKeyTree(subKey + "\\" + keyName);
                }
            }
            catch (Exception)
            {
            }
        }


        public static void DeleteValue(RegistryKey regGroup, string subKey, string keyName)
        {
            // Opened writable because DeleteValue needs write access. A missing key returns, and a
            // missing value throws, which is ignored.
            RegistryKey tmpKeyG = regGroup.OpenSubKey(subKey, true);
            if (tmpKeyG == null)
                return;

            try
            {
                tmpKeyG.DeleteValue(keyName);
            }
            catch (Exception)
            {
            }
            finally
            {
                tmpKeyG.Close();
            }
        }


        internal static string ReadValueHKUser(string sid, string subKey, string keyName)
        {
            RegistryKey key = Registry.Users;
            RegistryKey sub = null;
            // Unlike ReadValue, exceptions while opening sid\subKey are caught and returned as
            // null.
            try
            {
                sub = key.OpenSubKey(sid + "\\" + subKey);
            }
            catch (Exception)
            {
                return null;
            }


            if (sub == null)
                return null;

            try
            {
                return sub.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                sub.Close();
            }
        }
    }
}
