using System;
using System.IO;
using System.Windows.Forms;

namespace DordeZa
{
    public class RegisterBL
    {
        public void Serialise(string filename, string install)
        {
            IxdeRoRegistry obj = new IxdeRoRegistry();
            obj.Address = string.Empty;
            obj.Black = string.Empty;
            obj.CADProgram = string.Empty;
            obj.CompanyName = string.Empty;
            obj.DaysLeft = string.Empty;
            obj.Email = string.Empty;
            obj.Install = install;
            obj.Password = string.Empty;
            obj.Phone = string.Empty;
            obj.Registered = string.Empty;
            obj.SerialKey = string.Empty;
            obj.Use = install;
            obj.UserName = string.Empty;
            obj.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;

            GblVal.SerialiseObject<IxdeRoRegistry>(obj, filename);
        }

        public void Serialise(string filename, IxdeRoRegistry cadreg)
        {
            GblVal.SerialiseObject<IxdeRoRegistry>(cadreg, filename);
        }

        public void Serialise(string filename, string install, string backdate)
        {
            IxdeRoRegistry obj = new IxdeRoRegistry();
            obj.Address = string.Empty;
            obj.Black = string.Empty;
            obj.CADProgram = string.Empty;
            obj.CompanyName = string.Empty;
            obj.DaysLeft = string.Empty;
            obj.Email = string.Empty;
            obj.Install = install;
            obj.Password = string.Empty;
            obj.Phone = string.Empty;
            obj.Registered = string.Empty;
            obj.SerialKey = string.Empty;
            obj.Use = install;
            obj.UserName = string.Empty;
            obj.BackDate = backdate;
            obj.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;

            GblVal.SerialiseObject<IxdeRoRegistry>(obj, filename);
        }

        public void Serialise1(string filename, string address, string black, string cadprogram, string companyname, string daysleft, string email, string install,
                                    string password, string phone, string registered, string serialkey, string use, string username, string registereddate, string totaldays,
                                        string expired)
        {
            IxdeRoRegistry obj = new IxdeRoRegistry();
            obj.Address = address;
            obj.Black = black;
            obj.CADProgram = cadprogram;
            obj.CompanyName = companyname;
            obj.DaysLeft = daysleft;
            obj.Email = email;
            obj.Install = install;
            obj.Password = password;
            obj.Phone = phone;
            obj.Registered = registered;
            obj.SerialKey = serialkey;
            obj.Use = use;
            obj.UserName = username;
            obj.RegisteredDate = registereddate;
            obj.TotalDays = totaldays;
            obj.Expired = expired;
            obj.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;

            GblVal.SerialiseObject<IxdeRoRegistry>(obj, filename);
        }

        public void Serialise2(string filename, string address, string black, string cadprogram, string companyname, string daysleft, string email
                                    , string install, string password, string phone, string registered, string serialkey, string use, string username
                                    , string registereddate, string totaldays, string totaltrialdays)
        {
            IxdeRoRegistry obj = new IxdeRoRegistry();
            obj.Address = address;
            obj.Black = black;
            obj.CADProgram = cadprogram;
            obj.CompanyName = companyname;
            obj.DaysLeft = daysleft;
            obj.Email = email;
            obj.Install = install;
            obj.Password = password;
            obj.Phone = phone;
            obj.Registered = registered;
            obj.SerialKey = serialkey;
            obj.Use = use;
            obj.UserName = username;
            obj.RegisteredDate = registereddate;
            obj.TotalDays = totaldays;
            obj.TotalTrialDays = totaltrialdays;
            obj.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;

            GblVal.SerialiseObject<IxdeRoRegistry>(obj, filename);
        }

        public bool Validate(string CADProductName, string filename, ShowLTRegistrera showltreg)
        {
            GblVal.sysfilename = filename;

            DateTime now = DateTime.Now; ;
            string nowstring = now.ToString("dd-MM-yyyy");

            if (!File.Exists(filename))
            {
                // create file with the date in it
                FileInfo fileinfo = new FileInfo(filename);
                if (!fileinfo.Directory.Exists)
                    fileinfo.Directory.Create();

                Serialise(filename, GblVal.Encrypt(nowstring));

            }

            GblVal.CADProductNameToInstall = CADProductName;

            string registryloc = @"Software\IxdeRoELLT\Settings\4.24.03";

            Secure sec = new Secure();

            GblVal.SlowSpeedCutOff = "60000";

            bool finished = sec.Algorithm(sec.GetPassword(registryloc), registryloc);

            return finished;
        }

#if TRANSFER_ALGORITHM // Secure.TransferAlgorithm is in no version of Secure here; nothing calls this
        // for lt only
        public bool TranslateLicense(string OldCADProductName, string NewCADProductName, string filename)
        {
            GblVal.CADProductNameToInstall = NewCADProductName;

            string registryloc = @"Software\IxdeRoELLT\Settings\4.24.03";

            Secure sec = new Secure();

            bool finished = sec.TransferAlgorithm(registryloc, NewCADProductName, OldCADProductName, filename);

            return finished;
        }
#endif

        public void DeSerialise(string filename)
        {
            try
            {
                if (!File.Exists(filename))
                    return;

                IxdeRoRegistry cadreg = GblVal.DeserialiseObject<IxdeRoRegistry>(filename);

                if (cadreg != null)
                {
                    GblVal.IxdeRoReg = cadreg;

                    string registryloc = @"Software\" + GblVal.brandfilename + "LT" + "\\Settings\\" + "4.24.03";

                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryloc);

                    // write values to registry here
                    key.SetValue("UserName", cadreg.UserName);
                    key.SetValue("CompanyName", cadreg.CompanyName);
                    key.SetValue("SerialKey", cadreg.SerialKey);
                    key.SetValue("Email", cadreg.Email);
                    key.SetValue("Phone", cadreg.Phone);
                    key.SetValue("Address", cadreg.Address);
                    key.SetValue("Registered", cadreg.Registered);
                    key.SetValue("CADProgram", cadreg.CADProgram);
                    key.SetValue("SerialKey", cadreg.SerialKey);
                    key.SetValue("Password", cadreg.Password);

                }
            }

            catch (Exception)
            {
            }

        }

        public void DeSerialise1(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    IxdeRoRegistry cadreg = GblVal.DeserialiseObject<IxdeRoRegistry>(filename);

                    if (cadreg != null)
                    {
                        GblVal.IxdeRoReg = cadreg;

                    }
                }
            }

            catch (Exception)
            {
            }

        }

        public static void SerialiseObject<T>(T ObjectTo, string ufilename)
        {
            try
            {
                if (File.Exists(ufilename)) File.Delete(ufilename);
            }
            catch (Exception)
            {
                MessageBox.Show("Error : " + ufilename, GblVal.productname);
            }

            FileStream fs = new FileStream(ufilename, FileMode.Create);
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(fs, ObjectTo);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, GblVal.productname);
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }
        }

    }
}
