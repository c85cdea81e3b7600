/*
 * Code-behind for an uninstall progress view that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_UnInstallProgress.xaml
    /// </summary>
    public partial class UI_UnInstallProgress : UserControl
    {
        public UI_UnInstallProgress()
        {
            InitializeComponent();
        }
    }
}
