/*
 * The error-recovery dialog EnvironmentExit shows: the message, and for a registered install the
 * choice to clean up and reinstall. Yes runs callcleanup (the window's InvokeCleanup, which drives
 * TelmeNix.frmMain through CleanUp on a pool thread and reports into progressBar1); showFinish,
 * called from that thread when the cleanup is done, shows the folder it cleaned and offers the
 * reinstall, or says that it did not run and offers Avsluta. Result stays Cancel
 * unless that last button is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DordeZa;

namespace TelvaRix
{
    public class CleanupWPF : Window
    {
        public delegate void delCleanup();
        public delCleanup callcleanup;
        public ProgressBar progressBar1 = new ProgressBar { Height = 20, Margin = new Thickness(10), Visibility = Visibility.Hidden };
        public BDialogResult Result = BDialogResult.Cancel;
        TextBlock message = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };
        Button btnYes = new Button { Content = "Avinstallera och installera om", Margin = new Thickness(5), Padding = new Thickness(10, 2, 10, 2) };
        Button btnNo = new Button { Content = "Avsluta", Margin = new Thickness(5), Padding = new Thickness(10, 2, 10, 2) };
        Button btnFinish = new Button { Content = "Installera", Margin = new Thickness(5), Padding = new Thickness(10, 2, 10, 2), Visibility = Visibility.Collapsed };

        public CleanupWPF()
        {
            Title = Vars.vvscaption;
            Width = 600;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(btnYes);
            buttons.Children.Add(btnNo);
            buttons.Children.Add(btnFinish);
            var root = new StackPanel();
            root.Children.Add(message);
            root.Children.Add(progressBar1);
            root.Children.Add(buttons);
            Content = root;
            btnYes.Click += (s, e) => { hideButtons(); progressBar1.Visibility = Visibility.Visible; callcleanup(); };
            btnNo.Click += (s, e) => { Result = BDialogResult.No; Close(); };
            btnFinish.Click += (s, e) => { Result = BDialogResult.Yes; Close(); };
        }

        public void Cleanup(string msg)
        {
            message.Text = msg;
        }

        public void hideButtons()
        {
            btnYes.Visibility = btnNo.Visibility = Visibility.Collapsed;
        }

        public void showFinish()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // callbackCleanup has put what the cleanup returned in IxdeRopath: the folder it
                // cleaned, or null/empty when it found no version or the CAD program or files were open
                bool done = !string.IsNullOrEmpty(Vars.IxdeRopath);
                message.Text = done ? "Rensningen är klar: " + Vars.IxdeRopath + ". Klicka på Installera för att installera " + Vars.vvscaption + " på nytt."
                    : "Rensningen kunde inte utföras: ingen installation hittades, eller CAD-programmet eller dess filer är öppna.";
                (done ? btnFinish : btnNo).Visibility = Visibility.Visible;
            }));
        }
    }
}
