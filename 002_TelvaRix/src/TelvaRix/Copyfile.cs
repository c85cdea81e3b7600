/*
 * Installs a plugin into the CAD programs chosen earlier. copy prepares the install folder held in
 * Vars.IxdeRopath, widens its access rule through folderControl, and extracts a fixed list of
 * embedded resources into it. Then, for every index in Vars.checkedIndex, it writes a loader Lisp
 * file for that program, adds a load call to the program's startup Lisp, copies helper binaries
 * into the program folder and rewrites brandui.exe.config. The readRes family each copy one
 * manifest resource into a file, deleting the old file first, and differ in the resource name
 * prefix and in how the destination is given. After the loop, copy writes a .in list of the chosen
 * programs and doRegister writes uninstall and first-install values to the registry. Progress goes
 * to the UI through the dispatcher that copy stores in a field.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml;
using System.Linq;
using System.Security.Principal;
using System.Security.AccessControl;

using TelvaRix.Class;
using System.Threading;
using System.Windows.Media.Effects;
using System.Windows.Documents;


namespace TelvaRix
{
    /// <summary>
    /// Keeps two pieces of state for one copy run: the dispatcher that every UI helper posts
    /// through, and the isProgeCAD flag that the per-program loop sets and doRegister reads
    /// afterwards.
    /// </summary>
    public class Copyfile
    {
        /// <summary>
        /// Assigned only at the start of copy. Every UI helper calls BeginInvoke on it, so calling
        /// a helper before copy has set it throws a NullReferenceException.
        /// </summary>
        private System.Windows.Threading.Dispatcher dispatcher;

        /// <summary>
        /// Returns true once an allow rule granting FullControl, inherited by both files and
        /// subfolders, has been written to the folder's access list. It first tries the built-in
        /// Users group. If building or applying that rule throws, it retries with the world
        /// (Everyone) SID on the same DirectorySecurity object. A failure to read the access list,
        /// or a failure in the retry, shows the message and stack trace in a message box and
        /// returns false. copy reacts to false by ending the process.
        /// </summary>
        public static bool folderControl(string directoryPath)
        {
            bool returnValue = false;
            try
            {
                // GetAccessControl throws if the folder does not exist, and the outer catch turns
                // that into false. This is why copy creates the folder before calling this method.
                DirectoryInfo dInfo = new DirectoryInfo(directoryPath);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                try
                {
                    SecurityIdentifier securityIdentifierBuitIn = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                    FileSystemAccessRule fileSystemAccessRuleBuiltIn = new FileSystemAccessRule(securityIdentifierBuitIn,
                                                                                    FileSystemRights.FullControl,
                                                                                    InheritanceFlags.ObjectInherit |
                                                                                    InheritanceFlags.ContainerInherit,
                                                                                    PropagationFlags.None,
                                                                                    AccessControlType.Allow);
                    // SetAccessRule removes any existing entries with the same SID and allow/deny
                    // type and then adds this rule, so running the install again replaces the
                    // earlier Users rule instead of stacking copies of it.
                    dSecurity.SetAccessRule(fileSystemAccessRuleBuiltIn);
                    dInfo.SetAccessControl(dSecurity);
                }
                catch (Exception)
                {
                    // Reached when the Users rule could not be built or written. dSecurity may
                    // still hold the Users rule added before the failed write, so the Everyone
                    // rule is added to that same object and both go out in the second
                    // SetAccessControl call.
                    SecurityIdentifier securityIdentifierEveryone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    FileSystemAccessRule fileSystemAccessRuleEveryone = new FileSystemAccessRule(securityIdentifierEveryone,
                                                                                    FileSystemRights.FullControl,                                                                                    
                                                                                    InheritanceFlags.ObjectInherit |
                                                                                    InheritanceFlags.ContainerInherit,
                                                                                    PropagationFlags.None,
                                                                                    AccessControlType.Allow);
                    dSecurity.SetAccessRule(fileSystemAccessRuleEveryone);                   
                    dInfo.SetAccessControl(dSecurity);
                }
                // Reached only when one of the two SetAccessControl calls completed without
                // throwing.
                returnValue = true;

            }
            catch (Exception ex)
            {
                // Adds the inner exception's message when there is one, so the box shows the
                // underlying cause as well as the wrapper.
                if(ex.InnerException ==null)
                    MessageBox.Show(ex.Message + " " + ex.StackTrace, Vars.vvsdirektVersion);
                else
                    MessageBox.Show(ex.Message + " " + ex.StackTrace +" "+ ex.InnerException.Message, Vars.vvsdirektVersion);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Set for each entry in copy's per-program loop, so by the time doRegister reads it, it
        /// reflects only the last entry processed. Its only reader is doRegister's log line.
        /// </summary>
        private bool isProgeCAD = false;

        /// <summary>
        /// Posts the label change to the dispatcher at Background priority and returns at once. The
        /// label is touched only on the dispatcher's thread, which is why copy can call this from
        /// short-lived worker threads.
        /// </summary>
        private void UpdateProgress(System.Windows.Controls.Label progressLabel, string msg)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new System.Threading.SendOrPostCallback(delegate
                                        {
                                            progressLabel.SetValue(System.Windows.Controls.Label.ContentProperty, msg);
                                        }), null);
        }

        /// <summary>
        /// Sets the bar's Maximum on the dispatcher thread. copy's own progress values are
        /// percentages from 0 to 100, which fit the ProgressBar default maximum of 100 without
        /// calling this.
        /// </summary>
        private void SetProgressBarMax(System.Windows.Controls.ProgressBar progressbar, int length)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new System.Threading.SendOrPostCallback(delegate
                                        {
                                            progressbar.SetValue(System.Windows.Controls.Primitives.RangeBase.MaximumProperty, length);
                                        }), null);
        }

        /// <summary>
        /// An empty message clears the box instead of adding text: everything is selected and the
        /// selection is replaced with an empty string. Any other message is appended on a new line
        /// and the box is scrolled to the end. Both actions run later on the dispatcher thread, in
        /// the order they were posted, so a clear posted after some appends removes them too.
        /// </summary>
        private void AppendToRichTextBox(System.Windows.Controls.RichTextBox richtxt, string msg)
        {
            if (msg == string.Empty)
            {
                dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new System.Threading.SendOrPostCallback(delegate
                                        {
                                            richtxt.SelectAll();
                                            richtxt.Selection.Text = string.Empty;
                                        }), null);
            }
            else
            {
                dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new System.Threading.SendOrPostCallback(delegate
                                        {
                                            // The newline goes before the message, so the first
                                            // appended entry starts with a blank line and no entry
                                            // leaves a trailing newline.
                                            richtxt.AppendText(Environment.NewLine + msg);
                                            richtxt.ScrollToEnd();
                                            richtxt.Refresh();
                                        }), null);
            }
        }

        /// <summary>
        /// Sets the bar's Value on the dispatcher thread. copy passes a percentage; for example,
        /// with 200 resource names the 50th file posts 50 / 200 * 100 = 25.0.
        /// </summary>
        private void SetProgressBarValue(System.Windows.Controls.ProgressBar progressbar, double value)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new System.Threading.SendOrPostCallback(delegate
                                        {
                                            progressbar.SetValue(System.Windows.Controls.Primitives.RangeBase.ValueProperty, value);
                                        }), null);
        }

        
       /// <summary>
       /// Asks the progress window to recompute its layout on the dispatcher thread, at the same
       /// Background priority as the other UI posts.
       /// </summary>
       private void UpdateProgressLayout(UI_Progress uiprogress)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new System.Threading.SendOrPostCallback(delegate
                                        {
                                            uiprogress.UpdateLayout();
                                        }), null);
        }

        /// <summary>
        /// Runs the whole install and returns true on success. The steps must run in this order:
        /// store the dispatcher, delete old menu files, create the install folder and widen its
        /// access, extract the shared resources, handle each selected program, and only then write
        /// the .in list and the registry. Some failures return false after a message box, and an
        /// ACL failure ends the process. Any exception that escapes the body is logged, shown, and
        /// turned into false.
        /// </summary>
        public bool copy(UI_Progress uiprogress, System.Windows.Threading.Dispatcher _dispatcher)
        {
            try
            {
                // Has to happen before any UI helper is called, because each helper posts through
                // this field.
                dispatcher = _dispatcher;
                // One Regfun instance is shared by every selected program in the install loop
                // below.
                Regfun r = new Regfun();
                foreach (int index in Vars.checkedIndex)
                {
                    string[] str = (string[])Vars.acadList[index];
                }
                // Runs before the folder checks and before any extraction, so old
                // .mnc/.mns/.mnr/.cui/.cuix files do not stay next to the .mnu written later.
                // File.Delete errors here reach the outer catch and make copy return false.
                deleteCUI();
                // Each label update gets its own thread, and that thread only queues work on the
                // dispatcher. The label therefore changes when the UI thread processes its queue,
                // not when the thread starts.
                Thread thread1 = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Installerar..."));
                thread1.Start();
                Thread thread = new Thread(() => UpdateProgress(uiprogress.lbl_Header, "Installerar " + Vars.vvscaption + " för " + Vars.InstalledProductName + "..."));
                thread.Start();
                // Creates the install folder if it is missing. If creation throws, the install
                // stops with false before any file is written.
                if (!Directory.Exists(@Vars.IxdeRopath))
                {
                    try
                    {
                        Directory.CreateDirectory(@Vars.IxdeRopath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }
                }

                // folderControl needs the folder to exist, which the block above guarantees. If
                // the access list cannot be set, the process exits with code 0 instead of
                // returning, so the caller's handling of a false result never runs.
                if (!folderControl(@Vars.IxdeRopath))
                {
                    MessageBox.Show("Error: Unable to Create " + Vars.IxdeRopath.ToString() + " Folder", Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    System.Environment.Exit(0);
                }

                LogBL.WriteLog("Installerar...");

                // Resource names to extract into the install folder, in order; readRes looks each
                // one up under its prefixes. The entries built from Vars.brandfilename need that
                // value set before copy runs. The array length is the divisor for the progress
                // percentage. Because readRes deletes and rewrites its target, a name extracted a
                // second time just replaces the first copy.
                string[] Files = new string[] {"ANDRTXT.dwg",
                                                    "isocp2.shx",
                                                "IxdeRoBRAND.ico",
                                            "IxdeRoRegisterBRAND.exe",
                                            "IxdeRoLicTransfer.exe",
                                  "DotRas.dll",
                  "IxdeRoBRAND.pdf",
                  "IxdeRo_BRAND_manual.pdf",
                  "IXDERO_LICENSAVTAL_AVSEENDE_PROGRAMVARA.pdf",

                   "bh90a.config",
                   "bh90b.config",


                   Vars.brandfilename + ".dll",
                   Vars.brandfilename + ".lsp",
                   Vars.brandfilename + ".dcl",
                   Vars.brandfilename + "_ACAD.mnu",
                    Vars.brandfilename + "_ICAD.mnu",
                    "brandui.exe.config",
                    "cproperties.config",
                "HDBrandLine.dwg",
                    "properties.config",

                  "BDURCIR.dwg",
                  "A0.dwg",
                  "A1L.dwg",
                  "A1LL.dwg",
                  "A2L.dwg",
                  "A2LL.dwg",
                  "A3L.dwg",
                  "A3LL.dwg",
                  "A3S.dwg",
                  "A3XL.dwg",
                  "A4L.dwg",
                  "A4S.dwg",
                  "CDRHA11.dwg",
                  "CDRHA12.dwg",
                  "CDRHA13.dwg",
                  "CDRHA3.dwg",
                  "CDRHA4.dwg",
                  "REF1.dwg",
                  "REF2.dwg",
                  "REF3.dwg",
                  "REF4.dwg",
                  "REF5.dwg",
                  "REF6.dwg",
                  "REF7.dwg",
                  "revpil.dwg",


                  "BD001.dwg",
                  "BD002.dwg",
                  "BD003.dwg",
                  "BD004.dwg",
                  "BD005.dwg",
                  "BD006.dwg",
                  "BD007.dwg",
                  "BD008.dwg",
                  "BD009.dwg",
                  "BD010.dwg",
                  "BD011.dwg",
                  "BD012.dwg",
                  "BD013.dwg",
                  "BD014.dwg",
                  "BD015.dwg",
                  "BD016.dwg",
                  "BD017.dwg",
                  "BD018.dwg",
                  "BD019.dwg",
                  "BD020.dwg",
                  "BD021.dwg",
                  "BD022.dwg",
                  "BD023.dwg",
                  "BD024.dwg",
                  "BD025.dwg",
                  "BD026.dwg",
                  "BD027.dwg",
                  "BD028.dwg",
                  "BD029.dwg",
                  "BD030.dwg",
                  "BD031.dwg",
                  "BD032.dwg",
                  "BD033.dwg",
                  "BD034.dwg",
                  "BD035.dwg",
                  "BD036.dwg",
                  "BD037.dwg",
                  "BD038.dwg",
                  "BD039.dwg",
                  "BD040.dwg",
                  "BD041.dwg",
                  "BD042.dwg",
                  "BD043.dwg",
                  "BD044.dwg",
                  "BDBCBET-EIC.dwg",
                  "BDBCBET-EICSa.dwg",
                  "BDBCBET-EICSm.dwg",
                  "BDBCBET-EISa.dwg",
                  "BDBCBET-EISm.dwg",
                  "BDBCBET.dwg",
                  "BDBCGBET.dwg",
                  "BDBCBETR.dwg",
                  "BDBCBET-EICR.dwg",
                  "BDBCBET-EICSaR.dwg",
                  "BDBCBET-EISaR.dwg",
                  "BDBCBET-EISmR.dwg",
                  "BDBCBET-EICSmR.dwg",
                  "BDBCGBETR.dwg",
                  "BDUS001A.dwg",
                  "BDUS001P.dwg",
                  "BDUS001S.dwg",
                  "BDUS002.dwg",
                  "BDUS003.dwg",
                  "BDUS004.dwg",
                  "BDUS005.dwg",
                  "BDUS006.dwg",
                  "BDUS007.dwg",
                  "BDUS008.dwg",
                  "BDUS009.dwg",
                  "BDUS010.dwg",
                  "BDUS015.dwg",
                  "BDUS016.dwg",
                  "BDUS017.dwg",
                  "BDUS018.dwg",

                  "uninst.isu",
                  Vars.brandfilename + ".dwt",
                   "BRAND.ctb",
                   "BDUS006U.dwg",
"BDURREC.dwg",
"BDRECSTAIR.dwg",

                "BDI0105.dwg",
 "BDCIRSTAIR.dwg",
 "BDI0101.dwg",
 "BDI0102.dwg",
 "BDI0103.dwg",
 "BDI0104.dwg",
                "BDI0105.dwg",
 "BDI0106.dwg",
 "BDI0108.dwg",
 "BDI0109.dwg",
 "BDI0110.dwg",
 "BDI0111.dwg",
 "BDI0112.dwg",
 "BDI0113.dwg",
 "BDI0115.dwg",
 "BDI0116.dwg",
 "BDI0117.dwg",
 "BDI0118.dwg",
 "BDI0119.dwg",
 "BDI0120.dwg",
 "BDI0121.dwg",
 "BDI0122.dwg",
 "BDI0123.dwg",
 "BDI0124.dwg",
 "BDI0125.dwg",
 "BDI0126.dwg",
 "BDI0127.dwg",
 "BDI0128.dwg",
 "BDI0129.dwg",
 "BDI0130.dwg",
 "BDI0132.dwg",
 "BDI0133.dwg",
 "BDI0134.dwg",
 "BDI0201.dwg",
 "BDI0202.dwg",
 "BDI0207.dwg",
 "BDI0208.dwg",
 "BDI0209.dwg",
 "BDI0301.dwg",
 "BDI0302.dwg",
 "BDI0303.dwg",
 "BDI0304.dwg",
 "BDI0305.dwg",
 "BDI0306.dwg",
 "BDI0307.dwg",
 "BDI0308.dwg",
 "BDI0309.dwg",
 "BDI0310.dwg",
 "BDI0311.dwg",
 "BDI0312.dwg",
 "BDI0313.dwg",
 "BDI0314.dwg",
 "BDI0315.dwg",
 "BDI0316.dwg",
 "BDI0317.dwg",
 "BDI0318.dwg",
 "BDI0319.dwg",
 "BDI0320.dwg",
 "BDI0321.dwg",
 "BDI0322.dwg",
 "BDI0323.dwg",
 "BDI0402.dwg",
 "BDI0403.dwg",
 "BDI0404.dwg",
 "BDI0405.dwg",
 "BDI0407.dwg",
 "BDIR0101.dwg",
 "BDIR0102.dwg",
 "BDIR0103.dwg",
 "BDIR0104.dwg",
 "BDIR0105.dwg",
 "BDIR0106.dwg",
 "BDIR0107.dwg",
 "BDIR0108.dwg",
 "BDIR0109.dwg",
 "BDIR0110.dwg",
 "BDIR0111.dwg",
 "BDIR0112.dwg",
 "BDIR0113.dwg",
 "BDIR0114.dwg",
 "BDIR0115.dwg",
 "BDIR0116.dwg",
 "BDIR0117.dwg",
 "BDIR0201.dwg",
 "BDIR0202.dwg",
 "BDIR0203.dwg",
 "BDIR0204.dwg",
 "BDIR0205.dwg",
 "BDIR0301.dwg",
 "BDIR0302.dwg",
 "BDIR0303.dwg",
 "BDIR0304.dwg",
 "BDIR0305.dwg",
 "BDIR0306.dwg",
 "BDIR0307.dwg",
 "BDIR0308.dwg",
 "BDIR0309.dwg",
 "BDIR0310.dwg",
 "BDIR0311.dwg",
 "BDIR0312.dwg",
 "BDIR0313.dwg",
 "BDIR0314.dwg",
 "BDIR0315.dwg",
 "BDIR0316.dwg",
 "BDIR0317.dwg",
 "BDIR0318.dwg",
 "BDIR0319.dwg",
 "BDIR0320.dwg",
 "BDIR0401.dwg",
 "BDIR0402.dwg",
 "BDIR0403.dwg",
 "BDIR0404.dwg",
 "BDIR0405.dwg",
 "BDIR0501.dwg",
 "BDIR0502.dwg",
 "BDIR0503.dwg",
 "BDIR0504.dwg",
 "BDIR0505.dwg",
 "BDIR0506.dwg",
 "BDIR0507.dwg",
 "BDIR0508.dwg",
 "BDIR0509.dwg",
 "BDIR0510.dwg",
 "BDIR0511.dwg",
 "BDIR0512.dwg",
 "BDIR0513.dwg",
 "BDIR0514.dwg",
 "BDIR0515.dwg",
 "BDSAM-001.dwg",
 "BDSAM-002.dwg",
 "BDSAM-003.dwg",
 "BDSAM-004.dwg",
 "BDSAM-005.dwg",
 "BDSAM-006.dwg",
 "BDSAM-007.dwg",
 "BDSAM-008.dwg",
 "BDSAM-009.dwg",
 "BDSAM-010.dwg",
 "BDSAM-011.dwg",
 "BDSAM-012.dwg",
 "BDSAM-013.dwg",
 "BDSAM-014.dwg",
 "BDSAM-015.dwg",
 "BDSAM-016.dwg",
 "BDSAM-017.dwg",
 "BDSAM-100.dwg",
 "BDSAM-101.dwg",
 "BDSAM-102.dwg",
 "BDSAM-103.dwg",
 "BDSAM-104.dwg",
 "BDSAM-105.dwg",
 "BDSAM-106.dwg",
 "BDSAM-107.dwg",
 "BDSAM-108.dwg",
 "BDSAM-109.dwg",
 "BDSAM-110.dwg",
 "BDSAM-111.dwg",
 "BDSAM-112.dwg",
 "BDSAM-113.dwg",
 "BDSAM-114.dwg",
 "BDSAM-115.dwg",
 "BDSAM-116.dwg",
 "BDSAM-117.dwg",
 "BDSAM-118.dwg",
 "BDSAM-119.dwg",
 "BDSAM-120.dwg",
 "BDSAM-121.dwg",
 "BDSAM-122.dwg",
 "BDSAM-123.dwg",
 "BDSAM-124.dwg",
 "BDSAM-125.dwg",
 "BDSAM-126.dwg",
 "BDSAM-127.dwg",
 "BDSAM-128.dwg",
 "BDSAM-129.dwg",
 "BDSAM-201.dwg",
 "BDSAM-202.dwg",
 "BDSAM-203.dwg",
 "BDSAM-204.dwg",
 "BDSAM-205.dwg",
 "BDSAM-206.dwg",
 "BDSAM-207.dwg",
 "BDSAM-208.dwg",
 "BDSAM-209.dwg",
 "BDSAM-210.dwg",
 "BDSAM-211.dwg",
 "BDSAM-212.dwg",
 "BDSAM-213.dwg",
 "BDSAM-214.dwg",
 "BDSAM-215.dwg",
 "BDSAM-216.dwg",
 "BDSAM-217.dwg",
 "BDSAM-218.dwg",
 "BDSAM-219.dwg",
 "BDSAM-220.dwg",
 "BDSAM-221.dwg",
 "BDSAM-222.dwg",
 "BDSAM-223.dwg",
 "BDSAM-224.dwg",
 "BDSAM-225.dwg",
 "BDSAM-226.dwg",
 "BDSAM-227.dwg",
 "BDSAM-228.dwg",
 "BDSAM-229.dwg",
 "BDSAM-230.dwg",
 "BDSAM-231.dwg",
 "BDSAM-232.dwg",
 "BDSAM-233.dwg",
 "BDSAM-234.dwg",
 "BDSAM-235.dwg",
 "BDSAM-236.dwg",
 "BDSAM-237.dwg",
 "BDSAM-238.dwg",
 "BDSAM-239.dwg",
 "BDSAM-240.dwg",
 "BDSAM-241.dwg",
 "BDSAM-242.dwg",
 "BDSAM-243.dwg",
 "BDSAM-244.dwg",
 "BDSAM-245.dwg",
 "BDSAM-246.dwg",
 "BDSAM-247.dwg",
 "BDSAM-248.dwg",
 "BDSAM-249.dwg",
 "BDSAM-250.dwg",
 "BDSAM-251.dwg",
 "BDSAM-252.dwg",
 "BDSAM-253.dwg",
 "BDSAM-254.dwg",
 "BDSAM-255.dwg",
 "BDSAM-256.dwg",
 "BDSAM-257.dwg",
 "BDSAM-258.dwg",
 "BDSAM-259.dwg",
 "BDSAM-260.dwg",
 "BDSAM-301.dwg",
 "BDSAM-302.dwg",
 "BDSAM-303.dwg",
 "BDSAM-304.dwg",
 "BDSAM-305.dwg",
 "BDSAM-306.dwg",
 "BDSAM-307.dwg",
 "BDSAM-308.dwg",
 "BDSAM-309.dwg",
 "BDSAM-310.dwg",
 "BDSAM-311.dwg",
 "BDSAM-312.dwg",
 "BDSAM-313.dwg",
 "BDSAM-314.dwg",
 "BDSAM-315.dwg",
 "BDSAM-316.dwg",
 "BDSAM-317.dwg",
 "BDSAM-318.dwg",
 "BDSAM-319.dwg",
 "BDSAM-320.dwg",
 "BDSAM-321.dwg",
 "BDSAM-322.dwg",
 "BDSAM-323.dwg",
 "BDSAM-324.dwg",
 "BDSAM-325.dwg",
 "BDSAM-326.dwg",
 "BDSAM-327.dwg",
 "BDSAM-328.dwg",
 "BDSAM-329.dwg",
 "BDSAM-330.dwg",
 "BDSAM-401.dwg",
 "BDSAM-402.dwg",
 "BDSAM-403.dwg",
 "BDSAM-404.dwg",
 "BDSAM-405.dwg",
 "BDSAM-406.dwg",
 "BDSAM-407.dwg",
 "BDSAM-408.dwg",
 "BDSAM-409.dwg",
 "BDSAM-601.dwg",
 "BDSAM-602.dwg",
 "BDSAM-603.dwg",
 "BDSAM-604.dwg",
 "BDSAM-605.dwg",
 "BDSAM-606.dwg",
 "BDSAM-607.dwg",
 "BDSAM-608.dwg",
 "BDSAM-609.dwg",
 "BDSAM-610.dwg",
 "BDSAM-GHS1.dwg",
 "BDSAM-GHS2.dwg",
 "BDSAM-GHS3.dwg",
 "BDSAM-GHS4.dwg",
 "BDSAM-GHS5.dwg",
 "BDSAM-GHS6.dwg",
 "BDSAM-GHS7.dwg",
 "BDSAM-GHS8.dwg",
 "BDSAM-GHS9.dwg",
"SLBBRAND.slb"
};

                // Starts as a new empty list on every copy. The BRAND.ctb copy at the end of each
                // program entry goes through whatever paths the list holds at that point.
                Vars.PrintStyleFolder = new List<string>();
                // Every embedded file is read from this assembly's manifest resources, so the
                // assembly is looked up once and passed to each readRes call.
                Assembly curAssembly = Assembly.GetExecutingAssembly();//Adding resource from setup
                // Holds one "$"-joined text record per selected program. The records are written
                // to the .in file after the install loop.
                ArrayList pathname = new ArrayList();


                // Counts from 1 so the last file reports exactly 100 percent; for example, with
                // 200 names the last one posts 200 / 200 * 100 = 100.
                int i = 1;
                foreach (string name in Files)
                {
                    // The file is extracted before progress is reported, so the label and log name
                    // a file that has already been written. A readRes failure shows its own
                    // message box and returns, and the loop continues with the next name.
                    readRes(name, @Vars.IxdeRopath.ToString(), curAssembly);
                    Thread thread2;
                    thread2 = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "..."));
                    thread2.Start();

#region log_name
                    LogBL.WriteLog("Kopiera filer: " + @Vars.IxdeRopath.ToString() + "\\" + name + "...");
#endregion
                    // Queued through the dispatcher like the label updates, so entries appear in
                    // the order they were posted.
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + @Vars.IxdeRopath.ToString() + "\\" + name);
                    // The counter is copied into a local before the lambda captures it. Each
                    // thread then reads this iteration's value; capturing i itself could let a
                    // thread read the count after i has been increased.
                    int progressIndex = i;
                    // Both operands are cast to double so the ratio keeps its fraction; with
                    // integer division every file except the last would report 0.
                    thread2 = new Thread(() => SetProgressBarValue(uiprogress.progressBar1, ((double)progressIndex) / ((double)Files.Length) * 100));
                    thread2.Start();
                    i = i + 1;
                    thread2 = new Thread(() => UpdateProgressLayout(uiprogress));
                }

                Thread thread4 = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: TelvaRix.exe..."));
                AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer färdig");
                // Builds each record as str[1], then str[0], then str[2], joined by "$". The
                // records are built before any program is installed, in the same order as
                // Vars.checkedIndex.
                foreach (int index in Vars.checkedIndex)
                {
                    string[] str = (string[])Vars.acadList[index];
                    pathname.Add(str[1] + "$" + str[0] + "$" + str[2]);
                }

                // Handles one selected program per pass. str[1] is used as that program's folder:
                // it holds the Support subfolder that is patched and receives the copied helpers.
                // str[2] is searched case-insensitively for tokens that choose the branch and the
                // 32-bit or 64-bit files.
                foreach (int index in Vars.checkedIndex)
                {
                    string[] str = (string[])Vars.acadList[index];

                    // Called with the program folder and the str[2] text before any of this
                    // program's files are written. The log line after it records a search path as
                    // added.
                    r.doInstall(str[1], str[2]);
                    string lspFile = string.Empty;
                    LogBL.WriteLog("Search Path added ");
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Search Path added ");                  


                    // The branch is chosen by the first token found in str[2], tested in this
                    // order: autocad, zwcad, progecad. An entry that matches none of them skips to
                    // the config update and file copies that every entry goes through.
                    if (str[2].ToLower().Contains("autocad"))
                    {
                        LogBL.WriteLog("autocad ");
                        isProgeCAD = false;
                        // Only r18.2, r19.0, r19.1 and tokens containing r20 are handled here. Any
                        // other release leaves lspFile empty and extracts no .arx or helper file
                        // for this entry.
                        if (str[2].ToLower().Contains("r18.2"))
                        {
                            LogBL.WriteLog("r18.2 ");
                            lspFile = "acad2012doc.lsp";
                            // The 64-bit files are chosen only when the OS is 64-bit and str[2]
                            // does not contain wow6432node. For example, a 64-bit OS with a str[2]
                            // that contains wow6432node gets the 32-bit set. The same test appears
                            // again further down.
                            if (Vars.Is64BitOperatingSystem && !str[2].ToLower().Contains("wow6432node"))
                            {
                                // readRes keeps the resource name as the file name, so in this
                                // release the 64-bit helpers are saved as branduix64.exe and
                                // iutilityx64.dll. They are renamed to their plain names after the
                                // config update, because brandui.exe is absent at that point.
                                readRes(Vars.brandfilename + "64.arx", @Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + @Vars.IxdeRopath.ToString());
                                readRes("branduix64.exe", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + @Vars.IxdeRopath.ToString());
                                readRes("iutilityx64.dll", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + @Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                readRes(Vars.brandfilename + "32.arx", @Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + @Vars.IxdeRopath.ToString());
                                readRes("brandui.exe", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + @Vars.IxdeRopath.ToString());
                                readRes("iutility.dll", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + @Vars.IxdeRopath.ToString());
                            }
                        }
                        else if (str[2].ToLower().Contains("r19.0"))
                        {
                            lspFile = "acad2013.lsp";
                            if (Vars.Is64BitOperatingSystem && !str[2].ToLower().Contains("wow6432node"))
                            {
                                // From r19.0 on, readResDest writes the 64-bit helpers directly
                                // under the plain names brandui.exe and iutility.dll, so the later
                                // rename step finds brandui.exe present and skips.
                                readResDest(Vars.brandfilename + "64.arx", @Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "64.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("branduix64.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("iutilityx64.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + @Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                readResDest(Vars.brandfilename + "32.arx", @Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "32.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + @Vars.IxdeRopath.ToString());                          
                            }
                        }
                        else if (str[2].ToLower().Contains("r19.1"))
                        {
                            lspFile = "acad2014.lsp";
                            if (Vars.Is64BitOperatingSystem && !str[2].ToLower().Contains("wow6432node"))
                            {
                                readResDest(Vars.brandfilename + "64.arx", @Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "64.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("branduix64.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("iutilityx64.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + @Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                readResDest(Vars.brandfilename + "32.arx", @Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "32.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + @Vars.IxdeRopath.ToString());                          
                            }
                        }
                        else if (str[2].ToLower().Contains("r20"))//R20.0 AutoCAD 2015 // r20.1 AUtoCAD 2016
                        {
                            if (str[2].ToLower().Contains("r20.1"))
                                lspFile = "acad2016.lsp";
                            else
                                lspFile = "acad2015.lsp";

                            if (Vars.Is64BitOperatingSystem && !str[2].ToLower().Contains("wow6432node"))
                            {
                                readResDestAC2015(Vars.brandfilename + "64.arx", @Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "64.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + @Vars.IxdeRopath.ToString());
                                readResDestAC2015("branduix64.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("iutilityx64.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + @Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                readResDestAC2015(Vars.brandfilename + "32.arx", @Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "32.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + @Vars.IxdeRopath.ToString());
                                readResDestAC2015("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + @Vars.IxdeRopath.ToString());
                                readResDest("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + @Vars.IxdeRopath.ToString());
                            }
                        }
                        AppendToRichTextBox(uiprogress.richtbk_Progress, "Extracting arx files ");

                        // Stays null if the startup file cannot be created or read; a null value
                        // later skips adding the load line to it.
                        string x = null;
                        // Points at the startup Lisp file chosen by lspFile, inside the Support
                        // folder under str[1].
                        FileInfo fi_acad2012 = new FileInfo(str[1] + "\\Support\\" + lspFile);
                        try
                        {
                            // A missing startup file is created containing only (princ), so the
                            // read below has text to return and the load line can later be put in
                            // front of it.
                            if (!fi_acad2012.Exists)
                            {
                                File.WriteAllText(fi_acad2012.FullName, "(princ)", Encoding.UTF8);
                            }

                            using (FileStream fs = new FileStream(fi_acad2012.FullName, FileMode.Open))
                            {
                                using (StreamReader acadReader = new StreamReader(fs))
                                {
                                    x = acadReader.ReadToEnd();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A create or read failure is only logged. The install goes on, and
                            // the startup file is left unchanged because x stays null.
                            LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " create/read " + fi_acad2012.FullName);
                        }

                        // Makes the install path end with a backslash and stores that back into
                        // Vars.IxdeRopath. Later joins that also add "\\" produce a doubled
                        // separator in those paths.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }
                        // Doubles each backslash so the path can sit inside Lisp string literals,
                        // where a backslash starts an escape; for example, C:\Plug\ is written as
                        // C:\\Plug\\.
                        string replacePath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\"); // Replace/Escape backslash in string

                        // The loader is first written into the install folder under vvsfilename
                        // plus "_acad.lsp", and then copied into the program folder.
                        FileInfo f2 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_acad.lsp");
                        StreamWriter sw = f2.CreateText();
                       
                        // First generated block: if the menu-unload script exists and its .done
                        // marker does not, the brandd menu group is unloaded and the marker file
                        // is created, so later sessions skip this unload.
                        sw.WriteLine(@" (if (and (findfile """+ replacePath + @Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + replacePath + Vars.vvsfilename + "_menuunload.done\")))");
                        sw.WriteLine("   (progn");
                        sw.WriteLine("        (command \"_menuunload\" \"brandd\")");
                        sw.WriteLine("        (setq unloadfile (open \"" + replacePath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                        sw.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sw.WriteLine("        (close unloadfile)");
                        sw.WriteLine("    )");
                        sw.WriteLine("  )");

                        // Adds the install folder to TRUSTEDPATHS only when a substring of (ver)
                        // equals "2014" and the path is not already listed. Both sides go through
                        // strcase, so the comparison ignores case.
                        sw.WriteLine(" (if (and (= (substr (ver) 13 4) \"2014\") (not (vl-string-search (strcase \"" + replacePath + "\") (strcase (getvar \"TRUSTEDPATHS\"))))) (setvar \"TRUSTEDPATHS\" (strcat (getvar \"TRUSTEDPATHS\") \";\" \"" + replacePath + "\"))) ");
                        sw.WriteLine("(setq loaded (menugroup \"brandd\"))");

                        // If the brandd menu group is not loaded, the .mnu is loaded when both
                        // brandui.exe in the program folder and the .mnu in the install folder are
                        // found; otherwise the group is unloaded.
                        sw.WriteLine("(if (= loaded nil)");
                        sw.WriteLine("(if (and (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + replacePath + Vars.vvsfilename + ".mnu\")) (command \"_menuload\" \"" + replacePath + Vars.vvsfilename + ".mnu\") (if (or (= (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (= (findfile \"" + replacePath + Vars.vvsfilename + ".cuix\") nil)) (command \"_menuunload\" \"brandd\")))");
                        sw.WriteLine("(if (or (= (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (= (findfile \"" + replacePath + Vars.vvsfilename + ".mnu\") nil)) (command \"_menuunload\" \"brandd\")))");

                        // If the group is loaded but its POP1 menu is not shown, it is inserted at
                        // position P8.
                        sw.WriteLine("(if (menugroup \"brandd\") (if (= (menucmd \"brandd.pop1=?\") nil) (menucmd \"P8=+brandd.POP1\")))");
                        // Writes the arxload call for the file of the bitness chosen above. It
                        // runs only if that .arx is not already in the (arx) list and both it and
                        // brandui.exe can be found.
                        if (Vars.Is64BitOperatingSystem && !str[2].ToLower().Contains("wow6432node"))
                        {
                            sw.WriteLine("(if (= (member \"" + Vars.vvsfilename + "64.arx\" (arx)) nil)");
                            sw.WriteLine("(if (and (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + replacePath + Vars.vvsfilename + "64.arx\")) (arxload \"" + replacePath + Vars.vvsfilename + "64.arx\"))");
                            sw.WriteLine(")");
                        }
                        else
                        {
                            sw.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.arx\" (arx)) nil)");
                            sw.WriteLine("(if (and (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + replacePath + Vars.vvsfilename + "32.arx\")) (arxload \"" + replacePath + Vars.vvsfilename + "32.arx\"))");
                            sw.WriteLine(")");
                        }
                        // The main Lisp loads only while BrandLispLoaded is nil and the
                        // validlicense environment value is exactly the string TRUE.
                        sw.WriteLine("(if (and (= BrandLispLoaded nil) (= (getenv \"validlicense\") \"TRUE\"))");
                        sw.WriteLine("(if (and (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + replacePath + Vars.vvsfilename + ".lsp\")) (load \"" + replacePath + Vars.vvsfilename + ".lsp\"))");
                        sw.WriteLine(")");

                        sw.WriteLine("(setvar \"insunits\" 4)");
                        sw.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sw.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                        sw.WriteLine("(setenv \"NEWINSTALL\" \"0\")");

                        // The writer must be closed before CopyTo, otherwise buffered lines could
                        // be missing from the copy.
                        sw.Close();
                        // Overwrites any loader already in the program folder, so a reinstall
                        // always places the freshly generated text there.
                        f2.CopyTo(str[1] + "\\" + Vars.vvsfilename + "_acad.lsp", true);

                        // The load line is added only if the startup text does not already contain
                        // that exact call, both sides lowercased, so running the install again
                        // does not add it twice. For example, folder C:\Prog and vvsfilename Plug
                        // give the search text (load "c:\\prog\\plug_acad.lsp").
                        if (x != null && !x.ToLower().Contains(@"(load """ + str[1].Replace("\\", "\\\\").ToLower() + "\\\\" + Vars.vvsfilename.ToLower() + "_acad.lsp\")"))
                        {
                            // FileMode.Create truncates the file. The load line is written first
                            // and the old content x after it, so the loader runs before the file's
                            // existing code.
                            using (FileStream fs = new FileStream(str[1] + "\\Support\\" + lspFile, FileMode.Create))
                            {
                                using (StreamWriter writer1 = new StreamWriter(fs))
                                {
                                    writer1.WriteLine("(if (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\") (load \"" + str[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\"))");
                                    writer1.Write(x);
                                }
                            }
                        }

                        // FileInfo.Delete does nothing when the file is absent, so this step is
                        // harmless on a first install.
                        FileInfo finfo = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        finfo.Delete();
                        LogBL.WriteLog(str[1] + "\\Support\\" + lspFile + " Updated");
                        AppendToRichTextBox(uiprogress.richtbk_Progress, str[1] + "\\Support\\" + lspFile + " Updated");
                    }
                    else if (str[2].ToLower().Contains("zwcad"))
                    {
                        // The zwcad branch always installs the 32-bit .zrx and targets
                        // ZWCAD2015.lsp, whatever the OS bitness. Its .zrx, iutility and interop
                        // files come from the TelvaRix.zwcad resource set, and brandui.exe from
                        // the TelvaRix.Class set.
                        LogBL.WriteLog("zwcad ");
                        isProgeCAD = false; 
                        lspFile = "ZWCAD2015.lsp";
                        readResDestZW(Vars.vvsfilename + "32.zrx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.zrx", curAssembly);
                        readResDestZW("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                        readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                        readResDestZW("Interop.ZWCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.ZWCAD.dll", curAssembly);
                        AppendToRichTextBox(uiprogress.richtbk_Progress, "Extracting arx files ");

                      // Uses the same seed-and-read logic as the autocad branch, this time on
                      // ZWCAD2015.lsp. On failure x stays null and the startup file is left
                      // unchanged.
                      string x = null;
                        FileInfo fi_acad2012 = new FileInfo(str[1] + "\\Support\\" + lspFile);
                        try
                        {
                            if (!fi_acad2012.Exists)
                            {
                                File.WriteAllText(fi_acad2012.FullName, "(princ)", Encoding.UTF8);
                            }

                            using (FileStream fs = new FileStream(fi_acad2012.FullName, FileMode.Open))
                            {
                                using (StreamReader acadReader = new StreamReader(fs))
                                {
                                    x = acadReader.ReadToEnd();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " create/read " + fi_acad2012.FullName);
                        }

                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }
                        string replacePath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\"); // Replace/Escape backslash in string
                        // This loader is named with the "_zcad.lsp" suffix, so it does not
                        // overwrite the autocad loader when both kinds are selected in one run.
                        FileInfo f2 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_zcad.lsp");
                        StreamWriter sw = f2.CreateText();

                        sw.WriteLine(@" (if (and (findfile """ + replacePath + @Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + replacePath + Vars.vvsfilename + "_menuunload.done\")))");
                        sw.WriteLine("   (progn");
                        sw.WriteLine("        (command \"_menuunload\" \"brandd\")");
                        sw.WriteLine("        (setq unloadfile (open \"" + replacePath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                        sw.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sw.WriteLine("        (close unloadfile)");
                        sw.WriteLine("    )");
                        sw.WriteLine("  )");
                        sw.WriteLine(" (if (and (= (substr (ver) 13 4) \"2014\") (not (vl-string-search (strcase \"" + replacePath + "\") (strcase (getvar \"TRUSTEDPATHS\"))))) (setvar \"TRUSTEDPATHS\" (strcat (getvar \"TRUSTEDPATHS\") \";\" \"" + replacePath + "\"))) ");
                        sw.WriteLine("(setq loaded (menugroup \"brandd\"))");

                        sw.WriteLine("(if (= loaded nil)");
                        sw.WriteLine("(if (and (findfile \"" + str[1].Replace("\\", "\\\\") + "brandui.exe\") (findfile \"" + replacePath + Vars.vvsfilename + ".mnu\")) (command \"_menuload\" \"" + replacePath + Vars.vvsfilename + ".mnu\") (if (or (= (findfile \"" + str[1].Replace("\\", "\\\\") + "brandui.exe\") nil)) (command \"_menuunload\" \"brandd\")))");
                        sw.WriteLine("(if (or (= (findfile \"" + str[1].Replace("\\", "\\\\") + "brandui.exe\") nil) (= (findfile \"" + replacePath + Vars.vvsfilename + ".mnu\") nil)) (command \"_menuunload\" \"brandd\")))");

                        sw.WriteLine("(if (menugroup \"brandd\") (if (= (menucmd \"brandd.pop1=?\") nil) (menucmd \"P8=+brandd.POP1\")))");
                        sw.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.zrx\" (arx)) nil)");
                        sw.WriteLine("(if (and (findfile \"" + str[1].Replace("\\", "\\\\") + "brandui.exe\") (findfile \"" + replacePath + Vars.vvsfilename + "32.zrx\")) (arxload \"" + replacePath + Vars.vvsfilename + "32.zrx\"))");
                        sw.WriteLine(")");
                        sw.WriteLine("(if (and (= BrandLispLoaded nil) (= (getenv \"validlicense\") \"TRUE\"))");
                        sw.WriteLine("(if (and (findfile \"" + str[1].Replace("\\", "\\\\") + "brandui.exe\") (findfile \"" + replacePath + Vars.vvsfilename + ".lsp\")) (load \"" + replacePath + Vars.vvsfilename + ".lsp\"))");
                        sw.WriteLine(")");
                        sw.WriteLine("(setvar \"insunits\" 4)");
                        sw.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sw.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                        sw.WriteLine("(setenv \"NEWINSTALL\" \"0\")");

                        sw.Close();
                        f2.CopyTo(str[1] + "\\" + Vars.vvsfilename + "_zcad.lsp", true);

                        // Same duplicate check as the autocad branch. Here str[1] is joined to the
                        // loader name with no added separator, both in the search text and in the
                        // line written below.
                        if (x != null && !x.ToLower().Contains(@"(load """ + str[1].Replace("\\", "\\\\").ToLower() + Vars.vvsfilename.ToLower() + "_zcad.lsp\")"))
                        {                                                
                            using (FileStream fs = new FileStream(str[1] + "\\Support\\" + lspFile, FileMode.Create))
                            {                                                                               
                                using (StreamWriter writer1 = new StreamWriter(fs))
                                {
                                    writer1.WriteLine("(if (findfile \"" + str[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_zcad.lsp\") (load \"" + str[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_zcad.lsp\"))");
                                    writer1.Write(x);
                                }
                            }
                        }

                        FileInfo finfo = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        finfo.Delete();
                        LogBL.WriteLog(str[1] + "\\Support\\" + lspFile + " Updated");                                        
                        AppendToRichTextBox(uiprogress.richtbk_Progress, str[1] + "\\Support\\" + lspFile + " Updated");
                    }                    
                    else if (str[2].ToLower().Contains("progecad"))
                    {
                        // Also makes doRegister log the progecad case when this entry is the last
                        // one processed.
                        isProgeCAD = true;
                        i = Files.Length + 1;
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }
                        string replacePath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\"); // Replace/Escape backslash in string
                        string xx = string.Empty;

                        AppendToRichTextBox(uiprogress.richtbk_Progress, "Extracting progecad plugin dll");

                        string ss = string.Empty;

                           
                        // An r11 token writes the loader as _icad2011.lsp and extracts with
                        // readRes under the resource names. Tokens r13 to r16 write _icad2013.lsp,
                        // also extract ManagedWrapper.dll and Interop.IntelliCAD.dll, and save
                        // iutilityicad.dll as iutility.dll.
                        if (str[2].ToLower().Contains("r11"))
                        {
                            ss = Vars.vvsfilename + "_icad2011.lsp";
                            readRes(Vars.brandfilename + "32.dll", Vars.IxdeRopath.ToString(), curAssembly);
                            LogBL.WriteLog(Vars.brandfilename + "32.dll copied to " + Vars.IxdeRopath.ToString());
                            readRes("brandui.exe", Vars.IxdeRopath.ToString(), curAssembly);
                            LogBL.WriteLog("brandui.exe copied to " + @Vars.IxdeRopath.ToString());
                            readRes("iutility.dll", Vars.IxdeRopath.ToString(), curAssembly);
                            LogBL.WriteLog("iutility.dll copied to " + @Vars.IxdeRopath.ToString());
                        }
                        else if (str[2].ToLower().Contains("r13") || str[2].ToLower().Contains("r14") ||
                            str[2].ToLower().Contains("r15") ||
                         str[2].ToLower().Contains("r16"))
                        {
                            ss = Vars.vvsfilename + "_icad2013.lsp";
                            readResDest(Vars.brandfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "32.dll", curAssembly);
                            LogBL.WriteLog(Vars.brandfilename + "32.dll copied to " + Vars.IxdeRopath.ToString());
                            readResDest("ManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\ManagedWrapper.dll", curAssembly);
                            LogBL.WriteLog("ManagedWrapper.dll copied to " + Vars.IxdeRopath.ToString());
                            // No separator is added, because the install path was given a trailing
                            // backslash just above.
                            readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "brandui.exe", curAssembly);
                            LogBL.WriteLog("brandui.exe copied to " + @Vars.IxdeRopath.ToString());
                            readResDest("iutilityicad.dll", Vars.IxdeRopath.ToString() + "iutility.dll", curAssembly);
                            LogBL.WriteLog("iutility.dll copied to " + @Vars.IxdeRopath.ToString());
                            readResDest("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "Interop.IntelliCAD.dll", curAssembly);
                            LogBL.WriteLog("Interop.IntelliCAD.dll copied to " + Vars.IxdeRopath.ToString());
                        }                       
                        FileInfo finfo = new FileInfo(replacePath + "\\" + ss);
                        StreamWriter sw = finfo.CreateText();
                       
                        sw.WriteLine(" (if (and (findfile \"" + replacePath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + replacePath + Vars.vvsfilename + "_menuunload.done\")))");
                        sw.WriteLine("   (progn");
                        sw.WriteLine("        (command \"_menuunload\" \"brandd\")");
                        sw.WriteLine("        (setq unloadfile (open \"" + replacePath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                        sw.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sw.WriteLine("        (close unloadfile)");
                        sw.WriteLine("    )");
                        sw.WriteLine("  )");


                        sw.WriteLine("(setq loaded (menugroup \"brandd\"))");
                        // lspicad records whether brandui.exe exists in the program folder. The
                        // menu is loaded only when that is true and the group is not loaded yet;
                        // otherwise the group is unloaded.
                        sw.WriteLine("(if (= (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (setq lspicad nil) (setq lspicad t))");
                        sw.WriteLine("(if (and (= lspicad t) (= loaded nil))");
                        sw.WriteLine("(if (and (findfile \"" + replacePath + Vars.vvsfilename + ".mnu\") (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\")) (progn (setq loaded t) (command \"_menuload\" \"" + replacePath + Vars.vvsfilename + ".mnu\")) (progn (setq loaded nil) (command \"_menuunload\" \"brandd\")))");
                        sw.WriteLine("(if (= (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (progn (setq loaded nil) (command \"_menuunload\" \"brandd\"))))");
                        // For r13 to r16, the dll path is lowercased with (strcase ... t) before
                        // it is looked up in (ads). Other releases look it up exactly as written.
                        if (str[2].ToLower().Contains("r13") || str[2].ToLower().Contains("r14") ||
                            str[2].ToLower().Contains("r15") ||str[2].ToLower().Contains("r16"))
                        {
                            sw.WriteLine("(if (/= loaded nil) (if (= (member (strcase \"" + replacePath + Vars.vvsfilename + "32.dll\" t) (ads)) nil)");
                        }
                        else
                        {
                            sw.WriteLine("(if (/= loaded nil) (if (= (member \"" + replacePath + Vars.vvsfilename + "32.dll\" (ads)) nil)");
                        }
                        // The plugin dll is loaded with xload, and only after the menu has been
                        // loaded, the dll is missing from (ads), and both the dll and brandui.exe
                        // are found.
                        sw.WriteLine("(progn (setq brand_dll_loaded t) (if (and (findfile \"" + replacePath + Vars.vvsfilename + "32.dll\") (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\")) (xload \"" + replacePath + Vars.vvsfilename + "32.dll\"))");
                        sw.WriteLine(")))");
                        sw.WriteLine("(if (and (= BrandLispLoaded nil) (= (getenv \"validlicense\") \"TRUE\"))");
                        sw.WriteLine("(if (and (findfile \"" + replacePath + Vars.vvsfilename + ".lsp\") (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\brandui.exe\")) (load \"" + replacePath + Vars.vvsfilename + ".lsp\"))");
                        sw.WriteLine(")");
                        sw.WriteLine("(setvar \"insunits\" 4)");
                        sw.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sw.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");

                        sw.Close();
                        finfo.CopyTo(str[1] + "\\" + ss, true);

                        // An existing icaddoc.lsp gets the loader line added at its end, unless
                        // the loader's file name already appears in it. A missing icaddoc.lsp is
                        // created with only that line. Unlike the autocad branch, the line goes
                        // after the existing content.
                        if (File.Exists(str[1] + "\\icaddoc.lsp"))
                        {
                            using (FileStream fs = new FileStream(str[1] + "\\icaddoc.lsp", FileMode.Open))
                            {
                                using (StreamReader iCADreader = new StreamReader(fs))
                                {
                                    xx = iCADreader.ReadToEnd();
                                }
                            }

                            // string.Contains is case-sensitive, so the same name written with
                            // different case counts as absent and the line is added again.
                            if (!xx.Contains(ss))
                            {
                                using (FileStream fs = new FileStream(str[1] + "\\icaddoc.lsp", FileMode.Append))
                                {
                                    using (StreamWriter writer1 = new StreamWriter(fs))
                                    {
                                        writer1.WriteLine("(if (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\" + ss + "\") (load \"" + str[1].Replace("\\", "\\\\") + "\\\\" + ss + "\"))");
                                    }
                                }
                            }
                        }
                        else
                        {
                            using (FileStream fs = new FileStream(str[1] + "\\icaddoc.lsp", FileMode.Create))
                            {
                                using (StreamWriter writer1 = new StreamWriter(fs))
                                {
                                    writer1.WriteLine("(if (findfile \"" + str[1].Replace("\\", "\\\\") + "\\\\" + ss + "\") (load \"" + str[1].Replace("\\", "\\\\") + "\\\\" + ss + "\"))");
                                }
                            }
                        }


                        LogBL.WriteLog("icad.lsp generated");
                        LogBL.WriteLog(str[1] + "\\" + ss + " copied");
                        AppendToRichTextBox(uiprogress.richtbk_Progress, str[1] + "\\" + ss + " generated and copied");
                    }

                    // Runs for every entry, including one that matched no branch. It rewrites
                    // brandui.exe.config in the install folder: the first <add> element's value
                    // becomes zwcad, icad or acad according to str[2], and the second becomes the
                    // install path. If either element or its value attribute is missing, the outer
                    // catch makes copy return false.
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(Vars.IxdeRopath.ToString() + "\\brandui.exe.config");
                    if (str[2].ToLower().Contains("zwcad"))
                    {
                        xmlDoc.GetElementsByTagName("add")[0].Attributes["value"].Value = "zwcad";
                    }
                    else
                    {
                        xmlDoc.GetElementsByTagName("add")[0].Attributes["value"].Value = str[2].ToLower().Contains("progecad") ? "icad" : "acad";
                    }
                    xmlDoc.GetElementsByTagName("add")[1].Attributes["value"].Value = Vars.IxdeRopath.ToString();
                    xmlDoc.Save(Vars.IxdeRopath.ToString() + "\\brandui.exe.config");
                    LogBL.WriteLog("brandui.exe.config modified variables");

                    // For 64-bit entries, the rename runs only when brandui.exe is absent, which
                    // is the r18.2 case where the helpers kept their x64 names. iutility.dll is
                    // deleted first because File.Move throws when the destination already exists.
                    if (Vars.Is64BitOperatingSystem && !str[2].ToLower().Contains("wow6432node"))
                    {
                        if (!(File.Exists(Vars.IxdeRopath.ToString() + "\\brandui.exe")))
                        {
                            File.Move(Vars.IxdeRopath.ToString() + "\\branduix64.exe",Vars.IxdeRopath.ToString() + "\\brandui.exe");
                            File.Delete(Vars.IxdeRopath.ToString() + "\\iutility.dll");
                            File.Move(Vars.IxdeRopath.ToString() + "\\iutilityx64.dll",Vars.IxdeRopath.ToString() + "\\iutility.dll");
                            LogBL.WriteLog("branduix64.exe renamed to  brandui.exe");
                            LogBL.WriteLog("iutilityx64.dll renamed to  iutility.dll");                           
                        }
                    }
                    // Copies the helpers into the program folder, overwriting older copies. Every
                    // entry needs brandui.exe and iutility.dll in the install folder at this
                    // point.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\brandui.exe", str[1] + "\\brandui.exe", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\iutility.dll", str[1] + "\\iutility.dll", true);
                    LogBL.WriteLog("copied " + str[1] + "\\brandui.exe" );
                    LogBL.WriteLog("copied " + str[1] + "\\iutility.dll" );

                    // The optional libraries are copied only when present in the install folder.
                    // Such a file stays there from one entry to the next, so once one branch has
                    // extracted it, later entries copy it too.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\ManagedWrapper.dll"))
                    {

                        File.Copy(Vars.IxdeRopath.ToString() + "\\ManagedWrapper.dll", str[1] + "\\ManagedWrapper.dll", true);
                        LogBL.WriteLog("copied " + str[1] + "\\ManagedWrapper.dll");
                    }

                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", str[1] + "\\Interop.IntelliCAD.dll", true);
                        LogBL.WriteLog("copied " + str[1] + "\\Interop.IntelliCAD.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.ZWCAD.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.ZWCAD.dll", str[1] + "\\Interop.ZWCAD.dll", true);
                        LogBL.WriteLog("Copied " + str[1] + "\\Interop.ZWCAD.dll");
                    }

                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\DotRas.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\DotRas.dll", str[1] + "\\DotRas.dll", true);
                    }
                    File.Copy(Vars.IxdeRopath.ToString() + "\\brandui.exe.config", str[1] + "\\brandui.exe.config", true);
                    LogBL.WriteLog("copied " + str[1] + "\\brandui.exe.config");

                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoRegisterBRAND.exe", str[1] + "\\IxdeRoRegisterBRAND.exe", true);

                    // The old .mnu is removed so that the File.Move below does not fail on an
                    // existing target.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu");
                    }


                    // Extracts the menu variant for this kind of program again, renames it to
                    // brandfilename plus ".mnu", and deletes the other variant, so only one menu
                    // source remains in the install folder.
                    if (str[2].ToLower().Contains("progecad"))
                    {
                        readRes(Vars.brandfilename + "_ICAD.mnu", @Vars.IxdeRopath.ToString(), curAssembly);
                        File.Move(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ICAD.mnu", Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu");
                        if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ACAD.mnu"))
                            File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ACAD.mnu");

                    }
                    else
                    {
                        readRes(Vars.brandfilename + "_ACAD.mnu", @Vars.IxdeRopath.ToString(), curAssembly);
                        File.Move(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ACAD.mnu", Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu");
                        if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ICAD.mnu"))
                            File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ICAD.mnu");

                    }
                    // Copies the running setup into the install folder as TelvaRix.exe, unless it
                    // is already running from that path (compared case-insensitively). doRegister
                    // uses this copy's path as the uninstall command. A failure here stops the
                    // install with false.
                    try
                    {
                        FileInfo setupfile = new FileInfo(Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                        if (System.Windows.Forms.Application.ExecutablePath.ToLower() != setupfile.FullName.ToLower())
                        {
                            File.Copy(System.Windows.Forms.Application.ExecutablePath, setupfile.FullName, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " copy " + Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                        MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }
                    // Removes brandui.exe from the install folder once it has been copied into the
                    // program folder. Only brandui.dll is kept there, and it is extracted only if
                    // missing.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\brandui.exe"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\brandui.exe");
                    }
                    if (!File.Exists(Vars.IxdeRopath.ToString() + "\\brandui.dll"))
                    {
                        readResDest("brandui.dll", Vars.IxdeRopath.ToString() + "\\brandui.dll", curAssembly);
                    }
                    LogBL.WriteLog("Copied " + str[1] + "\\brandui.dll");
                    //---- 2013 related
                    for (int j = 0; j < Vars.PrintStyleFolder.Count; j++)
                    {
                        // Copies BRAND.ctb from the install folder to each path in
                        // Vars.PrintStyleFolder, overwriting what is there, and skips a target
                        // whose full path equals the source, compared case-insensitively.
                        FileInfo fiBrand = new FileInfo(Vars.IxdeRopath.ToString() + "\\BRAND.ctb");
                        FileInfo fiPrintFolder = new FileInfo(Vars.PrintStyleFolder[j]);

                        if (fiBrand.FullName.ToLower() != fiPrintFolder.FullName.ToLower())
                        {
                            File.Copy(fiBrand.FullName, fiPrintFolder.FullName, true);
                        }
                    }
                }
                Thread thread5 = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Copying File: " + Vars.vvsfilename + ".in..."));
                thread5.Start();
                // The .in file is written only when at least one program was selected, with one
                // "$"-joined record per line in selection order.
                if (pathname.Count > 0)
                {
                    FileInfo finh = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".in");
                    StreamWriter sw = finh.CreateText();

                    foreach (string str1 in pathname)
                    {
                        sw.WriteLine(str1);
                    }
                    sw.Close();
                }
                LogBL.WriteLog("Generated " + Vars.vvsfilename + ".in");

                thread5 = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Writing Registry info...."));
                thread5.Start();
                AppendToRichTextBox(uiprogress.richtbk_Progress, "Writing Registry info....");
                // Runs last, after all files are in place, so the EstimatedSize it computes
                // includes them. Its own errors are only shown, and copy still returns true.
                doRegister();

                return true;

            }
            catch (Exception ex)
            {
                // Logs the message and stack trace before showing just the message, so the details
                // stay in the log.
                LogBL.WriteLog(ex.Message + " " + ex.StackTrace);
                MessageBox.Show(ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Extracts one resource into desPath\fileName. The name is looked up under the
        /// TelvaRix.BranddirektLT. prefix first; only .dwg names then fall back to Vars.setupname +
        /// ".BDSAM.", and .sld or .slb names to Vars.setupname + ".Images.slides.". An existing
        /// target is deleted first. No failure propagates: each one ends in a message box, a
        /// process exit, or Vars.UnInstallResult set to false, and the caller continues.
        /// </summary>
        private void readRes(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath + "\\" + fileName);
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ");
            if (f.Exists)
            {
                try
                {
                    // Deleting first matters because OpenWrite opens without truncating. Writing a
                    // shorter resource over a longer old file would otherwise leave the old file's
                    // tail in place.
                    f.Delete();
                }
                catch (IOException ex)
                {
                    // In repair mode, a locked file ends the process with exit code 0. Outside
                    // repair mode it only shows a message, and this file is skipped.
                    if(Vars.IsRepairMode ==InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        System.Environment.Exit(0);
                     
                    }else
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    // Access denied on the delete clears Vars.UnInstallResult and skips the file.
                    // The message names Vars.ProductToRepair in repair mode and a generic program
                    // name otherwise.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + Vars.ProductToRepair + " stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }
                    MessageBox.Show("Innan avinstallation av "+Vars.vvscaption+" kan utföras måste \"CAD program\" stängas.");
                    Vars.UnInstallResult = false;
                    return;
                }
                catch (Exception ex)
                {
                    
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            FileStream writer = null;
            try
            {
                writer = f.OpenWrite();
                // GetManifestResourceStream returns null when no resource has that exact,
                // case-sensitive name. If none of the prefixes match, reader stays null, Read
                // throws, and the catch below reports it.
                Stream reader = curAssembly.GetManifestResourceStream("TelvaRix.BranddirektLT." + fileName);
                if (fileName.ToLower().EndsWith(".dwg") && reader == null)
                {
                    reader = curAssembly.GetManifestResourceStream(Vars.setupname + ".BDSAM." + fileName);
                }
                if ((fileName.ToLower().EndsWith(".sld") || fileName.ToLower().EndsWith(".slb")) && reader == null)
                {
                    reader = curAssembly.GetManifestResourceStream(Vars.setupname + ".Images.slides." + fileName);
                }
                // Copies in 4096-byte blocks until Read returns 0. Only bytesRead bytes of each
                // block are written, so a short final block does not add leftover bytes.
                byte[] byteBuffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = reader.Read(byteBuffer, 0, 4096)) > 0)
                {
                    writer.Write(byteBuffer, 0, bytesRead);
                }
                writer.Close();
                reader.Close();
            }
            catch (Exception ex)
            {
                if (writer != null)
                    writer.Close();
                      MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ends here ");
        }

        /// <summary>
        /// Works like readRes, except that the resource is looked up by fileName exactly, with no
        /// prefix, and access-denied errors on the delete fall into the general catch.
        /// </summary>
        private void readResVVS(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath + "\\" + fileName);
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        System.Environment.Exit(0);

                    }else
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            FileStream writer = null;
            try
            {
                writer = f.OpenWrite();
                Stream reader = curAssembly.GetManifestResourceStream(fileName);
                byte[] byteBuffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = reader.Read(byteBuffer, 0, 4096)) > 0)
                {
                    writer.Write(byteBuffer, 0, bytesRead);
                }
                writer.Close();
                reader.Close();
            }
            catch (Exception ex)
            {
                if (writer != null)
                    writer.Close();
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Writes to the full destination path desPath rather than to a folder plus a name, and
        /// reads the resource under the TelvaRix.zwcad. prefix. Callers can therefore save a
        /// resource under a different name, although the zwcad branch keeps the names.
        /// </summary>
        private void readResDestZW(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath);
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        System.Environment.Exit(0);

                    }
                    else
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            FileStream writer = null;
            try
            {
                writer = f.OpenWrite();
                Stream reader = curAssembly.GetManifestResourceStream("TelvaRix.zwcad."+fileName);
                byte[] byteBuffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = reader.Read(byteBuffer, 0, 4096)) > 0)
                {
                    writer.Write(byteBuffer, 0, bytesRead);
                }
                writer.Close();
                reader.Close();
            }
            catch (Exception ex)
            {
                if (writer != null)
                    writer.Close();
                MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Same delete-then-copy as readResDest, but the resource comes from the TelvaRix.acad2015.
        /// prefix. The r20 branch uses it for the .arx and brandui, and still uses readResDest for
        /// iutility.
        /// </summary>
        private void readResDestAC2015(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath);
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        System.Environment.Exit(0);
                    }
                    else
                        MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            FileStream writer = null;
            try
            {
                writer = f.OpenWrite();
                Stream reader = curAssembly.GetManifestResourceStream("TelvaRix.acad2015." + fileName);
                byte[] byteBuffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = reader.Read(byteBuffer, 0, 4096)) > 0)
                {
                    writer.Write(byteBuffer, 0, bytesRead);
                }
                writer.Close();
                reader.Close();
            }
            catch (Exception ex)
            {
                if (writer != null)
                    writer.Close();
                MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }


        /// <summary>
        /// Takes a full destination path and reads the resource under the TelvaRix.Class. prefix.
        /// Because the resource name and the destination name can differ, this is how the r19 and
        /// later branches save the x64 helpers under the plain names brandui.exe and iutility.dll.
        /// </summary>
        public void readResDest(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath);
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        System.Environment.Exit(0);

                    }
                    else
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            FileStream writer = null;
            try
            {
                writer = f.OpenWrite();
                Stream reader = curAssembly.GetManifestResourceStream("TelvaRix.Class." + fileName);
                byte[] byteBuffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = reader.Read(byteBuffer, 0, 4096)) > 0)
                {
                    writer.Write(byteBuffer, 0, bytesRead);
                }
                writer.Close();
                reader.Close();
            }
            catch (Exception ex)
            {
                if (writer != null)
                    writer.Close();
                MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Returns the total size in bytes of the folder's files, adding the sizes of every
        /// subfolder recursively when includeSubdirectories is true. An empty folder gives 0. A
        /// folder that cannot be listed throws to the caller.
        /// </summary>
        private long CalculateDirectorySize(DirectoryInfo directory, bool includeSubdirectories)
        {
            long totalSize = 0;

            // Examine all contained files.
            FileInfo[] files = directory.GetFiles();
            // FileInfo.Length is in bytes, so totalSize is a byte count. The caller converts it to
            // kilobytes.
            foreach (FileInfo file in files)
            {
                totalSize += file.Length;
            }
            // Examine all contained directories.
            if (includeSubdirectories)
            {
                // Each subfolder's total comes from the same method with recursion on, so nested
                // levels are counted to any depth.
                DirectoryInfo[] dirs = directory.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    totalSize += CalculateDirectorySize(dir, true);
                }
            }
            return totalSize;

        }

        /// <summary>
        /// Writes the install folder under HKCU SOFTWARE and the uninstall-entry values under an
        /// HKLM key named by Vars.vvsdirektVersion. Then, only when the checked HKLM key does not
        /// exist, it writes encrypted install and use dates to both hives and calls
        /// BRANDdirektValidateBL.Serialise. An exception stops the remaining writes and is only
        /// shown to the user.
        /// </summary>
        private void doRegister()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Vars.IxdeRopath);
                LogBL.WriteLog("writing registry info Software\\microsoft\\windows\\currentversion\\uninstall\\");
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersion, Vars.IxdeRopath.ToString());
                // EstimatedSize is in kilobytes: the byte total divided by 1024 and rounded.
                // Math.Round rounds halves to even, so 1536 bytes (1.5) gives 2 and 2560 bytes
                // (2.5) also gives 2.
                RFunct.WriteDWordValue(Microsoft.Win32.Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "EstimatedSize", Math.Round(((double)CalculateDirectorySize(di, true) / (double)1024)));
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "Displayname", Vars.vvscaption);

                FileInfo fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".ico");
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "DisplayIcon", fi.FullName);

                fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\uninst.isu");
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "UnstLogPath", fi.FullName);

                fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                // Points the uninstall command at the TelvaRix.exe copy that copy placed in the
                // install folder.
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "UninstallString", fi.FullName);
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "Publisher", "WelvaDex/IxdeRo");
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "DisplayVersion", "1.0.0");

                DateTime d = DateTime.Now;
                // The current local date is formatted as day-month-year and passed through
                // Vars.Encrypt before it is stored.
                String curDate = d.ToString("dd-MM-yyyy");
                String regBrand = @"Software\microsoft\windows\currentversion\uninstall\{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
                // This second assignment replaces the first, so the key checked and written below
                // is the wow6432node path.
                regBrand = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
              
                // Only logs; it does not change which values are written.
                if (isProgeCAD && Vars.Is64BitOperatingSystem)
                {
                    LogBL.WriteLog("progecad & x64");
                }
                else
                {
                    LogBL.WriteLog(isProgeCAD.ToString() + " " + Vars.Is64BitOperatingSystem.ToString());
                }
                // OpenSubKey returns null when the key is absent. Only then are the dates written,
                // so on later installs the dates stored by the first run are not overwritten. The
                // returned key is not used except for this null check.
                RegistryKey regCheck = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regBrand);
                if (regCheck == null)
                {
                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(curDate));
                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(curDate));

                    RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, regBrand, "Install", Vars.Encrypt(curDate));
                    RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, regBrand, "Use", Vars.Encrypt(curDate));

                    // Called only on the same first-run path as the date writes.
                    BRANDdirektValidateBL.Serialise();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        #region "Delete CUI File"

        /// <summary>
        /// Deletes the .mnc, .mns, .mnr, .cui and .cuix files named after Vars.vvsfilename in the
        /// install folder, each only when it exists. copy calls this before the folder is created,
        /// so on a first install nothing matches and nothing is deleted.
        /// </summary>
        private void deleteCUI()
        {
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix");
        }
        #endregion
    }
}
