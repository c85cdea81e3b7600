/*
 * Small registry helpers that open a subkey, do one read, write or delete, and close the key
 * again. Read and write failures are absorbed, and reads return null instead of throwing.
 */
using System;
using Microsoft.Win32;

namespace psluninst
{
    public static class RFunct
    {
        /// <summary>
        /// Returns null both for a missing subkey and for an enumeration failure. Callers can't
        /// tell the two apart.
        /// </summary>
        public static string[] ReadSubKeys(RegistryKey regGroup, string subKey)
        {
            RegistryKey rk = regGroup;
            RegistryKey rk2 = regGroup.OpenSubKey(subKey);
            if (rk2 == null)
            {
                return null;
            }
            //get all sub key names
            try
            {
                return rk2.GetSubKeyNames();
            }
            catch
            {
                return null;
            }
            finally
            {
                rk2.Close();
            }
        }

        public static string ReadValue(RegistryKey regGroup, string subKey, string keyName)
        {
            RegistryKey rk2 = regGroup.OpenSubKey(subKey);
            if (rk2 == null)
            {
                return null;
            }
            try
            {
                // A missing value makes GetValue return null, so ToString throws, and the catch
                // turns that into a null result.
                return rk2.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                rk2.Close();
            }
        }

        /// <summary>
        /// Probes the key first so a missing tree is skipped. Any exception, such as access being
        /// denied, is swallowed.
        /// </summary>
        public static void DeleteSubKeyTree(RegistryKey regGroup, string subKey, string keyName)
        {
            try
            {
                RegistryKey rkSub = regGroup;
                RegistryKey rk2 = rkSub.OpenSubKey(subKey + @"\" + keyName);
                if (rk2 != null)
                {
                    rk2.Close();
                    rkSub.DeleteSubKeyTree(subKey + @"\" + keyName);
                }
            }
            catch (Exception)
            {

            }
        }

        public static void WriteValue(RegistryKey regGroup, string subKey, string KeyName, object Value)
        {
            // CreateSubKey builds any missing path, so writing can create keys that didn't exist.
            // SetValue failures are silently ignored.
            RegistryKey rk = regGroup.CreateSubKey(subKey);
            if (rk == null)
            {
                return;
            }
            try
            {
                rk.SetValue(KeyName, Value);
            }
            catch
            {
            }
            finally
            {
                rk.Close();
            }
        }
    }
}
