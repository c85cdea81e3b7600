/*
 * Licence and registration members of GblVal: the state the licence classes share, the encoding of
 * the dd-MM-yyyy dates the setup (002, Vars.Encrypt/Dycrypt) and the add-on keep in HKCU, the
 * hidden HKLM key, the .sys file and LT.config, and the .sys (BinaryFormatter) helpers.
 * The CAD host's members (acadLT_setenv, GetRegisterKey) and the licence server's (ExtendLicense,
 * updateSubscriptions) are stand-ins in stubs/CadHostEnv and stubs/LicenceServer.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;

namespace DordeZa
{
    public static partial class GblVal
    {
        /// <summary>The .sys record last read or written.</summary>
        public static IxdeRoRegistry IxdeRoReg;
        /// <summary>LT.config as ValidateLicense loaded it.</summary>
        public static XmlDocument RegConfiguration;
        public static string sysfilename;
        public static string CADProductNameToInstall;
        public static string acadltregkey;
        /// <summary>yyyy-MM-dd, set after an extension or a changed licence length.</summary>
        public static string ExpiryDate;
        /// <summary>When set, ValidateLicense shows no alert/repair dialogs.</summary>
        public static bool silent;
        public static bool Is64BitOperatingSystem = Environment.Is64BitOperatingSystem;
        public static bool LicenseExported;
        public static string IxdeRoLogFile;
        public static ElevateandExit deleElevateandExit;

        /// <summary>Reversible encoding of the stored dates (and flags): UTF-8 bytes as Base64.</summary>
        public static string Encrypt(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }

        public static string Dycrypt(string s)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(s));
        }

        public static void SerialiseObject<T>(T ObjectTo, string ufilename)
        {
            RegisterBL.SerialiseObject<T>(ObjectTo, ufilename);
        }

        public static T DeserialiseObject<T>(string ufilename)
        {
            if (!File.Exists(ufilename))
            {
                return default(T);
            }
            FileStream fs = new FileStream(ufilename, FileMode.Open);

            T objectTo = default(T);
            try
            {
                BinaryFormatter serializer = new BinaryFormatter();
                fs.Position = 0;
                objectTo = (T)serializer.Deserialize(fs);

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + exc.Message, productcaption + " " + "Licens flytt");
            }
            finally
            {
                fs.Close();
            }

            return objectTo;
        }

        public static void AppendLog(string msg)
        {
            VVSUIClass.AppendLog(msg);
        }
    }
}
