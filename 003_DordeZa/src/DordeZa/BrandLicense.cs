using System;
using System.Management;
using Microsoft.Win32;

namespace DordeZa
{
    /// <summary>
    /// Machine identifiers sent with a registration, and the installed CAD product. The product-key
    /// check (ValidateLicense) is the licence server's: stubs/LicenceServer/BrandLicense.Key.cs.
    /// </summary>
    public partial class BrandLicense
    {
        public string GetMACAddress()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            string MACAddress = string.Empty;
            foreach (ManagementObject mo in moc)
            {
                if (MACAddress.Equals(string.Empty))
                {
                    if (Convert.ToBoolean(mo["IPEnabled"])) MACAddress = mo["MacAddress"].ToString();
                    mo.Dispose();
                }
                MACAddress = MACAddress.Replace(":", string.Empty);
            }
            return MACAddress;
        }

        public string GetHardDiskSerial()
        {
            string drive = "Win32_DiskDrive";
            string property = "SerialNumber";
            string result = "";
            ManagementClass mc = new ManagementClass(drive);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[property].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>The CAD product the setup installed into (HKCU CADProgram, written by 002).</summary>
        public string GetInstalledProductName()
        {
            return RFunct.ReadValue(Registry.CurrentUser, GblVal.HKEY_CURRENT_USER_SETTINGS, "CADProgram");
        }
    }
}
