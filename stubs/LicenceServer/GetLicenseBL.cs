/*
 * STAND-IN for the client of the vendor's licence web service (its protocol is not in this source).
 * It ALWAYS REFUSES: no product key, no licence days, no registration date, no export. Only the
 * availability checks are real: IsNetworkAvailable asks the OS, IsAddressAvailable tries a TCP
 * connection to the address in the appSettings key "LicenceServer" of the running program
 * (host:port), which defaults to this machine (127.0.0.1:80).
 * Compiled into DordeZa by 003_DordeZa/DordeZa.csproj.
 */
using System;
using System.Configuration;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DordeZa
{
    public class GetLicenseBL
    {
        public string ProductKey = string.Empty;
        public string SaveAuthCodeResult = "false";
        public string ErrorLog = string.Empty;

        public bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        public bool IsAddressAvailable()
        {
            string address = ConfigurationManager.AppSettings["LicenceServer"] ?? "127.0.0.1:80";
            string[] hostport = address.Split(':');
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    return client.ConnectAsync(hostport[0], hostport.Length > 1 ? Convert.ToInt32(hostport[1]) : 80).Wait(2000) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string gettotaldays(string serial) { return "0"; }
        public string getdaysleft(string serial) { return "0"; }
        public string getlicensetype(string serial) { return "0"; }
        public string getminregdate(string serial) { return string.Empty; }
        public string getUpgradedSerialKey4xy(string serial) { return string.Empty; }
        public string export(string serial) { return "0"; }

        public bool GetAuthCode(string company, string email, string phone, string address, string product, string user, string hddSerial, string serial, string mac)
        {
            return GetAuthCode(company, email, phone, address, product, user, hddSerial, serial, mac, string.Empty);
        }

        public bool GetAuthCode(string company, string email, string phone, string address, string product, string user, string hddSerial, string serial, string mac, string version)
        {
            ProductKey = string.Empty;
            ErrorLog = "licence server stand-in: refused";
            return false;
        }

        public bool SaveAuthCode(string company, string email, string phone, string address, string product, string user, string hddSerial, string serial, string mac, string productKey)
        {
            return SaveAuthCode(company, email, phone, address, product, user, hddSerial, serial, mac, productKey, string.Empty);
        }

        public bool SaveAuthCode(string company, string email, string phone, string address, string product, string user, string hddSerial, string serial, string mac, string productKey, string version)
        {
            SaveAuthCodeResult = "false";
            ErrorLog = "licence server stand-in: refused";
            return false;
        }
    }
}
