/*
 * STAND-IN for the licence server's side of DordeZa.GblVal (extending a licence, refreshing the
 * subscriptions of a serial, reading a vendor .lic file for an offline extension; 002's maintenance
 * window calls ExtendLicenseOffline). The server and the .lic format are not in this source. It
 * ALWAYS REFUSES: no extension, no days, no subscriptions. Compiled into DordeZa by 003_DordeZa/DordeZa.csproj.
 */
using System.Windows.Forms;

namespace DordeZa
{
    public static partial class GblVal
    {
        public static bool ExtendLicense(Form owner, ref int status)
        {
            return false;
        }

        public static bool ExtendLicense(ref int status)
        {
            return false;
        }

        public static bool ExtendLicenseOffline(string licFile)
        {
            return false;
        }

        public static void updateSubscriptions(string serial)
        {
        }
    }
}
