/*
 * The install wizard, which App opens when no install is found (and the maintenance window opens
 * to install again after moving the licence). Its pages go into dockPanel1 one at a time: the
 * rights check (UI_Version), the CAD program and folder (UI_AcadList, or UI_NoAutoCAD when Regfun
 * finds no CAD program), registration (UI_Registera), the copy (UI_Progress), the upgrade summary
 * (UI_PreFinishSub) when an earlier licence was carried over, and UI_Finish. UI_Retry takes the
 * panel while the CAD program runs. The pages enable btn_Next themselves when they are done.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace TelvaRix
{
    public partial class MainWindow : Window
    {
        static MainWindow _view;
        int step;
        public PageViewModelBase CurrentPage;
        private delegate bool AsyncCopyfile(UI_Progress uiprogress, Dispatcher dispatcher);

        public MainWindow()
        {
            InitializeComponent();
            _view = this;
            Title = Vars.vvsdirektVersion;
            Vars.IsRepairMode = InstallMode.Install;
            Vars.acadList = new ArrayList();
            Vars.checkedIndex = new ArrayList();
            new Regfun().DoReg();
            ShowStep(0);
        }

        public static MainWindow getInstance()
        {
            return _view;
        }

        void ShowPage(UIElement page, PageViewModelBase model)
        {
            dockPanel1.Children.Clear();
            dockPanel1.Children.Add(page);
            CurrentPage = model;
        }

        void ShowStep(int s)
        {
            step = s;
            btn_Back.Visibility = border_Back.Visibility = (s == 1 || s == 2) ? Visibility.Visible : Visibility.Hidden;
            btn_Next.Visibility = border_Next.Visibility = Visibility.Visible;
            switch (s)
            {
                case 0:
                    btn_Next.IsEnabled = false;
                    ShowPage(new UI_Version(Dispatcher, btn_Next), new UI_VersionViewModel());
                    break;
                case 1:
                    btn_Next.IsEnabled = false;
                    if (Vars.acadList.Count == 0)
                    {
                        btn_Next.Visibility = border_Next.Visibility = Visibility.Hidden;
                        ShowPage(new UI_NoAutoCAD(), null);
                    }
                    else
                        ShowPage(new UI_AcadList(btn_Next), null);
                    break;
                case 2:
                    // The chosen product is the one the registration page and the copy name. The page
                    // keeps its record in the temp folder: the install folder may not exist yet, and a
                    // .sys there is an earlier install's, whose dates doRegister carries over.
                    string[] row = (string[])Vars.acadList[(int)Vars.checkedIndex[0]];
                    Vars.InstalledProductName = row[0];
                    DordeZa.GblVal.CADProductNameToInstall = row[0];
                    DordeZa.GblVal.sysfilename = System.IO.Path.GetTempPath() + Vars.eldirektfilename + ".sys";
                    ShowPage(new UI_Registera(btn_Next, false, new DordeZa.GetLicenseBL().IsNetworkAvailable()), null);
                    break;
                case 3:
                    // Going on without a key installs the evaluation.
                    LoadProgress16Sep2014();
                    break;
                default:
                    btn_Next.Visibility = border_Next.Visibility = Visibility.Hidden;
                    ShowPage(new UI_Finish(), null);
                    break;
            }
        }

        void btn_Next_Click(object sender, RoutedEventArgs e)
        {
            ShowStep(step + 1);
        }

        void btn_Back_Click(object sender, RoutedEventArgs e)
        {
            ShowStep(step - 1);
        }

        void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
            Environment.Exit(0);
        }

        /// <summary>
        /// Puts the close-the-CAD-program prompt in the panel. While the prompt is up (its Yes
        /// found the CAD program still running) it stays as it is, keeping the page it replaced.
        /// </summary>
        public void showRetry()
        {
            if (dockPanel1.Children.Count != 0 && dockPanel1.Children[0] is UI_Retry)
                return;
            UI_Retry retry = new UI_Retry();
            retry.MESSAGE = "Innan installation av " + Vars.vvscaption + " kan utföras måste \"CAD program\" stängas.";
            retry.ShowDialog(dockPanel1);
        }

        /// <summary>
        /// Shows the progress page and runs the install on a thread-pool thread; the copier posts
        /// its progress through the Dispatcher.
        /// </summary>
        public void LoadProgress16Sep2014()
        {
            step = 3;
            UI_Progress progress = new UI_Progress();
            ShowPage(progress, new UI_ProgressViewModel());
            btn_Back.Visibility = border_Back.Visibility = Visibility.Hidden;
            btn_Next.Visibility = border_Next.Visibility = Visibility.Hidden;
            btn_Cancel.IsEnabled = false;
            Cursor = Cursors.Wait;
            CopyfileLT fc = new CopyfileLT();
            AsyncCopyfile work = new AsyncCopyfile(fc.copy);
            work.BeginInvoke(progress, Dispatcher, new AsyncCallback(callback), progress);
        }

        private void callback(IAsyncResult ar)
        {
            AsyncCopyfile worker = (AsyncCopyfile)((AsyncResult)ar).AsyncDelegate;
            bool done = worker.EndInvoke(ar);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Cursor = Cursors.Arrow;
                if (!done)
                {
                    ((UI_Progress)ar.AsyncState).lbl_Progress.Content = "Installation failed";
                    btn_Cancel.IsEnabled = true;
                }
                else if (Vars.DaysLeftInfoVisible)
                {
                    step = 4;
                    btn_Next.Visibility = border_Next.Visibility = Visibility.Visible;
                    ShowPage(new UI_PreFinishSub(Dispatcher, btn_Next), null);
                }
                else
                    ShowStep(5);
            }));
        }
    }
}
