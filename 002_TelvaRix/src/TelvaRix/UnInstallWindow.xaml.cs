/*
 * Holds the uninstall window's fields, all starting empty: strings and objects as null, the row
 * index at zero and both flags false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UninstallWindow.xaml
    /// </summary>
    public partial class UnInstallWindow : Window
    {
        /// <summary>
        /// Static, so every instance of the window shares this one reference.
        /// </summary>
        static UnInstallWindow _view;
        string IxdeRoInstallationpath = null;
        string CurrentProductName = null;

        string CurrentCADProductPath = null;

        public XDocument m_manifest = null;
        System.IO.FileInfo mpsluninstFinfo = null;

        int RowIndex = 0;

        bool ControlKey = false;

        /// <summary>
        /// Static like the flag below, so every window instance shares it.
        /// </summary>
        static string lblMessage = null;

        static bool lblprogressbool = false;

        ExtendLicenseResult resultExtended = null;
    }
}
