using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Management;

namespace TelvaRix
{
    public static class RFunct
    {
        internal static string[] ReadSubKeysHKUser(string sid, string subKey)
        {

            RegistryKey regGroup = Registry.Users;

            RegistryKey key = null;

            try
            {
                key = regGroup.OpenSubKey(sid + "\\" + subKey);
            }
            catch (Exception ex)
            {

                return new string[0];
            }


            if (key == null)
                return new string[0];

            try
            {
                return key.GetSubKeyNames();
            }
            catch
            {
                return new string[0];
            }
            finally
            {
                key.Close();
            }
        }

        public static string[] ReadSubKeys(RegistryKey regGroup, string subKey)
        {


            RegistryKey key = regGroup;
            RegistryKey surkey = regGroup.OpenSubKey(subKey);

            if (surkey == null)
                return null;
            try
            {
                return surkey.GetSubKeyNames();
            }
            catch
            {
                return null;
            }
            finally
            {
                surkey.Close();
            }

        }

        public static string ReadValue(RegistryKey regGroup, string subKey, string keyName)
        {

            RegistryKey key = regGroup.OpenSubKey(subKey);
            if (key == null)
                return null;
            try
            {
                return key.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                key.Close();
            }
        }

        public static void WriteDWordValue(RegistryKey regGroup, string subKey, string KeyName, Object Value)
        {

            RegistryKey key = regGroup.CreateSubKey(subKey);

            if (key == null)
                return;
            try
            {
                key.SetValue(KeyName, Value, RegistryValueKind.DWord);
            }
            catch
            {
            }
            finally
            {
                key.Close();
            }
        }

        public static void WriteValue(RegistryKey regGroup, string subKey, string KeyName, Object Value)
        {
            RegistryKey key = regGroup.CreateSubKey(subKey);

            if (key == null)
                return;
            try
            {
                key.SetValue(KeyName, Value);
            }
            catch
            {
            }
            finally
            {
                key.Close();
            }
        }


        public static void WriteValueUsers(string subKey, string KeyName, Object Value)
        {


            RegistryKey regGroup = Registry.Users;
            var sids = regGroup.GetSubKeyNames();

            foreach (var sid in sids)
            {
                RegistryKey key = null;
                try
                {
                    key = regGroup.CreateSubKey(sid + "\\" + subKey);
                }
                catch (Exception ex)
                {

                    continue;
                }

                if (key == null)
                    continue;
                try
                {
                    key.SetValue(KeyName, Value);
                }
                catch
                {
                }
                finally
                {
                    key.Close();
                }
            }
        }

        public static void DeleteSubKeyTree(RegistryKey regGroup, string subKey, string keyName)
        {
            try
            {
                RegistryKey key = regGroup;
                RegistryKey surkey = key.OpenSubKey(subKey + "\\" + keyName);

                if (surkey != null)
                {
                    surkey.Close();
                    key.DeleteSubKeyTree(subKey + "\\" + keyName);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void DeleteValue(RegistryKey regGroup, string subKey, string keyName)
        {
            RegistryKey key = regGroup.OpenSubKey(subKey, true);

            if (key == null)
                return;
            try
            {
                key.DeleteValue(keyName);
            }
            catch
            {
            }
            finally
            {
                key.Close();
            }
        }
        internal static string ReadValueHKUser(string sid, string subKey, string keyName)
        {

            RegistryKey regGroup = Registry.Users;

            RegistryKey user = null;

            try
            {
                user = regGroup.OpenSubKey(sid + "\\" + subKey);
            }
            catch (Exception ex)
            {

                return null;
            }

            if (user == null)
                return null;

            try
            {
                return user.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                user.Close();
            }
        }
    }
}
