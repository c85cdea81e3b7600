/*
 * Shared state of the cleanup: the product tables Form1_Load fills from the machine's Uninstall
 * key, the product (filename) and installed version being cleaned, the CAD product key of that
 * install, and the two flags UnInstallWindow's checks set before the cleanup may delete anything.
 */
using System.Collections;

namespace TelmeNix
{
    public static class GblVal
    {
        public static bool IsSelnonia, IsPatrik, SearchPathFound;
        /// <summary>Set by UnInstallWindow.CheckCADIsInOpen and CheckFilesIsInOpen.</summary>
        public static bool IsCADClosed, IsFilesClosed;
        public static Hashtable Guids, Productversion, Productcaption, ProductCaptionFolder, Registryvariable, Menugroupname;
        public static string filename, selectedVersion, RegistryKey;
        public static string caption = TelvaRix.Vars.vvscaption;
        /// <summary>Put first in the CAD search paths the cleanup rewrites; empty adds nothing.</summary>
        public static string pslpath = "";
    }
}
