/*
 * Installs or repairs a CAD add-on. It extracts embedded resources into a program folder, writes
 * Lisp loader scripts into the folder of each selected CAD host, and records uninstall data in the
 * registry. copy is the entry point. It creates the folder and opens its permissions through
 * folderControl, extracts the Files list with readRes, and posts progress to the UI through the
 * dispatcher-based helpers. It then loops over Vars.checkedIndex and branches on the entry caption
 * to copy binaries with the readRes variants, hook the loader into the host's startup file, edit
 * brandui.exe.config and copy the results into the host folder. Finally it writes the .in list and
 * calls doRegister; all steps share static state in Vars, including an install path that copy
 * gives a trailing separator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Windows;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Xml;
using System.Windows.Interop;
using TelvaRix.Class;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;

namespace TelvaRix
{
    /// <summary>
    /// Holds the whole install and repair routine. copy drives it, the readRes family turns
    /// embedded assembly resources into files on disk, and doRegister writes the registry entries
    /// once every file is in place.
    /// </summary>
    public class RepairCopyfile
    {
        // For multiThreading
        private Dispatcher dispatcher;
        /// <summary>
        /// copy sets this to true when the current entry matches the progecad test and to false
        /// when it matches the autocad or zwcad test, so after the loop it reflects the last entry
        /// that matched a branch. doRegister reads it only to choose a log line.
        /// </summary>
        bool isProgeCAD = false;

        /// <summary>
        ///  Folder control..
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public static bool folderControl(string directoryPath)
        {
            bool returnValue = false;
            try
            {
                //folder access control
                DirectoryInfo info = new DirectoryInfo(directoryPath);
                // Both attempts reuse this ACL object, so a Users rule that SetAccessRule added
                // before SetAccessControl threw is still in ds when the fallback writes the ACL
                // back.
                DirectorySecurity ds = info.GetAccessControl();
                try
                {
                    // SetAccessRule replaces any existing Allow rule for this SID instead of
                    // adding another one, so running repair several times leaves a single rule per
                    // identity.
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                    FileSystemAccessRule rule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow);

                    // Modify the security settings of the directory
                    ds.SetAccessRule(rule);
                    // Lack of rights to change the ACL surfaces here and sends control to the
                    // Everyone fallback in the catch below.
                    info.SetAccessControl(ds);
                }
                catch (Exception)
                {
                    // Fallback identity is the well-known World SID, with the same rights,
                    // inheritance and propagation as the first attempt.
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    FileSystemAccessRule rule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow);

                    // Modify the security settings of the directory
                    ds.SetAccessRule(rule);
                    info.SetAccessControl(ds);
                }
                // Reached only when one of the two ACL writes completed without throwing.
                returnValue = true;
            }
            catch (Exception E)
            {
                // The inner exception's message is appended only when there is one, so the text is
                // never built from a null InnerException.
                if (E.InnerException == null)
                    MessageBox.Show(E.Message + " " + E.StackTrace, Vars.vvsdirektVersion);
                else
                    MessageBox.Show(E.Message + " " + E.StackTrace + " " + E.InnerException.Message, Vars.vvsdirektVersion);
                // A false result makes copy show its own error and terminate the process.
                returnValue = false;

            }

            return returnValue;
        }


        /// <summary>
        /// Posts the label change to the UI dispatcher at Background priority and returns at once,
        /// without waiting for the update. copy must have stored the dispatcher field first,
        /// otherwise this throws on the calling worker thread.
        /// </summary>
        private void UpdateProgress(Label progressLabel, string msg)
        {
            bool ret = true;
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
            {
                progressLabel.SetValue(Label.ContentProperty, msg);
            }), null);

        }
        /// <summary>
        /// Queues a new Maximum for the bar on the UI thread. The values copy sends to
        /// SetProgressBarValue are percentages, so they fill the bar exactly only while Maximum
        /// stays at the ProgressBar default of 100.
        /// </summary>
        private void SetProgressBarMax(ProgressBar progressbar, int length)
        {
            bool ret = true;
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
            {
                progressbar.SetValue(ProgressBar.MaximumProperty, length);
            }), null);
        }
        /// <summary>
        /// An empty message is treated as a request to clear the box, and any other message is
        /// appended. Both actions are queued on the UI thread, so the caller may run on any thread.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, String msg)
        {
            bool ret = true;           
            // Comparison is with String.Empty, so a null message takes the append branch rather
            // than the clear branch.
            if (msg == String.Empty)
            {
                dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
                {
                    // Selecting everything and replacing the selection text with empty clears the
                    // whole document in one queued step.
                    richtxt.SelectAll();
                    richtxt.Selection.Text = String.Empty;

                }), null);
            }
            else
            {
                dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
                {
                    // Each message starts on its own line, and the view is scrolled to the end so
                    // the newest text stays visible.
                    richtxt.AppendText(Environment.NewLine + msg);
                    richtxt.ScrollToEnd();
                    richtxt.Refresh();
                }), null);
            }
        }
        /// <summary>
        /// The value is a double, so fractional percentages such as 33.33 reach the bar unchanged.
        /// </summary>
        private void SetProgressBarValue(ProgressBar progressbar, double value)
        {
            bool ret = true;
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
            {
                progressbar.SetValue(ProgressBar.ValueProperty, value);
            }), null);
        }
        /// <summary>
        /// Forces a layout pass of the progress view, queued at the same Background priority as the
        /// other helpers.
        /// </summary>
        private void UpdateProgressLayout(UI_Progress uiprogress)
        {
            bool ret = true;
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
            {
                uiprogress.UpdateLayout();
            }), null);
        }

        /// <summary>
        /// Returns true when every file step and the call to doRegister finish without an uncaught
        /// exception. Errors that the readRes helpers and doRegister catch are shown in message
        /// boxes and do not change the result. Some failures end the process with Environment.Exit
        /// instead of returning.
        /// </summary>
        public bool copy(ProgressBar progressbar, Label progresslbl, Dispatcher _dispatcher)
        {
            try
            {
                // This must be stored before any progress helper runs, because all of them post
                // through the dispatcher field.
                dispatcher = _dispatcher; 
                Regfun rsc = new Regfun();                
                // Each selected entry is cast to string[] here, before any file is touched, so a
                // malformed entry throws right away and the outer catch returns false.
                foreach (int i in Vars.checkedIndex)
                {
                    string[] arr = (string[])Vars.acadList[i];                    
                }
                // Removes leftover menu files from the install folder before anything new is
                // written. It does nothing when the folder does not exist yet.
                deleteCUI();
                
                // The worker thread only posts the label change. The actual UI update happens
                // later on the dispatcher thread.
                Thread newThread = new Thread(() => UpdateProgress(progresslbl, "Installerar..."));
                newThread.Start();
                
                // Creating the folder can fail for lack of rights. The error is shown and copy
                // returns false before any file is extracted.
                if (!Directory.Exists(Vars.IxdeRopath))
                {
                    try
                    {
                        Directory.CreateDirectory(Vars.IxdeRopath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }
                }
                // If the permissions cannot be set, the process exits with code 0 instead of
                // returning false to the caller.
                if (!folderControl(Vars.IxdeRopath))
                {
                    MessageBox.Show("Error: Unable to Create " + Vars.IxdeRopath.ToString() + " Folder", Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Environment.Exit(0);
                }


                // Writing to log file
                LogBL.WriteLog("Installerar...");
                

                string[] dwgSupportFilesList = new string[] { };
                // readRes extracts every name here into the install folder, looking first under
                // the Brand resource prefix and, for .dwg and .slb names, also under the fallback
                // prefixes. Some names are built from Vars.brandfilename. A name listed twice is
                // extracted twice, and readRes deletes the first copy before writing the second.
                // The array length, duplicates included, is the denominator of the progress
                // percentage.
                string[] Files = {                     
                                     "ANDRTXT.dwg", "isocp2.shx", "IxdeRoBRAND.ico","IxdeRoRegisterBRAND.exe","IxdeRoLicTransfer.exe",
                        "DotRas.dll", "IxdeRoBRAND.pdf","IxdeRo_BRAND_manual.pdf","IXDERO_LICENSAVTAL_AVSEENDE_PROGRAMVARA.pdf","bh90a.config","bh90b.config",
                        Vars.brandfilename+".dll", Vars.brandfilename+ ".lsp", Vars.brandfilename+".dcl", Vars.brandfilename+"_ACAD.mnu", Vars.brandfilename+"_ICAD.mnu",
                        "brandui.exe.config","cproperties.config","HDBrandLine.dwg","properties.config",
                        "BDURCIR.dwg","A0.dwg","A1L.dwg","A1LL.dwg","A2L.dwg","A2LL.dwg","A3L.dwg","A3LL.dwg","A3S.dwg","A3XL.dwg",
                        "A4L.dwg","A4S.dwg","CDRHA11.dwg","CDRHA12.dwg","CDRHA13.dwg","CDRHA3.dwg","CDRHA4.dwg","REF1.dwg","REF2.dwg","REF3.dwg",
                        "REF4.dwg","REF5.dwg","REF6.dwg","REF7.dwg","revpil.dwg",
                        "BD001.dwg","BD002.dwg","BD003.dwg","BD004.dwg","BD005.dwg","BD006.dwg","BD007.dwg","BD008.dwg",
                        "BD009.dwg","BD010.dwg","BD011.dwg","BD012.dwg","BD013.dwg","BD014.dwg","BD015.dwg","BD016.dwg",
                        "BD017.dwg","BD018.dwg","BD019.dwg","BD020.dwg","BD021.dwg","BD022.dwg","BD023.dwg","BD024.dwg",
                        "BD025.dwg","BD026.dwg","BD027.dwg","BD028.dwg","BD029.dwg","BD030.dwg","BD031.dwg","BD032.dwg",
                        "BD033.dwg","BD034.dwg","BD035.dwg","BD036.dwg","BD037.dwg","BD038.dwg","BD039.dwg","BD040.dwg",
                        "BD041.dwg","BD042.dwg","BD043.dwg","BD044.dwg",
                        "BDBCBET-EIC.dwg","BDBCBET-EICSa.dwg","BDBCBET-EICSm.dwg","BDBCBET-EISa.dwg","BDBCBET-EISm.dwg","BDBCBET.dwg","BDBCGBET.dwg",
                        "BDBCBETR.dwg","BDBCBET-EICR.dwg","BDBCBET-EICSaR.dwg","BDBCBET-EISaR.dwg","BDBCBET-EISmR.dwg","BDBCBET-EICSmR.dwg","BDBCGBETR.dwg",
                        "BDUS001A.dwg","BDUS001P.dwg","BDUS001S.dwg","BDUS002.dwg","BDUS003.dwg","BDUS004.dwg","BDUS005.dwg","BDUS006.dwg",
                        "BDUS007.dwg","BDUS008.dwg","BDUS009.dwg","BDUS010.dwg","BDUS015.dwg","BDUS016.dwg","BDUS017.dwg","BDUS018.dwg",
                        "uninst.isu",Vars.brandfilename + ".dwt","BRAND.ctb",
                        "BDUS006U.dwg","BDURREC.dwg","BDRECSTAIR.dwg",      
                        "BDI0105.dwg","BDCIRSTAIR.dwg","BDI0101.dwg","BDI0102.dwg","BDI0103.dwg","BDI0104.dwg","BDI0105.dwg",
                        "BDI0106.dwg","BDI0108.dwg","BDI0109.dwg","BDI0110.dwg","BDI0111.dwg","BDI0112.dwg","BDI0113.dwg",
                        "BDI0115.dwg","BDI0116.dwg","BDI0117.dwg","BDI0118.dwg","BDI0119.dwg","BDI0120.dwg","BDI0121.dwg",
                        "BDI0122.dwg","BDI0123.dwg","BDI0124.dwg","BDI0125.dwg","BDI0126.dwg","BDI0127.dwg","BDI0128.dwg","BDI0129.dwg","BDI0130.dwg"
                        ,"BDI0132.dwg","BDI0133.dwg","BDI0134.dwg"
                        ,"BDI0201.dwg","BDI0202.dwg"
                        ,"BDI0207.dwg","BDI0208.dwg","BDI0209.dwg"
                        ,"BDI0301.dwg","BDI0302.dwg","BDI0303.dwg","BDI0304.dwg","BDI0305.dwg"
                        ,"BDI0306.dwg","BDI0307.dwg","BDI0308.dwg","BDI0309.dwg","BDI0310.dwg"
                        ,"BDI0311.dwg","BDI0312.dwg","BDI0313.dwg","BDI0314.dwg","BDI0315.dwg"
                        ,"BDI0316.dwg","BDI0317.dwg","BDI0318.dwg","BDI0319.dwg","BDI0320.dwg"
                        ,"BDI0321.dwg","BDI0322.dwg","BDI0323.dwg"
                        ,"BDI0402.dwg","BDI0403.dwg","BDI0404.dwg","BDI0405.dwg"
                        ,"BDI0407.dwg"
                        ,"BDIR0101.dwg","BDIR0102.dwg","BDIR0103.dwg","BDIR0104.dwg" 
                        ,"BDIR0105.dwg","BDIR0106.dwg","BDIR0107.dwg","BDIR0108.dwg" 
                        ,"BDIR0109.dwg","BDIR0110.dwg","BDIR0111.dwg","BDIR0112.dwg" 
                        ,"BDIR0113.dwg","BDIR0114.dwg","BDIR0115.dwg","BDIR0116.dwg" 
                        ,"BDIR0117.dwg","BDIR0201.dwg","BDIR0202.dwg","BDIR0203.dwg"
                        ,"BDIR0204.dwg","BDIR0205.dwg","BDIR0301.dwg","BDIR0302.dwg"
                        ,"BDIR0303.dwg","BDIR0304.dwg","BDIR0305.dwg","BDIR0306.dwg"
                        ,"BDIR0307.dwg","BDIR0308.dwg","BDIR0309.dwg","BDIR0310.dwg"
                        ,"BDIR0311.dwg","BDIR0312.dwg","BDIR0313.dwg","BDIR0314.dwg"
                        ,"BDIR0315.dwg","BDIR0316.dwg","BDIR0317.dwg","BDIR0318.dwg"
                        ,"BDIR0319.dwg","BDIR0320.dwg","BDIR0401.dwg","BDIR0402.dwg"
                        ,"BDIR0403.dwg","BDIR0404.dwg","BDIR0405.dwg","BDIR0501.dwg"
                        ,"BDIR0502.dwg","BDIR0503.dwg","BDIR0504.dwg","BDIR0505.dwg"
                        ,"BDIR0506.dwg","BDIR0507.dwg","BDIR0508.dwg","BDIR0509.dwg"
                        ,"BDIR0510.dwg","BDIR0511.dwg","BDIR0512.dwg","BDIR0513.dwg"
                        ,"BDIR0514.dwg","BDIR0515.dwg" 
                        ,"BDSAM-001.dwg","BDSAM-002.dwg","BDSAM-003.dwg","BDSAM-004.dwg"
                        ,"BDSAM-005.dwg","BDSAM-006.dwg","BDSAM-007.dwg","BDSAM-008.dwg"
                        ,"BDSAM-009.dwg","BDSAM-010.dwg","BDSAM-011.dwg","BDSAM-012.dwg"
                        ,"BDSAM-013.dwg","BDSAM-014.dwg","BDSAM-015.dwg","BDSAM-016.dwg"
                        ,"BDSAM-017.dwg","BDSAM-100.dwg","BDSAM-101.dwg","BDSAM-102.dwg"
                        ,"BDSAM-103.dwg","BDSAM-104.dwg","BDSAM-105.dwg","BDSAM-106.dwg"
                        ,"BDSAM-107.dwg","BDSAM-108.dwg","BDSAM-109.dwg","BDSAM-110.dwg"
                        ,"BDSAM-111.dwg","BDSAM-112.dwg","BDSAM-113.dwg","BDSAM-114.dwg"
                        ,"BDSAM-115.dwg","BDSAM-116.dwg","BDSAM-117.dwg","BDSAM-118.dwg"
                        ,"BDSAM-119.dwg","BDSAM-120.dwg","BDSAM-121.dwg","BDSAM-122.dwg"
                        ,"BDSAM-123.dwg","BDSAM-124.dwg","BDSAM-125.dwg","BDSAM-126.dwg"
                        ,"BDSAM-127.dwg","BDSAM-128.dwg","BDSAM-129.dwg","BDSAM-201.dwg"
                        ,"BDSAM-202.dwg","BDSAM-203.dwg","BDSAM-204.dwg","BDSAM-205.dwg"
                        ,"BDSAM-206.dwg","BDSAM-207.dwg","BDSAM-208.dwg","BDSAM-209.dwg"
                        ,"BDSAM-210.dwg","BDSAM-211.dwg","BDSAM-212.dwg","BDSAM-213.dwg"
                        ,"BDSAM-214.dwg","BDSAM-215.dwg","BDSAM-216.dwg","BDSAM-217.dwg"
                        ,"BDSAM-218.dwg","BDSAM-219.dwg","BDSAM-220.dwg","BDSAM-221.dwg"
                        ,"BDSAM-222.dwg","BDSAM-223.dwg","BDSAM-224.dwg","BDSAM-225.dwg"
                        ,"BDSAM-226.dwg","BDSAM-227.dwg","BDSAM-228.dwg","BDSAM-229.dwg"
                        ,"BDSAM-230.dwg","BDSAM-231.dwg","BDSAM-232.dwg","BDSAM-233.dwg"
                        ,"BDSAM-234.dwg","BDSAM-235.dwg","BDSAM-236.dwg","BDSAM-237.dwg"
                        ,"BDSAM-238.dwg","BDSAM-239.dwg","BDSAM-240.dwg","BDSAM-241.dwg"
                        ,"BDSAM-242.dwg","BDSAM-243.dwg","BDSAM-244.dwg","BDSAM-245.dwg"
                        ,"BDSAM-246.dwg","BDSAM-247.dwg","BDSAM-248.dwg","BDSAM-249.dwg"
                        ,"BDSAM-250.dwg","BDSAM-251.dwg","BDSAM-252.dwg","BDSAM-253.dwg"
                        ,"BDSAM-254.dwg","BDSAM-255.dwg","BDSAM-256.dwg","BDSAM-257.dwg"
                        ,"BDSAM-258.dwg","BDSAM-259.dwg","BDSAM-260.dwg","BDSAM-301.dwg"
                        ,"BDSAM-302.dwg","BDSAM-303.dwg","BDSAM-304.dwg","BDSAM-305.dwg"
                        ,"BDSAM-306.dwg","BDSAM-307.dwg","BDSAM-308.dwg","BDSAM-309.dwg"
                        ,"BDSAM-310.dwg","BDSAM-311.dwg","BDSAM-312.dwg","BDSAM-313.dwg"
                        ,"BDSAM-314.dwg","BDSAM-315.dwg","BDSAM-316.dwg","BDSAM-317.dwg"
                        ,"BDSAM-318.dwg","BDSAM-319.dwg","BDSAM-320.dwg","BDSAM-321.dwg"
                        ,"BDSAM-322.dwg","BDSAM-323.dwg","BDSAM-324.dwg","BDSAM-325.dwg"
                        ,"BDSAM-326.dwg","BDSAM-327.dwg","BDSAM-328.dwg","BDSAM-329.dwg"
                        ,"BDSAM-330.dwg" 
                        ,"BDSAM-401.dwg","BDSAM-402.dwg","BDSAM-403.dwg","BDSAM-404.dwg"
                        ,"BDSAM-405.dwg","BDSAM-406.dwg","BDSAM-407.dwg","BDSAM-408.dwg"
                        ,"BDSAM-409.dwg" 
                        ,"BDSAM-601.dwg","BDSAM-602.dwg","BDSAM-603.dwg","BDSAM-604.dwg"
                        ,"BDSAM-605.dwg","BDSAM-606.dwg","BDSAM-607.dwg","BDSAM-608.dwg"
                        ,"BDSAM-609.dwg","BDSAM-610.dwg"
                        ,"BDSAM-GHS1.dwg","BDSAM-GHS2.dwg","BDSAM-GHS3.dwg"
                        ,"BDSAM-GHS4.dwg","BDSAM-GHS5.dwg","BDSAM-GHS6.dwg"
                        ,"BDSAM-GHS7.dwg","BDSAM-GHS8.dwg","BDSAM-GHS9.dwg"
                        ,"SLBBRAND.slb"
                    };
                
                
                // Reset to an empty list on every run, so the print-style loop near the end copies
                // nothing unless entries are added to this list while copy runs.
                Vars.PrintStyleFolder = new List<String>();

                #region Copying support files
                // The readRes helpers read every embedded file from this assembly, the one running
                // this code.
                Assembly curAssembly = Assembly.GetExecutingAssembly();
                string[] resources = curAssembly.GetManifestResourceNames();

                // Collects one line per selected entry, with fields joined by '$'. The lines are
                // written to the .in file after the loop.
                ArrayList acadli = new ArrayList();

                int count = 1;
                // Each file is extracted before the label is updated, so the label names the file
                // that was just written.
                foreach (string name in Files)
                {
                    readRes(name, Vars.IxdeRopath.ToString(), curAssembly);

                    newThread = new Thread(() => UpdateProgress(progresslbl, "Kopiera filer: " + name + "..."));
                    newThread.Start();

                    LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\" + name + "...");

                    // A copy of count is taken inside the loop so each lambda sees its own value.
                    // A lambda capturing count itself could read it after later increments. For
                    // example, with 200 names the 50th file sends 50 * 100 / 200 = 25 to the bar.
                    int progressIndex = count;
                    newThread = new Thread(() => SetProgressBarValue(progressbar, (progressIndex * 100d / Files.Length) * 1d));
                    newThread.Start();

                    // count starts at 1, so the last file sends exactly 100.
                    count = count + 1;
                }

                // The label names TelvaRix.exe now, but the executable is copied later, once per
                // selected entry inside the loop below.
                newThread = new Thread(() => UpdateProgress(progresslbl, "Kopiera filer: TelvaRix.exe..."));
                newThread.Start();

                // loops through checked items in the varaiables list.
                // the loop inside transfer the values from the variable to an Arraylist
                // the value is stored with a $ sign
                foreach (int i in Vars.checkedIndex)
                {
                    // Index 0 is placed second, index 1 first and index 2 last.
                    string[] arr = (string[])Vars.acadList[i];
                    // For an entry whose elements are A, C:\Host and Host caption, the stored line
                    // is C:\Host$A$Host caption.
                    acadli.Add(arr[1] + "$" + arr[0] + "$" + arr[2]);
                }
                // for each selected acad index the following is done
                foreach (int i in Vars.checkedIndex)
                {
                    // APPL path, APP File name, Caption name  
                    string[] arr = (string[])Vars.acadList[i];
                    // Registering ARX files
                    rsc.doInstall(arr[1], arr[2]);

                    // Name of the startup file inside the host's Support folder. Only the autocad
                    // branch assigns it; it is declared per entry, so it starts empty each time.
                    string supportpath = string.Empty;
                    LogBL.WriteLog("Search Path added ");                    
                    #region AUTOCAD
                    // The branch is chosen by a case-insensitive substring test on index 2. The
                    // first match in the order autocad, zwcad, progecad wins. An entry that
                    // matches none gets no loader script but still goes through the shared config
                    // and copy steps after the branches.
                    if (arr[2].ToLower().Contains("autocad"))
                    {
                        LogBL.WriteLog("autocad ");

                        isProgeCAD = false;
                        // Versions are tested in the order r18.2, r19.0, r19.1, r20. A caption
                        // matching none of them extracts no native binaries and leaves supportpath
                        // empty.
                        if (arr[2].ToLower().Contains("r18.2"))
                        {
                            LogBL.WriteLog("r18.2 ");
                            supportpath = "acad2012doc.lsp";
                            // The 64-bit binaries are used only when the OS is 64-bit and the
                            // entry was not found under the registry's 32-bit WOW6432Node view.
                            if (Vars.Is64BitOperatingSystem && !(arr[2].ToLower().Contains("wow6432node")))
                            {
                                // readRes keeps the resource file names, so the x64 variants land
                                // as branduix64.exe and iutilityx64.dll. The rename to the plain
                                // names happens after the branches.
                                readRes((Vars.brandfilename) + "64.arx", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + Vars.IxdeRopath.ToString());
                                readRes("branduix64.exe", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + Vars.IxdeRopath.ToString());
                                readRes("iutilityx64.dll", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                // The 32-bit native module and the plain-named UI files are
                                // extracted under their own names, so no rename step applies to
                                // them.
                                readRes((Vars.brandfilename) + "32.arx", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + Vars.IxdeRopath.ToString());
                                readRes("brandui.exe", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + Vars.IxdeRopath.ToString());
                                readRes("iutility.dll", Vars.IxdeRopath.ToString(), curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                        }
                        else if (arr[2].ToLower().Contains("r19.0"))
                        {
                            // From this version on, readResDest writes to explicit target paths.
                            supportpath = "acad2013.lsp";
                            if (Vars.Is64BitOperatingSystem && !(arr[2].ToLower().Contains("wow6432node")))
                            {
                                // readResDest takes a full destination path, so the x64 resources
                                // are written straight under the plain names brandui.exe and
                                // iutility.dll. Because those files then exist, the rename step
                                // after the branches is skipped.
                                readResDest((Vars.brandfilename) + "64.arx", Vars.IxdeRopath.ToString() + "\\" + (Vars.brandfilename) + "64.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + Vars.IxdeRopath.ToString());
                                readResDest("branduix64.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + Vars.IxdeRopath.ToString());
                                readResDest("iutilityx64.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                readResDest((Vars.brandfilename) + "32.arx", Vars.IxdeRopath.ToString() + "\\" + (Vars.brandfilename) + "32.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + Vars.IxdeRopath.ToString());
                                readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + Vars.IxdeRopath.ToString());
                                readResDest("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                        }
                        else if (arr[2].ToLower().Contains("r19.1"))
                        {
                            // Same extraction as the r19.0 case; only the name of the host startup
                            // file differs.
                            supportpath = "acad2014.lsp";
                            if (Vars.Is64BitOperatingSystem && !(arr[2].ToLower().Contains("wow6432node")))
                            {
                                readResDest((Vars.brandfilename) + "64.arx", Vars.IxdeRopath.ToString() + "\\" + (Vars.brandfilename) + "64.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + Vars.IxdeRopath.ToString());
                                readResDest("branduix64.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + Vars.IxdeRopath.ToString());
                                readResDest("iutilityx64.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                readResDest((Vars.brandfilename) + "32.arx", Vars.IxdeRopath.ToString() + "\\" + (Vars.brandfilename) + "32.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + Vars.IxdeRopath.ToString());
                                readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + Vars.IxdeRopath.ToString());
                                readResDest("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                        }
                        else if (arr[2].ToLower().Contains("r20"))
                        {
                            // The r20.1 test sits inside the r20 test. A caption containing r20.1
                            // selects acad2016.lsp; any other r20 caption selects acad2015.lsp.
                            if (arr[2].ToLower().Contains("r20.1"))
                                supportpath = "acad2016.lsp";
                            else
                                supportpath = "acad2015.lsp";

                            if (Vars.Is64BitOperatingSystem && !(arr[2].ToLower().Contains("wow6432node")))
                            {
                                // For every r20 caption, the native module and UI executable come
                                // from the acad2015 resource folder, while iutility still comes
                                // from the shared Class resources through readResDest.
                                readResDestAC2015((Vars.brandfilename) + "64.arx", Vars.IxdeRopath.ToString() + "\\" + (Vars.brandfilename) + "64.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "64.arx copied to " + Vars.IxdeRopath.ToString());
                                readResDestAC2015("branduix64.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("branduix64.exe copied to " + Vars.IxdeRopath.ToString());
                                readResDest("iutilityx64.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutilityx64.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                            else
                            {
                                readResDestAC2015((Vars.brandfilename) + "32.arx", Vars.IxdeRopath.ToString() + "\\" + (Vars.brandfilename) + "32.arx", curAssembly);
                                LogBL.WriteLog(Vars.brandfilename + "32.arx copied to " + Vars.IxdeRopath.ToString());
                                readResDestAC2015("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                                LogBL.WriteLog("brandui.exe copied to " + Vars.IxdeRopath.ToString());
                                readResDest("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                                LogBL.WriteLog("iutility.dll copied to " + Vars.IxdeRopath.ToString());
                            }
                        }                                                        

                        string str = null;
                        Boolean upd = false;
                        StringBuilder sb = new StringBuilder();
                        // Startup file inside the host folder's Support subfolder. Its name
                        // depends on the version matched above.
                        FileInfo fi0 = new FileInfo(arr[1] + "\\Support\\" + supportpath);
                        try
                        {
                            // A missing file is seeded with a single (princ), so there is always
                            // content to read and to keep after the load line is prepended.
                            if (!fi0.Exists)
                            {
                                File.WriteAllText(fi0.FullName, "(princ)", System.Text.Encoding.UTF8);
                            }
                            using (FileStream fs = new FileStream(fi0.FullName, FileMode.Open))
                            {

                                using (StreamReader sr = new StreamReader(fs))
                                {
                                    str = sr.ReadToEnd();

                                }
                            }
                        }
                        catch (Exception E)
                        {
                            // Read and create failures are only logged. str then stays null, and
                            // the host startup file is left untouched further down.
                            LogBL.WriteLog(E.Message + " " + E.StackTrace + " create/read " + fi0.FullName);
                        }

                        // Ensures a trailing separator on the shared install path. The generated
                        // Lisp relies on it to append file names directly to suppath, and later
                        // entries see the changed value too.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }

                        // Backslashes are doubled for Lisp string literals, so an install path
                        // C:\X\ appears in the script as C:\\X\\.
                        string suppath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\");
                        // The loader script is first written into the install folder and then
                        // copied into the host folder. CreateText overwrites any earlier version.
                        FileInfo fi1 = new FileInfo((Vars.IxdeRopath.ToString() + "\\" + (Vars.vvsfilename) + "_acad.lsp"));
                        StreamWriter sw0 = fi1.CreateText();
                       

                        // One-time menu unload. When a _menuunload.lsp marker exists in the
                        // install folder and no _menuunload.done file does, the brandd group is
                        // unloaded and the .done file is written, so later sessions skip this
                        // block.
                        sw0.WriteLine(" (if (and (findfile \"" + suppath + Vars.vvsfilename  + "_menuunload.lsp\") (not (findfile \"" + suppath + Vars.vvsfilename + "_menuunload.done\")))");
                      
                        sw0.WriteLine("   (progn");
                        sw0.WriteLine("        (command \"_menuunload\" \"brandd\")");
                        sw0.WriteLine("        (setq unloadfile (open \"" + suppath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                        sw0.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sw0.WriteLine("        (close unloadfile)");
                        sw0.WriteLine("    )");
                        sw0.WriteLine("  )");
                        // Characters 13 to 16 of the ver string are compared with 2014. On a
                        // match, the install path is appended to TRUSTEDPATHS unless a
                        // case-insensitive search finds it already there, so repeated loads add it
                        // only once.
                        sw0.WriteLine(" (if (and (= (substr (ver) 13 4) \"2014\") (not (vl-string-search (strcase \"" + suppath + "\") (strcase (getvar \"TRUSTEDPATHS\"))))) (setvar \"TRUSTEDPATHS\" (strcat (getvar \"TRUSTEDPATHS\") \";\" \"" + suppath + "\"))) ");
                        // loaded holds the brandd menu group state and decides which arm of the
                        // following if runs.
                        sw0.WriteLine("(setq loaded (menugroup \"brandd\"))");
                        sw0.WriteLine("(if (= loaded nil)");
                        // Then-arm, used when the group is not loaded. It loads the .mnu when
                        // brandui.exe is in the host folder and the .mnu is in the install folder.
                        // Otherwise it unloads the group if brandui.exe or the .cuix file is
                        // missing.
                        sw0.WriteLine("(if (and (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + suppath + Vars.vvsfilename + ".mnu\")) (command \"_menuload\" \"" + suppath + Vars.vvsfilename + ".mnu\") (if (or (= (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (= (findfile \"" + suppath + Vars.vvsfilename  + ".cuix\") nil)) (command \"_menuunload\" \"brandd\")))");
                        // Else-arm of the if opened two lines up, used when the group is already
                        // loaded. It unloads the group if brandui.exe or the .mnu file is gone.
                        // The final parenthesis closes that outer if.
                        sw0.WriteLine("(if (or (= (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (= (findfile \"" + suppath + Vars.vvsfilename + ".mnu\") nil)) (command \"_menuunload\" \"brandd\")))");
                        // Inserts the brandd POP1 menu at position P8 only when the group is
                        // loaded and that menu is not already shown.
                        sw0.WriteLine("(if (menugroup \"brandd\") (if (= (menucmd \"brandd.pop1=?\") nil) (menucmd \"P8=+brandd.POP1\")))");

                        // The module name in the script follows the same 64-bit test used when
                        // extracting, so the script loads the file that was actually written for
                        // this entry.
                        if (Vars.Is64BitOperatingSystem && !(arr[2].ToLower().Contains("wow6432node")))
                        {
                            // arxload runs only when the module is not already in the (arx) list
                            // and both brandui.exe and the module file exist, so reloading the
                            // script does not load the module twice.
                            sw0.WriteLine("(if (= (member \"" + Vars.vvsfilename + "64.arx\" (arx)) nil)");
                            sw0.WriteLine("(if (and (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + suppath + Vars.vvsfilename + "64.arx\")) (arxload \"" + suppath + Vars.vvsfilename + "64.arx\"))");
                            sw0.WriteLine(")");
                        }
                        else
                        {
                            sw0.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.arx\" (arx)) nil)");
                            sw0.WriteLine("(if (and (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + suppath + Vars.vvsfilename + "32.arx\")) (arxload \"" + suppath + Vars.vvsfilename + "32.arx\"))");
                            sw0.WriteLine(")");
                        }

                        // The main Lisp file is loaded at most once per session, guarded by
                        // BrandLispLoaded, and only when the environment variable validlicense
                        // equals TRUE.
                        sw0.WriteLine("(if (and (= BrandLispLoaded nil) (= (getenv \"validlicense\") \"TRUE\"))");
                        sw0.WriteLine("(if (and (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") (findfile \"" + suppath + Vars.vvsfilename + ".lsp\")) (load \"" + suppath + Vars.vvsfilename + ".lsp\"))");
                        sw0.WriteLine(")");

                        // Fixed unit settings are applied each time the script runs, and
                        // NEWINSTALL is reset to 0.
                        sw0.WriteLine("(setvar \"insunits\" 4)");
                        sw0.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sw0.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                        sw0.WriteLine("(setenv \"NEWINSTALL\" \"0\")");
                        sw0.Close();

                        // Overwrites the copy in the host folder, so a repair always replaces an
                        // older loader.
                        fi1.CopyTo(arr[1] + "\\" + Vars.vvsfilename + "_acad.lsp", true);

                        // Case-insensitive check for the exact load expression, whose search text
                        // contains the host path with doubled backslashes. If the expression is
                        // absent, the file is rebuilt with the load line first and the original
                        // text after it. If present, nothing changes, so repeated runs add the
                        // line only once.
                        if (str != null && !str.ToLower().Contains("(load \"" + arr[1].Replace("\\", "\\\\").ToLower() + "\\\\" + Vars.vvsfilename.ToLower() + "_acad.lsp\")"))
                        {
                            // FileMode.Create truncates the file, which is why the whole original
                            // text in str is written back after the new line.
                            using (FileStream fs3 = new FileStream(arr[1] + "\\Support\\" + supportpath, FileMode.Create))
                            {
                                using (StreamWriter sw1 = new StreamWriter(fs3))
                                {
                                    sw1.WriteLine("(if (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\") (load \"" + arr[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\"))");
                                    sw1.Write(str);
                                }
                            }
                        }
                        // FileInfo.Delete does nothing when the file is missing, so this line is
                        // harmless on a fresh folder.
                        FileInfo fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        fi.Delete();
                        // The log line names the startup file even when it was left unchanged.
                        LogBL.WriteLog(arr[1] + "\\Support\\" + supportpath + " Updated");
                    } 
                    #endregion

                    #region ZWCAD
                    else if (arr[2].ToLower().Contains("zwcad"))
                    {
                        LogBL.WriteLog("zwcad ");
                        // Only doRegister's log reads this flag.
                        isProgeCAD = false;

                        {

                            // This branch extracts only the 32-bit module, whatever the OS
                            // bitness. All targets are full paths, and brandui.exe comes from the
                            // shared Class resources rather than the zwcad folder.
                            readResDestZW(Vars.vvsfilename + "32.zrx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.zrx", curAssembly);
                            readResDestZW("iutility.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll", curAssembly);
                            readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe", curAssembly);
                            readResDestZW("Interop.ZWCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.ZWCAD.dll", curAssembly);
                        }

                        // Reads or seeds the host startup file the same way as the autocad branch,
                        // with the same log-only handling of failures.
                        string str = null;
                        StringBuilder sb = new StringBuilder();
                        FileInfo fi0 = new FileInfo(arr[1] + "\\Support\\" + supportpath);
                        try
                        {
                            if (!fi0.Exists)
                            {
                                File.WriteAllText(fi0.FullName, "(princ)", System.Text.Encoding.UTF8);
                            }
                            using (FileStream fs = new FileStream(fi0.FullName, FileMode.Open))
                            {

                                using (StreamReader sr = new StreamReader(fs))
                                {
                                    str = sr.ReadToEnd();

                                }
                            }
                        }
                        catch (Exception E)
                        {
                            LogBL.WriteLog(E.Message + " " + E.StackTrace + " create/read " + fi0.FullName);
                        }

                        // Same trailing-separator rule as in the autocad branch, needed here for
                        // the same reason.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }

                        string suppath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\");
                        // This branch's loader is named _zcad.lsp. Its body follows the autocad
                        // script except for the module extension and the unload tests.
                        FileInfo fi1 = new FileInfo((Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_zcad.lsp"));
                        StreamWriter sw0 = fi1.CreateText();


                        sw0.WriteLine(" (if (and (findfile \"" + suppath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + suppath + Vars.vvsfilename + "_menuunload.done\")))");

                        sw0.WriteLine("   (progn");
                        sw0.WriteLine("        (command \"_menuunload\" \"brandd\")");
                        sw0.WriteLine("        (setq unloadfile (open \"" + suppath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                        sw0.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sw0.WriteLine("        (close unloadfile)");
                        sw0.WriteLine("    )");
                        sw0.WriteLine("  )");
                        sw0.WriteLine(" (if (and (= (substr (ver) 13 4) \"2014\") (not (vl-string-search (strcase \"" + suppath + "\") (strcase (getvar \"TRUSTEDPATHS\"))))) (setvar \"TRUSTEDPATHS\" (strcat (getvar \"TRUSTEDPATHS\") \";\" \"" + suppath + "\"))) ");
                        sw0.WriteLine("(setq loaded (menugroup \"brandd\"))");
                        sw0.WriteLine("(if (= loaded nil)");
                        // Unlike the autocad script, the not-loaded arm here unloads only when
                        // brandui.exe is missing. In this branch's script, the host path and the
                        // file names are joined without an added separator.
                        sw0.WriteLine("(if (and (findfile \"" + arr[1].Replace("\\", "\\\\") + "brandui.exe\") (findfile \"" + suppath + Vars.vvsfilename + ".mnu\")) (command \"_menuload\" \"" + suppath + Vars.vvsfilename + ".mnu\") (if (or (= (findfile \"" + arr[1].Replace("\\", "\\\\") + "brandui.exe\") nil)) (command \"_menuunload\" \"brandd\")))");
                        sw0.WriteLine("(if (or (= (findfile \"" + arr[1].Replace("\\", "\\\\") + "brandui.exe\") nil) (= (findfile \"" + suppath + Vars.vvsfilename + ".mnu\") nil)) (command \"_menuunload\" \"brandd\")))");
                        sw0.WriteLine("(if (menugroup \"brandd\") (if (= (menucmd \"brandd.pop1=?\") nil) (menucmd \"P8=+brandd.POP1\")))");
                        {
                            // The module check and load use the .zrx extension against the same
                            // (arx) list. There is no 64-bit variant.
                            sw0.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.zrx\" (arx)) nil)");
                            sw0.WriteLine("(if (and (findfile \"" + arr[1].Replace("\\", "\\\\") + "brandui.exe\") (findfile \"" + suppath + Vars.vvsfilename + "32.zrx\")) (arxload \"" + suppath + Vars.vvsfilename + "32.zrx\"))");
                            sw0.WriteLine(")");
                        }

                        sw0.WriteLine("(if (and (= BrandLispLoaded nil) (= (getenv \"validlicense\") \"TRUE\"))");
                        sw0.WriteLine("(if (and (findfile \"" + arr[1].Replace("\\", "\\\\") + "brandui.exe\") (findfile \"" + suppath + Vars.vvsfilename + ".lsp\")) (load \"" + suppath + Vars.vvsfilename + ".lsp\"))");
                        sw0.WriteLine(")");

                        sw0.WriteLine("(setvar \"insunits\" 4)");
                        sw0.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sw0.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                        sw0.WriteLine("(setenv \"NEWINSTALL\" \"0\")");
                        sw0.Close();

                        // Overwrites the host-folder copy, as in the autocad branch.
                        fi1.CopyTo(arr[1] + "\\" + Vars.vvsfilename + "_zcad.lsp", true);
                        // The search string joins the host path and file name the same way as the
                        // line written below, so the check matches what this branch writes.
                        if (str != null && !str.ToLower().Contains("(load \"" + arr[1].Replace("\\", "\\\\").ToLower() + Vars.vvsfilename.ToLower() + "_zcad.lsp\")"))
                        {
                            using (FileStream fs3 = new FileStream(arr[1] + "\\Support\\" + supportpath, FileMode.Create))
                            {
                                using (StreamWriter sw1 = new StreamWriter(fs3))
                                {
                                    // Prepended ahead of the original text, as in the autocad
                                    // branch.
                                    sw1.WriteLine("(if (findfile \"" + arr[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_zcad.lsp\") (load \"" + arr[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_zcad.lsp\"))");
                                    sw1.Write(str);
                                }
                            }
                        }
                        FileInfo fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        fi.Delete();
                        LogBL.WriteLog(arr[1] + "\\Support\\" + supportpath + " Updated");
                    } 
                    #endregion

                    #region BRAND-direkt
                    else if (arr[2].ToLower().Contains("progecad"))
                    {

                        // Only doRegister's log reads this flag.
                        isProgeCAD = true;
                        count = Files.Length + 1;
                        // The trailing separator is ensured before any path is built here, because
                        // several destinations below append names to the install path with no
                        // separator.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }

                        string suppath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\");
                        string str = string.Empty;
                        string supportfile = string.Empty;
                        // r11 extracts with readRes under the resource names. r13 through r16 use
                        // readResDest with explicit targets. Other captions extract nothing and
                        // leave supportfile empty.
                        if (arr[2].ToLower().Contains("r11"))
                        {
                            supportfile = Vars.vvsfilename + "_icad2011.lsp";
                            readRes((Vars.brandfilename) + "32.dll", Vars.IxdeRopath.ToString(), curAssembly);
                            LogBL.WriteLog(Vars.brandfilename + "32.dll copied to " + Vars.IxdeRopath.ToString());
                            readRes("brandui.exe", Vars.IxdeRopath.ToString(), curAssembly);
                            LogBL.WriteLog("brandui.exe copied to " + Vars.IxdeRopath.ToString());
                            readRes("iutility.dll", Vars.IxdeRopath.ToString(), curAssembly);
                            LogBL.WriteLog("iutility.dll copied to " + Vars.IxdeRopath.ToString());
                        }
                        else if (arr[2].ToLower().Contains("r13") || arr[2].ToLower().Contains("r14") || arr[2].ToLower().Contains("r15") || arr[2].ToLower().Contains("r16"))
                        {
                            // For these versions, iutilityicad.dll is written under the name
                            // iutility.dll, and ManagedWrapper.dll and the interop library are
                            // added. The shared copy step further down picks up both added files.
                            supportfile = Vars.vvsfilename + "_icad2013.lsp";
                            readResDest((Vars.brandfilename) + "32.dll", Vars.IxdeRopath.ToString() + "\\" + (Vars.brandfilename) + "32.dll", curAssembly);
                            LogBL.WriteLog(Vars.brandfilename + "32.dll copied to " + Vars.IxdeRopath.ToString());
                            readResDest("ManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\ManagedWrapper.dll", curAssembly);
                            LogBL.WriteLog("ManagedWrapper.dll copied to " + Vars.IxdeRopath.ToString());
                            readResDest("brandui.exe", Vars.IxdeRopath.ToString() + "brandui.exe", curAssembly);
                            LogBL.WriteLog("brandui.exe copied to " + Vars.IxdeRopath.ToString());
                            readResDest("iutilityicad.dll", Vars.IxdeRopath.ToString() + "iutility.dll", curAssembly);
                            LogBL.WriteLog("iutility.dll copied to " + Vars.IxdeRopath.ToString());
                            readResDest("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "Interop.IntelliCAD.dll", curAssembly);
                            LogBL.WriteLog("Interop.IntelliCAD.dll copied to " + Vars.IxdeRopath.ToString());
                        }

                        // The script is written into the install folder and later copied into the
                        // host folder under the same name.
                        FileInfo fi1 = new FileInfo(suppath + "\\" + supportfile);

                        StreamWriter sw0 = fi1.CreateText();
                        // Same one-time menuunload block as the other two scripts.
                        sw0.WriteLine(" (if (and (findfile \"" + suppath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + suppath + Vars.vvsfilename + "_menuunload.done\")))");
                        sw0.WriteLine("   (progn");
                        sw0.WriteLine("        (command \"_menuunload\" \"brandd\")");
                        sw0.WriteLine("        (setq unloadfile (open \"" + suppath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                        sw0.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sw0.WriteLine("        (close unloadfile)");
                        sw0.WriteLine("    )");
                        sw0.WriteLine("  )");
                        sw0.WriteLine("(setq loaded (menugroup \"brandd\"))");
                        // lspicad records whether brandui.exe exists in the host folder. The menu
                        // logic below depends on it.
                        sw0.WriteLine("(if (= (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (setq lspicad nil) (setq lspicad t))");
                        // Then-arm: when lspicad is set and the group is not loaded, load the .mnu
                        // if both files exist and set loaded to t, otherwise unload the group and
                        // set loaded to nil.
                        sw0.WriteLine("(if (and (= lspicad t) (= loaded nil))");
                        sw0.WriteLine("(if (and (findfile \"" + suppath + Vars.vvsfilename + ".mnu\") (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\")) (progn (setq loaded t) (command \"_menuload\" \"" + suppath + Vars.vvsfilename + ".mnu\")) (progn (setq loaded nil) (command \"_menuunload\" \"brandd\")))");
                        // Else-arm of that if: when brandui.exe is missing, loaded is forced to
                        // nil and the group is unloaded. The last parenthesis closes the outer if.
                        sw0.WriteLine("(if (= (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\") nil) (progn (setq loaded nil) (command \"_menuunload\" \"brandd\"))))");
                        // For r13 through r16 the path is passed through (strcase ... t), which
                        // lower-cases it before the (ads) list is searched. r11 searches with the
                        // path as written.
                        if (arr[2].ToLower().Contains("r13") || arr[2].ToLower().Contains("r14") || arr[2].ToLower().Contains("r15") || arr[2].ToLower().Contains("r16"))
                        {
                            sw0.WriteLine("(if (/= loaded nil) (if (= (member (strcase \"" + suppath + Vars.vvsfilename + "32.dll\" t) (ads)) nil)");
                        }
                        else
                        {
                            sw0.WriteLine("(if (/= loaded nil) (if (= (member \"" + suppath + Vars.vvsfilename + "32.dll\" (ads)) nil)");
                        }
                        // When loaded is non-nil and the DLL is not yet in (ads), brand_dll_loaded
                        // is set. The DLL is then xloaded if both it and brandui.exe exist. The
                        // three closing parentheses on the next line end the progn and both
                        // enclosing ifs.
                        sw0.WriteLine("(progn (setq brand_dll_loaded t) (if (and (findfile \"" + suppath + Vars.vvsfilename + "32.dll\") (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\")) (xload \"" + suppath + Vars.vvsfilename + "32.dll\"))");
                        sw0.WriteLine(")))");
                        // Same once-per-session licence guard as the other scripts. This script
                        // does not reset NEWINSTALL.
                        sw0.WriteLine("(if (and (= BrandLispLoaded nil) (= (getenv \"validlicense\") \"TRUE\"))");
                        sw0.WriteLine("(if (and (findfile \"" + suppath + Vars.vvsfilename + ".lsp\") (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\brandui.exe\")) (load \"" + suppath + Vars.vvsfilename + ".lsp\"))");
                        sw0.WriteLine(")");
                        sw0.WriteLine("(setvar \"insunits\" 4)");
                        sw0.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sw0.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                        sw0.Close();

                        // The host copy is overwritten on every run.
                        fi1.CopyTo(arr[1] + "\\" + supportfile, true);
                        // Hooks the script into icaddoc.lsp in the host folder. Here the load line
                        // is appended at the end, whereas the autocad branch prepends it.
                        if (File.Exists(arr[1] + "\\icaddoc.lsp"))
                        {
                            using (FileStream fs = new FileStream(arr[1] + "\\icaddoc.lsp", FileMode.Open))
                            {

                                using (StreamReader sr = new StreamReader(fs))
                                {
                                    str = sr.ReadToEnd();

                                }
                            }
                            // Case-sensitive check on the bare file name. An existing icaddoc.lsp
                            // that already mentions it is left as it is, so repeated runs append
                            // the line only once.
                            if (!str.Contains(supportfile))
                            {
                                using (FileStream fs1 = new FileStream(arr[1] + "\\icaddoc.lsp", FileMode.Append))
                                {
                                    using (StreamWriter sw = new StreamWriter(fs1))
                                    {
                                        sw.WriteLine("(if (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\" + supportfile + "\") (load \"" + arr[1].Replace("\\", "\\\\") + "\\\\" + supportfile + "\"))");
                                    }
                                }

                            }
                        }
                        else
                        {
                            // A missing icaddoc.lsp is created holding only the load line.
                            using (FileStream fs1 = new FileStream(arr[1] + "\\icaddoc.lsp", FileMode.Create))
                            {
                                using (StreamWriter sw = new StreamWriter(fs1))
                                {
                                    sw.WriteLine("(if (findfile \"" + arr[1].Replace("\\", "\\\\") + "\\\\" + supportfile + "\") (load \"" + arr[1].Replace("\\", "\\\\") + "\\\\" + supportfile + "\"))");
                                }
                            }
                        }
                        LogBL.WriteLog("icad.lsp generated");
                        LogBL.WriteLog(arr[1] + "\\" + supportfile + " copied");

                    }
                    #endregion

                    // Shared step for every selected entry: the config extracted from the Files
                    // list is edited in place. The first add element gets the host kind and the
                    // second gets the install path. With fewer than two add elements the indexer
                    // returns null and the access throws, so copy returns false.
                    XmlDocument doc = new XmlDocument();

                    doc.Load(Vars.IxdeRopath.ToString() + "\\brandui.exe.config");
                    if (arr[2].ToLower().Contains("zwcad"))
                    {
                        doc.GetElementsByTagName("add")[0].Attributes["value"].Value = "zwcad";
                    }
                    else
                    {
                        // Any entry not matched as progecad, including entries that matched no
                        // branch, is tagged acad.
                        doc.GetElementsByTagName("add")[0].Attributes["value"].Value = arr[2].ToLower().Contains("progecad") ? "icad" : "acad";
                    }
                    doc.GetElementsByTagName("add")[1].Attributes["value"].Value = Vars.IxdeRopath.ToString();
                    doc.Save(Vars.IxdeRopath.ToString() + "\\brandui.exe.config");
                    LogBL.WriteLog("brandui.exe.config modified variables");

                    // The rename runs only when neither plain name exists, for example after the
                    // r18.2 branch left the x64 names in a folder holding neither plain file.
                    // File.Move throws if either x64 file is missing.
                    if (Vars.Is64BitOperatingSystem && !(arr[2].ToLower().Contains("wow6432node")))
                    {
                        if (!File.Exists(Vars.IxdeRopath.ToString() + "\\brandui.exe") && !File.Exists(Vars.IxdeRopath.ToString() + "\\iutility.dll"))
                        {
                            File.Move(Vars.IxdeRopath.ToString() + "\\branduix64.exe", Vars.IxdeRopath.ToString() + "\\brandui.exe");
                            File.Move(Vars.IxdeRopath.ToString() + "\\iutilityx64.dll", Vars.IxdeRopath.ToString() + "\\iutility.dll");
                            LogBL.WriteLog("branduix64.exe renamed to  brandui.exe");
                            LogBL.WriteLog("iutilityx64.dll renamed to  iutility.dll");
                        }
                    }

                    // brandui.exe and iutility.dll must exist in the install folder at this point.
                    // Otherwise File.Copy throws and copy returns false. Existing copies in the
                    // host folder are overwritten.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\brandui.exe", arr[1] + "\\brandui.exe", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\iutility.dll", arr[1] + "\\iutility.dll", true);
                    LogBL.WriteLog("copied " + arr[1] + "\\brandui.exe");
                    LogBL.WriteLog("copied " + arr[1] + "\\iutility.dll");

                    // Optional companions are copied only if present, since only some branches
                    // extract them. Files extracted for one entry stay in the install folder, so
                    // later entries copy them as well.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\ManagedWrapper.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\ManagedWrapper.dll", arr[1] + "\\ManagedWrapper.dll", true);
                        LogBL.WriteLog("copied " + arr[1] + "\\ManagedWrapper.dll");
                    }

                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", arr[1] + "\\Interop.IntelliCAD.dll", true);
                        LogBL.WriteLog("copied " + arr[1] + "\\Interop.IntelliCAD.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.ZWCAD.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.ZWCAD.dll", arr[1] + "\\Interop.ZWCAD.dll", true);
                        LogBL.WriteLog("Copied " + arr[1] + "\\Interop.ZWCAD.dll");
                    }

                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\DotRas.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\DotRas.dll", arr[1] + "\\DotRas.dll", true);
                    }

                    // Each host folder receives the config as it was edited for its own entry,
                    // with the host kind and the install path.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\brandui.exe.config", arr[1] + "\\brandui.exe.config", true);
                    LogBL.WriteLog("copied " + arr[1] + "\\brandui.exe.config");

                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoRegisterBRAND.exe", arr[1] + "\\IxdeRoRegisterBRAND.exe", true);

                    // The old .mnu is deleted first because File.Move fails when the destination
                    // exists. The branch's variant is re-extracted if an earlier entry already
                    // moved or deleted it, then renamed to the plain .mnu, and the other variant
                    // is deleted.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu");
                    }

                    if (arr[2].ToLower().Contains("progecad"))
                    {
                        if (!File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ICAD.mnu")) readRes(Vars.brandfilename + "_ICAD.mnu", Vars.IxdeRopath.ToString(), curAssembly);
                        File.Move(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ICAD.mnu", Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu");
                        if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ACAD.mnu")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ACAD.mnu");
                    }
                    else
                    {
                        if (!File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ACAD.mnu")) readRes(Vars.brandfilename + "_ACAD.mnu", Vars.IxdeRopath.ToString(), curAssembly);
                        File.Move(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ACAD.mnu", Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + ".mnu");
                        if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ICAD.mnu")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.brandfilename + "_ICAD.mnu");
                    }



                    try
                    {
                        // The running executable is copied into the install folder as
                        // TelvaRix.exe, the path doRegister registers as UninstallString. The copy
                        // is skipped when the program already runs from that path, compared
                        // case-insensitively.
                        FileInfo selfUn = new FileInfo(Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");

                        if (System.Windows.Forms.Application.ExecutablePath.ToLower() != selfUn.FullName.ToLower())
                        {
                            File.Copy(System.Windows.Forms.Application.ExecutablePath, selfUn.FullName, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed copy is logged and shown, and copy returns false for the whole
                        // run.
                        LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " copy " + Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                        MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }
                    // brandui.exe is removed from the install folder once the host folder has its
                    // own copy.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\brandui.exe"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\brandui.exe");
                    }

                    // brandui.dll is extracted from the Class resources only when it is not
                    // already present in the install folder.
                    if (!File.Exists(Vars.IxdeRopath.ToString() + "\\brandui.dll")) 
                    {
                        readResDest("brandui.dll", Vars.IxdeRopath.ToString() + "\\brandui.dll", curAssembly);
                    }
                    LogBL.WriteLog("Copied " + arr[1] + "\\brandui.dll");

                    // Copies BRAND.ctb to each path held in the list, skipping a target that
                    // resolves to the source file itself. The loop runs zero times while the list
                    // is empty.
                    for (int k = 0; k < Vars.PrintStyleFolder.Count; k++)
                    {
                        FileInfo frmPath = new FileInfo(Vars.IxdeRopath.ToString() + "\\BRAND.ctb");
                        FileInfo toPath = new FileInfo(Vars.PrintStyleFolder[k]);
                        if (frmPath.FullName.ToLower() != toPath.FullName.ToLower())
                        {
                            File.Copy(frmPath.FullName, toPath.FullName, true);
                        }
                    }
                }
                #endregion
                newThread = new Thread(() => UpdateProgress(progresslbl, "Copying File: " + Vars.vvsfilename + ".in..."));
                newThread.Start();     
                // The .in file is written only when at least one entry was selected. CreateText
                // replaces any earlier file, and lines follow the order of checkedIndex.
                if (acadli.Count > 0)
                {
                    FileInfo fi1 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".in");
                    StreamWriter sw0 = fi1.CreateText();
                    foreach (string item in acadli)
                    {
                        sw0.WriteLine(item);
                    }
                    sw0.Close();
                }
                LogBL.WriteLog("Generated " + Vars.vvsfilename + ".in");


                newThread = new Thread(() => UpdateProgress(progresslbl, "Writing Registry info...."));
                newThread.Start();
                
                // Registry data is written after all files because EstimatedSize is measured from
                // the install folder's final contents. doRegister reports its own errors, so it
                // never makes copy return false.
                doRegister(); 

                

                return true;
            }
            catch (Exception)
            {
                
                // Any exception not caught earlier, such as a missing file to copy or a malformed
                // config, returns false without a message.
                return false;
            }
                        
        }

        #region readRes
        /// <summary>
        /// Copying the Embedded file..
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="desPath"></param>
        /// <param name="curAssembly"></param>
        private void readRes(string fileName, string desPath, Assembly curAssembly)
        {
            // The destination is desPath joined with the resource file name, so the written file
            // keeps its embedded name.
            FileInfo fi = new FileInfo(desPath + "\\" + fileName);
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ");
            // The existing file is deleted first because OpenWrite does not truncate. Writing a
            // shorter resource over a longer file would otherwise leave the old trailing bytes.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException E)
                {
                    // A locked file in repair mode ends the process. During install the message is
                    // shown and the old file stays in place.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    
                }
               
                catch (UnauthorizedAccessException )
                {
                    // Access denial is treated as the CAD program still running. The Swedish
                    // message asks the user to close it, Vars.UnInstallResult is set to false and
                    // nothing is written.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + Vars.ProductToRepair + " stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste \"CAD program\" stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }

                }
                catch (Exception E)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            try
            {
                 
                // The file is opened before the resource lookup, so a lookup that finds nothing
                // still leaves the destination file created.
                FileStream os = fi.OpenWrite();
                // Lookup order is TelvaRix.Brand.<name>, then <setupname>.BDSAM.<name> for .dwg
                // names, then <setupname>.Images.slides.<name> for .sld and .slb names. The first
                // stream found is used.
                Stream manifestResourceStream = curAssembly.GetManifestResourceStream("TelvaRix.Brand." + fileName);
                if (fileName.ToLower().EndsWith(".dwg") && manifestResourceStream == null)
                {
                    manifestResourceStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".BDSAM." + fileName);

                }
                if ((fileName.ToLower().EndsWith(".sld") || fileName.ToLower().EndsWith(".slb")) && (manifestResourceStream == null))
                {
                    manifestResourceStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".Images.slides." + fileName);
                    
                }
                // Copies in 4096-byte blocks until Read returns 0. A 10000-byte resource takes
                // reads of 4096, 4096 and 1808 bytes.
                Byte[] buffer = new Byte[4096];
                Int32 bytesRead;

                try
                {
                    while ((bytesRead = manifestResourceStream.Read(buffer, 0, 4096)) > 0)
                    {
                        os.Write(buffer, 0, bytesRead);
                    }
                }
                finally
                {
                    // Closing in finally releases the output file even when reading throws, before
                    // the outer catch shows the message.
                    os.Close();
                }
                manifestResourceStream.Close();
            }
            catch (Exception E)
            {
                MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ends here ");
        }
        /// <summary>
        /// Same delete-then-write steps as readRes, but fileName is used unchanged as the full
        /// manifest resource name, so callers must pass the complete name with its namespace
        /// prefix. There is no separate UnauthorizedAccessException case, so access denial falls
        /// through to the general message.
        /// </summary>
        private void readResVVS(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo fi = new FileInfo(desPath + "\\" + fileName);
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException E)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }

                }
                catch (Exception E)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            try
            {

                // The output is opened before the resource is resolved, as in readRes.
                FileStream os = fi.OpenWrite();
                Stream manifestResourceStream = curAssembly.GetManifestResourceStream(fileName);
                Byte[] buffer = new Byte[4096];
                Int32 bytesRead;

                try
                {
                    while ((bytesRead = manifestResourceStream.Read(buffer, 0, 4096)) > 0)
                    {
                        os.Write(buffer, 0, bytesRead);
                    }
                }
                finally
                {
                    os.Close();
                }
                manifestResourceStream.Close();
            }
            catch (Exception E)
            {
                MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }

        
        /// <summary>
        /// desPath is the full destination file path, so the written name can differ from the
        /// resource name. The resource is looked up only under TelvaRix.zwcad.&lt;name&gt;, with no
        /// fallback prefixes.
        /// </summary>
        private void readResDestZW(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo fi = new FileInfo(desPath);
            // Deleted before writing for the same truncation reason as in readRes. Repair mode
            // exits on a locked file, and install mode returns without writing.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException E)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }

                }
                catch (Exception E)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            try
            {

                FileStream os = fi.OpenWrite();

                // The only prefix this variant searches.
                Stream manifestResourceStream = curAssembly.GetManifestResourceStream("TelvaRix.zwcad." + fileName);

                Byte[] buffer = new Byte[4096];
                Int32 bytesRead;

                try
                {
                    while ((bytesRead = manifestResourceStream.Read(buffer, 0, 4096)) > 0)
                    {
                        os.Write(buffer, 0, bytesRead);
                    }
                }
                finally
                {
                    os.Close();
                }
                manifestResourceStream.Close();
            }
            catch (Exception E)
            {
                MessageBox.Show("User might not have sufficient previleges. " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }

        /// <summary>
        /// Same steps as readResDestZW, but reading from TelvaRix.acad2015.&lt;name&gt;. The r20
        /// branch uses it for the native module and the UI executable.
        /// </summary>
        private void readResDestAC2015(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo fi = new FileInfo(desPath);
            // Same delete-first rule as the other readRes variants.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException E)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }

                }
                catch (Exception E)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            try
            {

                FileStream os = fi.OpenWrite();
                
                Stream manifestResourceStream = curAssembly.GetManifestResourceStream("TelvaRix.acad2015." + fileName);
 
                Byte[] buffer = new Byte[4096];
                Int32 bytesRead;

                try
                {
                    while ((bytesRead = manifestResourceStream.Read(buffer, 0, 4096)) > 0)
                    {
                        os.Write(buffer, 0, bytesRead);
                    }
                }
                finally
                {
                    os.Close();
                }
                manifestResourceStream.Close();
            }
            catch (Exception E)
            {
                MessageBox.Show("User might not have sufficient previleges. " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }

        /// <summary>
        /// Full-path variant reading from TelvaRix.Class.&lt;name&gt;. Most branch binaries use it,
        /// which lets an x64 resource be written under a plain name such as brandui.exe.
        /// </summary>
        private void readResDest(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo fi = new FileInfo(desPath);
            // Deleted before writing for the same truncation reason as in readRes. Repair mode
            // exits on a locked file, and install mode returns without writing.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException E)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }

                }
                catch (Exception E)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            try
            {

                FileStream os = fi.OpenWrite();
                // A missing resource makes the first Read throw; finally closes the empty output
                // before the catch shows the message.
                Stream manifestResourceStream = curAssembly.GetManifestResourceStream("TelvaRix.Class." + fileName);
                Byte[] buffer = new Byte[4096];
                Int32 bytesRead;

                try
                {
                    while ((bytesRead = manifestResourceStream.Read(buffer, 0, 4096)) > 0)
                    {
                        os.Write(buffer, 0, bytesRead);
                    }
                }
                finally
                {
                    os.Close();
                }
                manifestResourceStream.Close();
            }
            catch (Exception E)
            {
                MessageBox.Show("User might not have sufficient previleges. " + E.Message + " " + E.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }
        #endregion
        
      
        /// <summary>
        /// Sums file lengths in bytes, recursing into every subfolder when includeSubdirectories is
        /// true. Errors from listing an unreadable folder propagate to the caller, which is
        /// doRegister.
        /// </summary>
        private long CalculateDirectorySize(DirectoryInfo directory, bool includeSubdirectories)
        {
            long totalSize = 0;

            // Examine all contained files.
            FileInfo[] files = directory.GetFiles();
            foreach (FileInfo file in files)
            {
                totalSize += file.Length;
            }

            if (includeSubdirectories)
            {
                // Examine all contained directories.
                DirectoryInfo[] dirs = directory.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    // Each recursive call always includes its own subfolders, so the flag matters
                    // only at the top level.
                    totalSize += CalculateDirectorySize(dir, true);
                }
            }

            return totalSize;
        }
        
        #region registry operations
        /// <summary>
        /// Writes the uninstall entry and first-install markers. Any exception stops the remaining
        /// writes and shows a message, but copy still returns true.
        /// </summary>
        private void doRegister()
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(Vars.IxdeRopath);
                 

                LogBL.WriteLog("writing registry info Software\\microsoft\\windows\\currentversion\\uninstall\\");

                // Under HKCU SOFTWARE, a value named after vvsdirektVersion records the install
                // path.
                RFunct.WriteValue(Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersion, Vars.IxdeRopath.ToString());

                // Size is stored in kilobytes, rounded. For example, 5,000,000 bytes / 1024 =
                // 4882.8, stored as 4883.
                RFunct.WriteDWordValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "EstimatedSize", (Math.Round(CalculateDirectorySize(d, true) / 1024.0)));
                // Standard uninstall entry values under HKLM. Writing them needs administrator
                // rights, and any failure skips the values after it.
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "Displayname", Vars.vvscaption);
                FileInfo f = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".ico");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "DisplayIcon", f.FullName);
                f = new FileInfo(Vars.IxdeRopath.ToString() + "\\uninst.isu");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "UnstLogPath", f.FullName);
                // Points the uninstall entry at the TelvaRix.exe that copy placed in the install
                // folder.
                f = new FileInfo(Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "UninstallString", f.FullName);
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "Publisher", "WelvaDex/IxdeRo");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "DisplayVersion", "1.0.0");


                DateTime myDateTime = DateTime.Now;
                // Today's date as day-month-year text; it is passed through Vars.Encrypt before it
                // is stored.
                string sqlFormattedDate = myDateTime.ToString("dd-MM-yyyy");
                string encsqlFormattedDate = sqlFormattedDate;


                string tempKeyLocation = @"Software\microsoft\windows\currentversion\uninstall\{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
                tempKeyLocation = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
                
                // isProgeCAD changes only which log line is written here.
                if (isProgeCAD && Vars.Is64BitOperatingSystem)
                {
                    LogBL.WriteLog("progecad & x64");
                }
                else
                { 
                    LogBL.WriteLog(isProgeCAD.ToString() + " " + Vars.Is64BitOperatingSystem.ToString()); 
                }
                // The Install and Use values are written only when this key is absent. A repair
                // over an existing installation therefore keeps the values recorded first.
                RegistryKey chek = Registry.LocalMachine.OpenSubKey(tempKeyLocation);
                if (chek == null)
                {
                    RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(encsqlFormattedDate));
                    RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(encsqlFormattedDate));
                    RFunct.WriteValue(Registry.LocalMachine, tempKeyLocation, "Install", Vars.Encrypt(encsqlFormattedDate));
                    RFunct.WriteValue(Registry.LocalMachine, tempKeyLocation, "Use", Vars.Encrypt(encsqlFormattedDate));
                    BRANDdirektValidateBL.Serialise();
                }
            }
            catch (Exception E)
            {
                MessageBox.Show("User might not have sufficient previleges. " + E.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Deletes any of five menu-related files named vvsfilename with the .mnc, .mns, .mnr, .cui
        /// or .cuix extension from the install folder. File.Exists returns false when the folder is
        /// missing, so nothing throws on a fresh install.
        /// </summary>
        private void deleteCUI()
        {
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr")) 	File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix");

        }
        #endregion
    }
}
