/*
 * Checks, when the control loads, whether the current user can install. A worker run tests write
 * access to the HKLM Uninstall registry key and to the root of each ready drive, and in an
 * elevated process it also tries writing dummy registry keys. Progress and errors go to the
 * txt_version rich text box. The final Vars.CanInstall value enables or disables the main window's
 * Next button. Every UI update is routed through the dispatcher passed in, because the check runs
 * off the UI thread.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TelvaRix.Class;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Collections.Generic;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_Version.xaml
    /// </summary>
    public partial class UI_Version : UserControl
    {
        /// <summary>
        /// UI thread dispatcher supplied by the creator; every text and button update from the
        /// worker is queued through it.
        /// </summary>
        private Dispatcher dispatcher;
        /// <summary>
        /// Main window's Next button; it keeps whatever state the caller gave it until
        /// CheckUserRights finishes and sets its IsEnabled to Vars.CanInstall.
        /// </summary>
        private Button MainWindow_btn_Next;

        private delegate void AsyncUIVersion();
        /// <summary>
        /// Set to the most recently constructed instance.
        /// </summary>
        private static UI_Version uiversion;

        public UI_Version(Dispatcher _dispatcher, Button btn_Next)
        {
            this.InitializeComponent();
            uiversion = this;
            dispatcher = _dispatcher;
            MainWindow_btn_Next = btn_Next;
        }


        private void UI_Version_Loaded(object sender, RoutedEventArgs e)
        {
            txt_version.Document.Blocks.Clear();

            AppendToRichTextBox(txt_version, "Kontrollerar installations rättigheter för nuvarande användare.");
            AsyncUIVersion asyncOp = new AsyncUIVersion(CheckUserRights);

            // BeginInvoke runs CheckUserRights asynchronously with no callback or state, so Loaded
            // returns at once and nothing here waits for the result.
            asyncOp.BeginInvoke(null, null);

        }
        /// <summary>
        /// Queues the change at Background priority so it can be called from the worker thread. An
        /// empty msg clears the box instead of appending. Same-priority dispatcher items run in
        /// queue order, so a clear followed by an append shows only the appended text.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, string msg)
        {
            bool isok = true;

            if (msg == string.Empty)
            {

                dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate
                {
                    richtxt.SelectAll();
                    richtxt.Selection.Text = string.Empty;
                }), null);

            }
            else
            {

                dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate
                {
                    richtxt.AppendText(Environment.NewLine + msg);
                }), null);

            }


        }
        private void SetEnableMainWindow_btn_Next(bool value)
        {
            bool isok = true;

            dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate
            {
                MainWindow_btn_Next.SetValue(Button.IsEnabledProperty, value);
            }), null);


        }

        /// <summary>
        /// Runs on the worker thread. CheckUserRightsIsCompleted stays false and CanInstall starts
        /// true until the end, when both are published and the Next button is updated.
        /// </summary>
        private void CheckUserRights()
        {
            Vars.CheckUserRightsIsCompleted = false;

            Vars.CanInstall = true;

            System.Text.StringBuilder error = new System.Text.StringBuilder();
            // Message shown only when the elevated checks below fail.
            error.AppendLine("Nuvarande användare har för låg behörighet för installation av \"" + Vars.vvscaption + "\".");
            error.AppendLine("Ändra temporärt behörighet till för användare till Administrativa rättigheter och utför installation.");
            error.AppendLine("När installationen är klar kan rättigheterna återställas till ursprunglig behörighetsnivå.");

            System.Text.StringBuilder errors = new System.Text.StringBuilder();

            bool blnRight = false;
            try
            {
                // RegistryKey.ToString gives the hive name, so the path becomes
                // HKEY_LOCAL_MACHINE\...\Uninstall. The two status lines are written whether or
                // not access was granted; only an exception skips them.
                blnRight = RegistryExt.CanWriteKey(Registry.LocalMachine.ToString() + @"\" + @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                AppendToRichTextBox(txt_version, "Skrivrättigheter till allmänna registret, egna registret");
                AppendToRichTextBox(txt_version, "Nuvarande användare (current user), lokal dator (Local Machine)");
            }
            catch (Exception e)
            {
                Vars.CanInstall = false;

                System.Windows.MessageBox.Show("Error RegistryExt.CanWriteKey " + e.Message + " " + e.StackTrace);
                AppendToRichTextBox(txt_version, "Error RegistryExt.CanWriteKey " + e.Message + " " + e.StackTrace);

            }

            List<bool> blnDrives = new List<bool>();
            System.IO.DriveInfo[] drives = DriveInfo.GetDrives();

            try
            {
                // Drives that are not ready are skipped and add no entry; an exception in any
                // check ends the loop with the entries collected so far.
                foreach (DriveInfo d in drives)
                {
                    if (d.IsReady == true)
                    {

                        blnDrives.Add(RegistryExt.hasWriteAccessToFolder(d.RootDirectory.FullName));

                    }
                }
            }

            catch (Exception e)
            {
                Vars.CanInstall = false;

                System.Windows.MessageBox.Show("Error foreach (DriveInfo d in drives) " + e.Message + " " + e.StackTrace);
                AppendToRichTextBox(txt_version, "Error foreach (DriveInfo d in drives) " + e.Message + " " + e.StackTrace);

            }
            // The check results decide CanInstall only inside an elevated process; otherwise it
            // keeps the value set at the start or by a catch block.
            if (Vars.isElevated)
            {


                if (blnRight)
                {
                    // Write access alone is not enough: a failed dummy-key write also counts as no
                    // registry right.
                    bool isok1 = RegistryExt.WriteDummyKeysToRegistry();
                    if (isok1 == false)
                    {
                        blnRight = false;
                    }
                }

                // For example, with registry access granted and two ready drives giving [true,
                // false], the else-if branch finds a false entry and CanInstall becomes false. In
                // either failure branch the empty message first clears the box, so only the error
                // text remains.
                if (blnRight == false)
                {
                    AppendToRichTextBox(txt_version, string.Empty);
                    AppendToRichTextBox(txt_version, error.ToString());
                    Vars.CanInstall = false;

                }
                else if (blnDrives.Contains(false))
                {
                    AppendToRichTextBox(txt_version, string.Empty);
                    AppendToRichTextBox(txt_version, error.ToString());
                    Vars.CanInstall = false;
                }
                else
                {

                    Vars.CanInstall = true;

                }
            }
            // The completion flag is set before the button update is queued.
            Vars.CheckUserRightsIsCompleted = true;
            SetEnableMainWindow_btn_Next(Vars.CanInstall);

        }


    }
}
