/*
 * Builds and shows a Swedish summary after an upgrade install, based on license data in Vars. When
 * the control loads, it clears the rich text box and starts SetInformation through the delegate's
 * BeginInvoke. SetInformation builds the full message in a StringBuilder, then AppendToRichTextBox
 * posts it to the dispatcher from the constructor so the box is written on that dispatcher's
 * thread. Vars.DaysLeftInfoVisible picks between a message with the new key and days left, and a
 * message about the 30-day evaluation period.
 */
using System;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using DordeZa;

namespace TelvaRix
{
    public partial class UI_PreFinishSub : UserControl
    {
        /// <summary>
        /// Static, so it holds only the most recently constructed instance; each constructor call
        /// overwrites it.
        /// </summary>
        static UI_PreFinishSub uiversion;
        /// <summary>
        /// Dispatcher for every UI write in this class, because SetInformation does not run through
        /// the dispatcher itself.
        /// </summary>
        Dispatcher dispatcher;
        /// <summary>
        /// The host window's Next button, passed in by the constructor;
        /// SetEnableMainWindow_btn_Next sets its IsEnabled through the dispatcher.
        /// </summary>
        Button MainWindow_btn_Next;

        public UI_PreFinishSub(Dispatcher _dispatcher, Button btn_Next)
        {
            this.InitializeComponent();
            uiversion = this;
            dispatcher = _dispatcher;
            MainWindow_btn_Next = btn_Next;
        }

        private void UI_PreFinishSub_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing comes first because AppendToRichTextBox only adds text, so loading the
            // control again would otherwise repeat the message.
            txt_version.Document.Blocks.Clear();
            AsyncUIVersion _async = new AsyncUIVersion(SetInformation);
            // There is no callback and no EndInvoke, so nothing waits for SetInformation or
            // observes an exception it throws.
            _async.BeginInvoke(null,null);
        }
        /// <summary>
        /// An empty msg clears the box instead of appending. Any other msg is added after a
        /// newline, so the first message starts on a new line. Both cases are queued at Background
        /// priority and run later, in order, on the dispatcher thread.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, string msg)
        {
            bool dispFlag = true;
            if (msg == string.Empty)
                dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
                {
                    richtxt.SelectAll();
                    richtxt.Selection.Text = string.Empty;
                }), null);
            else
            {
                dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
                {
                    richtxt.AppendText(Environment.NewLine + msg);
                }), null);
            }
        }
        private void SetEnableMainWindow_btn_Next(Boolean value)
        {
            bool dispFlag = true;
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
            {
                MainWindow_btn_Next.SetValue(UserControl.IsEnabledProperty, value);
            }), null);
        }
        /// <summary>
        /// Parameterless delegate matching SetInformation, so the Loaded handler can start it with
        /// BeginInvoke.
        /// </summary>
        private delegate void AsyncUIVersion();
        void SetInformation()
        {
            StringBuilder sb = new StringBuilder();
            if (Vars.DaysLeftInfoVisible)
            {
                sb.AppendLine("Installation av uppgraderingen är nu genomförd.");
                if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    // The key is split on '-' and its second part is read as an integer, so
                    // "A-2150-B" gives 2150 and is shown as version 2. The bounds are exclusive,
                    // so 2000, 3000 or 4000 match neither branch and no old-key line is written. A
                    // key with no dash or a non-numeric second part makes this line throw.
                    if (Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) > 2000 && Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) < 3000)
                    {
                        // Only when the old key equals the new key does Vars.CopiedFrom, if set,
                        // give the version shown.
                        if (Vars.SerialKey2xy == Vars.SerialKey4xy)
                        {
                            if (!string.IsNullOrEmpty(Vars.CopiedFrom))
                                sb.AppendLine("Er licensnyckel ver " + Vars.CopiedFrom + " är inaktiverad.");
                            else
                                sb.AppendLine("Er licensnyckel ver 2. är inaktiverad.");
                        }
                        else
                            sb.AppendLine("Er licensnyckel ver 2. är inaktiverad.");
                        sb.AppendLine(Vars.SerialKey2xy);
                    }
                    else if (Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) > 3000 && Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) < 4000)
                    {
                        if (Vars.SerialKey2xy == Vars.SerialKey4xy)
                        {
                            if (!string.IsNullOrEmpty(Vars.CopiedFrom))
                                sb.AppendLine("Er licensnyckel ver " + Vars.CopiedFrom + " är inaktiverad.");
                            else
                                sb.AppendLine("Er licensnyckel ver 3. är inaktiverad.");
                        }
                        else
                            sb.AppendLine("Er licensnyckel ver 3. är inaktiverad.");
                        sb.AppendLine(Vars.SerialKey2xy);
                    }
                }
                else
                {
                    // Key 1 is read only when key 2 is empty, so at most one old key is reported.
                    if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                    {
                        sb.AppendLine("Er licensnyckel ver 1. är inaktiverad.");
                        sb.AppendLine(Vars.SerialKey1xy);
                    }
                }
                sb.AppendLine(string.Empty);
                sb.AppendLine("Detta är er nya licensnyckel ver 4.");
                sb.AppendLine(Vars.SerialKey4xy);
                GetLicenseBL getlicensebl = new GetLicenseBL();
                // Both branches add the same days-left line, which is always computed from key 4.
                // Only the key passed to getlicensetype differs: key 1 if set, otherwise key 2.
                if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                {
                    int ltype = Convert.ToInt32(getlicensebl.getlicensetype(Vars.SerialKey1xy));
                    sb.AppendLine(string.Empty);
                    string Daysleft = getlicensebl.getdaysleft(Vars.SerialKey4xy);
                    sb.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + Daysleft + " dagar kvar på innevarande licensperiod.");
                    
                }
                else
                {
                    int ltype = Convert.ToInt32(getlicensebl.getlicensetype(Vars.SerialKey2xy));
                    sb.AppendLine(string.Empty);
                    string Daysleft = getlicensebl.getdaysleft(Vars.SerialKey4xy);
                    sb.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + Daysleft + " dagar kvar på innevarande licensperiod.");
                }
            }
            else
            {
                sb.AppendLine("Installation av uppgraderingen är nu genomförd.");
                if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    if (Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) > 2000 && Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) < 3000)
                    {
                        sb.AppendLine("Er licensnyckel ver 2.");
                        sb.AppendLine(Vars.SerialKey2xy);
                        sb.AppendLine(string.Empty);
                        sb.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        sb.AppendLine("Och måste därför uppgraderas.");
                    }
                    else if (Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) > 3000 && Convert.ToInt32(Vars.SerialKey2xy.Split(new char[] { '-' })[1]) < 4000)
                    {
                        sb.AppendLine("Er licensnyckel ver 3.");
                        sb.AppendLine(Vars.SerialKey2xy);
                        sb.AppendLine(string.Empty);
                        sb.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        sb.AppendLine("Och måste därför uppgraderas.");
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                    {
                        sb.AppendLine("Er licensnyckel ver 1.");
                        sb.AppendLine(Vars.SerialKey1xy);
                        sb.AppendLine(string.Empty);
                        sb.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        sb.AppendLine("Och måste därför uppgraderas.");
                    }
                }
                // These evaluation and contact lines are added whenever DaysLeftInfoVisible is
                // false, even if no old key was found.
                sb.AppendLine("Utvärderingsperiod om 30 dagar är aktiverad.");
                sb.AppendLine(string.Empty);
                sb.AppendLine("Uppgradering kan endast ske till hyrlicens.");
                sb.AppendLine("Kontakta er återförsäljare eller IxdeRo");
                sb.AppendLine("info@vendor.example");
            }

            // The whole message goes out in one call, so the box is updated by a single dispatcher
            // post.
            AppendToRichTextBox(txt_version,sb.ToString());
        }
    }
}
