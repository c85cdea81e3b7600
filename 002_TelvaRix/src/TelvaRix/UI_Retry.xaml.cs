/*
 * Shows a retry prompt in place of the main window's current view and hides the Back, Next and
 * Cancel buttons and their borders while it is shown. ShowDialog must run first, because it stores
 * the dock panel, its first child and the three buttons' visibility. btnYes_Click restores all of
 * these once no process named acadlt is running, and otherwise asks MainWindow to show the retry
 * again. btnNo_Click ends the application.
 */
using System;
using System.Linq;

using System.Windows.Controls;
using System.Windows;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_Retry.xaml
    /// </summary>
    public partial class UI_Retry : UserControl
    {
        /// <summary>
        /// Copied into txtbMessage only on Loaded, so MESSAGE has to be set before the control
        /// loads.
        /// </summary>
        private string ssMessage = "";
        public UI_Retry()
        {
            InitializeComponent();
        }
        private DockPanel _dockPanel1;
        private UIElement _uielement;

        /// <summary>
        /// Saved in ShowDialog. On restore, each saved value is also applied to the matching
        /// border.
        /// </summary>
        private Visibility btn_Back_sts;
        private Visibility btn_Next_sts;
        private Visibility btn_Cancel_sts;


        public string MESSAGE
        {
            get
            {
                return ssMessage;
            }
            set
            {
                ssMessage = value;
            }
        }

      internal void ShowDialog(DockPanel dockPanel1)
      {
          _dockPanel1 = dockPanel1;
          // Only the first child is kept. If the panel was empty, _uielement stays null and Yes
          // leaves the panel empty.
          if (dockPanel1.Children.Count != 0)
              _uielement = dockPanel1.Children[0];
            _dockPanel1.Children.Clear();
            _dockPanel1.Children.Add(this);

            this.btn_Back_sts = MainWindow.getInstance().btn_Back.Visibility;
            this.btn_Next_sts = MainWindow.getInstance().btn_Next.Visibility;
            this.btn_Cancel_sts = MainWindow.getInstance().btn_Cancel.Visibility;
            MainWindow.getInstance().btn_Back.Visibility = System.Windows.Visibility.Hidden;
            MainWindow.getInstance().border_Back.Visibility = System.Windows.Visibility.Hidden;
            MainWindow.getInstance().btn_Next.Visibility = System.Windows.Visibility.Hidden;
            MainWindow.getInstance().border_Next.Visibility = System.Windows.Visibility.Hidden;
            MainWindow.getInstance().btn_Cancel.Visibility = System.Windows.Visibility.Hidden;
            MainWindow.getInstance().border_Exit.Visibility= System.Windows.Visibility.Hidden;
        }
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            // Adds an uninstall progress view to the uninstall window's grid at row 0, column 1,
            // then ends the process immediately with exit code 0.
            UnInstallWindow UIMain = UnInstallWindow.getInstance();
            UI_UnInstallProgress UII = new UI_UnInstallProgress();
            UIMain.gridMain.Children.Add(UII);
            UII.SetValue(Grid.RowProperty, 0);
            UII.SetValue(Grid.ColumnProperty, 1);
            System.Environment.Exit(0);
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            // Names are lowercased before comparing, so a process named "AcadLT" also matches.
            var process = System.Diagnostics.Process.GetProcesses().Where(p => p.ProcessName.ToLower() == "acadlt").ToArray();

            if (process.Length == 0)
            {
                _dockPanel1.Children.Clear();
                if (_uielement != null)
                    _dockPanel1.Children.Add(_uielement);


                MainWindow.getInstance().btn_Back.Visibility = this.btn_Back_sts;
                MainWindow.getInstance().border_Back.Visibility = this.btn_Back_sts;
                MainWindow.getInstance().btn_Next.Visibility = this.btn_Next_sts;
                MainWindow.getInstance().border_Next.Visibility = this.btn_Next_sts;
                MainWindow.getInstance().btn_Cancel.Visibility = this.btn_Cancel_sts;
                MainWindow.getInstance().border_Exit.Visibility = this.btn_Cancel_sts;
            }
            else
            {

                MainWindow.getInstance().showRetry();
            }
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            txtbMessage.Text = ssMessage;

        }
    }
}
