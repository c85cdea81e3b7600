/*
 * Installs or repairs a set of files by extracting them from this assembly's embedded resources
 * into the folder Vars.IxdeRopath, copies some of them into each chosen target program folder
 * listed in Vars.acadList, and records the result in the registry. The public method copy drives
 * the whole run: it clears old menu files, makes sure the folder exists and opens its permissions
 * through folderControl, extracts every listed name with readRes, edits and copies files for each
 * target, writes the .in list and finally calls doRegister. Progress reaches the UI only through
 * the Dispatcher that copy stores, using small helpers that queue property changes with
 * BeginInvoke, so copy must set that field before any helper runs. State is shared mostly through
 * static Vars members, which copy and the resource readers read and which their failure paths
 * change, or which end the process.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using TelvaRix.Class;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;
using DordeZa;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;
using System.Collections;
using System.Linq;

namespace TelvaRix
{
    /// <summary>
    /// Each instance holds the dispatcher used by the progress helpers. folderControl, DeleteKey
    /// and DeleteKeyUsers use no instance state, but copy must run on an instance so that its
    /// helpers can reach the stored dispatcher.
    /// </summary>
    public class RepairCopyfileLT
    {
        /// <summary>
        /// Adds an allow rule granting FullControl on directoryPath, inherited by its subfolders
        /// and files, and reports whether such a rule could be written. The built-in Users group is
        /// tried first, and any exception from that attempt switches to the World SID. The method
        /// returns true only when one of the two SetAccessControl calls finishes. A missing path,
        /// an ACL that can't be read, or a fallback that also throws goes to the outer catch, which
        /// shows the message and stack trace and returns false. copy treats false as fatal and ends
        /// the process.
        /// </summary>
        public static bool folderControl(string directoryPath)
        {
            bool result = false;
            try
            {
                // GetAccessControl reads the current ACL and throws for a directory that doesn't
                // exist. It sits outside the inner try, so that failure reaches the outer catch
                // and never tries the World fallback.
                DirectoryInfo dInfo = new DirectoryInfo(directoryPath);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                try
                {
                    // BuiltinUsersSid is a machine-wide well-known SID, so no domain SID is needed
                    // and null is passed.
                    SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                    // ContainerInherit combined with ObjectInherit and PropagationFlags.None makes
                    // the rule apply to this folder, to every subfolder and to every file in them.
                    // Files extracted into the folder later therefore inherit the same access
                    // without being handled one by one.
                    var EveryoneAccessRule = new FileSystemAccessRule(everyone, FileSystemRights.FullControl,
                                                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                    PropagationFlags.None, AccessControlType.Allow);

                    // SetAccessRule removes existing rules for the same identity and access type
                    // before it adds this one. A second install run therefore replaces the rule
                    // instead of stacking a duplicate entry in the ACL.
                    dSecurity.SetAccessRule(EveryoneAccessRule);
                    // The edited security object only takes effect when it is written back here.
                    // This call is where missing rights show up as an exception, which sends
                    // control to the World SID fallback below.
                    dInfo.SetAccessControl(dSecurity);
                }
                catch (System.Exception)
                {
                    //Normal kullanıcı hesaplarla erişilemiyor ise WorldSid) ile devam etsin.
                    SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    // dSecurity still holds the Users rule set in the try above, so this write
                    // carries both the Users rule and the World rule. When it succeeds, both are
                    // applied to the folder.
                    var EveryoneAccessRule = new FileSystemAccessRule(everyone, FileSystemRights.FullControl,
                                                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                    PropagationFlags.None, AccessControlType.Allow);

                    dSecurity.SetAccessRule(EveryoneAccessRule);
                    dInfo.SetAccessControl(dSecurity);
                }
                // Reached only after one of the two ACL writes has completed without an exception.
                result = true;
            }
            catch (Exception ex)
            {
                // The inner exception's message is added when there is one, so the box shows the
                // underlying cause as well as the outer message. The title of every message box in
                // this class is Vars.vvsdirektVersion.
                if (ex.InnerException == null)
                    System.Windows.MessageBox.Show(ex.Message + " " + ex.StackTrace, Vars.vvsdirektVersion);
                else
                    System.Windows.MessageBox.Show(ex.Message + " " + ex.StackTrace + " " + ex.InnerException.Message, Vars.vvsdirektVersion);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Dispatcher of the UI thread, stored at the start of copy. Every progress helper queues
        /// its work through this field, so a helper called before copy has stored it throws
        /// NullReferenceException on the short-lived thread that called it.
        /// </summary>
        Dispatcher dispatcher;
        /// <summary>
        /// Queues a change of the label text and returns at once. BeginInvoke does not wait, so the
        /// label changes later, when the dispatcher thread reaches the item. Callers run this from
        /// a new thread, but the change itself always happens on the dispatcher's own thread, which
        /// WPF requires for any access to a control.
        /// </summary>
        private void UpdateProgress(Label progressLabel, string msg)
        {
            // The callback takes one argument and is given null as its state, which it ignores.
            // Background priority lets input and rendering work already queued run first.
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate(object state)
            {
                // Setting the dependency property through SetValue has the same effect as
                // assigning Content. It has to run on the dispatcher thread, so it sits inside the
                // callback.
                progressLabel.SetValue(Label.ContentProperty, msg);
            }), null);
        }
        private void SetProgressBarMax(ProgressBar progressbar, int length)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate(object state)
            {
                progressbar.SetValue(ProgressBar.MaximumProperty, length);
            }), null);
        }
        /// <summary>
        /// An empty message clears the box, and any other message is appended on a new line, after
        /// which the view scrolls to the end. A null message is not equal to string.Empty, so it
        /// takes the append branch and adds only a line break.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, string msg)
        {
            if (msg == string.Empty)
            {
                dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate(object state)
                {
                    // Selecting everything and then replacing the selection with empty text clears
                    // the whole document in one step.
                    richtxt.SelectAll();
                    richtxt.Selection.Text = string.Empty;
                }), null);
            }
            else
            {

                dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate(object state)
                {
                    // The line break goes first, so each message starts on its own line after the
                    // existing content. The first message after a clear therefore sits below an
                    // empty first line.
                    richtxt.AppendText(Environment.NewLine + msg);
                    richtxt.ScrollToEnd();
                    richtxt.Refresh();
                }), null);

            }
        }
        /// <summary>
        /// copy passes a percentage between 0 and 100, which fills the bar correctly when its
        /// Maximum is 100, the ProgressBar default. For example, 25.0 draws a quarter-filled bar.
        /// </summary>
        private void SetProgressBarValue(ProgressBar progressbar, double value)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate(object state)
            {
                progressbar.SetValue(ProgressBar.ValueProperty, value);
            }), null);
        }

        /// <summary>
        /// Queues a layout pass for the given UI_Progress on the dispatcher thread, in the same way
        /// as the other helpers.
        /// </summary>
        private void UpdateProgressLayout(UI_Progress uiprogress)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate(object state)
            {
                uiprogress.UpdateLayout();
            }), null);
        }
        /// <summary>
        /// Runs the whole install or repair and returns true when it reaches the end. A folder that
        /// can't be created, or a failed self-copy, shows a message and returns false. A folder
        /// whose rights can't be set ends the process, and any other exception that reaches the
        /// outer catch returns false with no message. readRes reports its own problems without
        /// stopping this method, and doRegister catches its own errors, so true means every step
        /// here ran, not that every file and registry value was written.
        /// </summary>
        public bool copy(ProgressBar progressbar, Label progresslbl, Dispatcher _dispatcher)
        {
            try
            {
                // Stored first, because every progress update below goes through this field.
                this.dispatcher = _dispatcher;
                string[] file;
          
                // After this line, entry 0 of Vars.acadList is always a target, whichever entries
                // the user picked. If 0 was already in the list, it now appears twice, and both
                // loops below handle that target twice: its copies are repeated and the .in file
                // gets a second line for it.
                Vars.checkedIndex.Add(0);
                // One Regfun object serves every target; its doInstall is called once for each
                // target in the second target loop.
                Regfun r = new Regfun();
                // Each checked entry is cast to string[] here, before any file is touched. An
                // index outside Vars.acadList, or an entry of another type, throws, and copy
                // returns false through the outer catch with nothing changed on disk.
                foreach (int i in Vars.checkedIndex)
                {
                   file = (string[])Vars.acadList[i];
                }

                // Old menu files named after Vars.vvsfilename are removed before any extraction.
                // If the install folder doesn't exist yet, each File.Exists check is false and
                // nothing is deleted.
                deleteCUI();

                // Each progress update starts a thread whose only work is to queue one dispatcher
                // item, so the thread ends almost at once. The threads are independent, so this
                // code does not fix the order in which two consecutive updates reach the
                // dispatcher.
                Thread th = new Thread(() => UpdateProgress(progresslbl, "Installerar..."));
                th.Start();

                // The folder is created when it is missing. A failure here is reported as missing
                // rights, and copy returns false before any file is written.
                if (!Directory.Exists(Vars.IxdeRopath))
                {
                    try
                    {
                        Directory.CreateDirectory(Vars.IxdeRopath);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return false;
                    }
                }
                // Rights are opened on the folder before extraction, so every file created inside
                // it inherits the rule. A false result shows a message and ends the process with
                // exit code 0 instead of returning, so the caller never gets control back.
                if (!folderControl(Vars.IxdeRopath))
                {
                    System.Windows.MessageBox.Show("Error: Unable to Create " + Vars.IxdeRopath.ToString() + " Folder", Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    Environment.Exit(0);
                }

                LogBL.WriteLog("Installerar...");

                // readRes extracts every name here into the install folder in list order, and the
                // list length is the denominator of the progress percentage. A name listed twice
                // is extracted twice, and the later write replaces the earlier file. A name that
                // readRes can't find as a resource produces its error message for that file, and
                // the loop goes on with the next name. Several entries are used again further down
                // by their exact names, such as the manual, the font, the register tool, the
                // utility library and the .ctb file, so renaming one here needs matching changes
                // there.
                string[] Files = {
                                     "IxdeRoELManual.exe",
                                     "image001.jpg",
                                     "MoreContent.html",
                                     "startup.scr",
                                     "ELLTToolbar.scr",
                                     "KNXSLB.slb",
                                     "ELSLB.slb",
                                     "cproperties.config",
                                     "BH90-ELLT-SBF1021-2.config",
                                     "IxdeRo_SB20-2.dwt",
                                     "SB20-2.ctb",
                                     "eiutility.dll",
                                     "eld.dcl",
                                     "IxdeRoELLT.dll",
                                     "IxdeRoELLT.fas",
                                     "IxdeRoELLTLoad.fas",
                                     "WPFControlsEL.dll",
                                     "IxdeRoEL_symbols.lsp",
                                     "EllaNix.exe",
                                     "EllaNix.exe.config",
                                     "IxdeRoELUI.exe",
                                     "IxdeRoELLT_Startup.exe",
                                     "IxdeRoELLT.cuix",
                                     "IxdeRoELLTLine.config",
                                     "ELLTCustomSettings.config",
                                     "elduninst.exe",
                                     "properties.config",
                                     "IXDERO_LICENSAVTAL_AVSEENDE_PROGRAMVARA.pdf",
                                     "IxdeRo_EL_manual.pdf",
                                     "DotRas.dll",                                     
                                     "BH90-EL.config",
                                     "BSAB96-EL LT.config",
                                     "POINT40-EL.config",
                                     "IxdeRoRegisterEL.exe",
                                     "IxdeRoLicTransfer.exe",
                                     "IxdeRo.dwt",
                                     "IxdeRoELLT.ico",
                                     "isocp2.shx",
                                     "ED-631-001I.dwg",
                                     "ED-631-002I.dwg",
                                     "ED-631-003I.dwg",
                                     "ED-631-050.dwg",
                                     "ED-631-051.dwg",
                                     "ANDRTXT.dwg",
                                     "TD320M.dwg",
                                     "uninst.isu",
                                     "IxdeRoELLT.exe",
                                     "IxdeRoEL.lin",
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
                                     "ANDRTXT.dwg",
                                     "CD150.dwg",
                                     "CD1100.dwg",
                                     "CD1200.dwg",
                                     "CD1400.dwg",
                                     "CDN1.dwg",
                                     "CDN2.dwg",
                                     "CDN3.dwg",
                                     "CDN4.dwg",
                                     "CDN5.dwg",
                                     "CDN6.dwg",
                                     "CDRHA11.dwg",
                                     "CDRHA12.dwg",
                                     "CDRHA13.dwg",
                                     "CDRHA3.dwg",
                                     "CDRHA4.dwg",
                                     "ED-600-001.dwg",
                                     "ED-600-002.dwg",
                                     "ED-600-003.dwg",
                                     "ED-600-004.dwg",
                                     "ED-600-005.dwg",
                                     "ED-600-006.dwg",
                                     "ED-600-007.dwg",
                                     "ED-600-010.dwg",
                                     "ED-600-011.dwg",
                                     "ED-600-0111.dwg",
                                     "ED-600-012.dwg",
                                     "ED-600-0121.dwg",
                                     "ED-600-013.dwg",
                                     "ED-600-014.dwg",
                                     "ED-600-015.dwg",
                                     "ED-600-016.dwg",
                                     "ED-600-017.dwg",
                                     "ED-600-018.dwg",
                                     "ED-600-019.dwg",
                                     "ED-600-020.dwg",
                                     "ED-600-C01.dwg",
                                     "ED-600-C01t.DWG",
                                     "ED-600-C02.dwg",
                                     "ED-600-C03.dwg",
                                     "ED-600-C04.dwg",
                                     "ED-600-C05.dwg",
                                     "ED-600-C06.dwg",
                                     "ED-600-C061.dwg",
                                     "ED-600-C062.dwg",
                                     "ED-600-C063.dwg",
                                     "ED-600-C07.dwg",
                                     "ED-600-C08.dwg",
                                     "ED-600-C09.dwg",
                                     "ED-600-C10.dwg",
                                     "ED-600-C11.dwg",
                                     "ED-600-C12.dwg",
                                     "ED-600-C13.dwg",
                                     "ED-600-C14.dwg",
                                     "ED-600-C15.dwg",
                                     "ED-600-C16.dwg",
                                     "ED-600-C17.dwg",
                                     "ED-600-C18.dwg",
                                     "ED-600-C19.dwg",
                                     "ED-600-C20.dwg",
                                     "ED-600-C21.dwg",
                                     "ED-600-C22.dwg",
                                     "ED-600-C23.dwg",
                                     "ED-600-C24.dwg",
                                     "ED-600-C25.dwg",
                                     "ED-600-C26.dwg",
                                     "ED-600-C27.dwg",
                                     "ED-600-C273.dwg",
                                     "ED-600-C274.dwg",
                                     "ED-600-C28.dwg",
                                     "ED-600T-001.dwg",
                                     "ED-600T-002.dwg",
                                     "ED-600T-002R.dwg",
                                     "ED-600T-003.dwg",
                                     "ED-600T-003R.dwg",
                                     "ED-600T-006.dwg",
                                     "ED-610-001.dwg",
                                     "ED-610-002.dwg",
                                     "ED-610-003.dwg",
                                     "ED-610-004.dwg",
                                     "ED-610-005.dwg",
                                     "ED-610-006.dwg",
                                     "ED-620-001.dwg",
                                     "ED-620-002.dwg",
                                     "ED-620-003.dwg",
                                     "ED-620-004.dwg",
                                     "ED-620-005.dwg",
                                     "ED-620-006.dwg",
                                     "ED-620-007.dwg",
                                     "ED-620-008.dwg",
                                     "ED-620-009.dwg",
                                     "ED-620-010.dwg",
                                     "ED-620-011.dwg",
                                     "ED-620-012.dwg",
                                     "ED-620-013.dwg",
                                     "ED-620-014.dwg",
                                     "ED-620-015.dwg",
                                     "ED-620-016.dwg",
                                     "ED-620-017.dwg",
                                     "ED-620-018.dwg",
                                     "ED-620-019.dwg",
                                     "ED-620-020.dwg",
                                     "ED-620-021.dwg",
                                     "ED-620-022.dwg",
                                     "ED-620-023.dwg",
                                     "ED-620-024.dwg",
                                     "ED-620-025.dwg",
                                     "ED-620-026.dwg",
                                     "ED-620-027.dwg",
                                     "ED-620-028.dwg",
                                     "ED-620-029.dwg",
                                     "ED-620-030.dwg",
                                     "ED-620-031.dwg",
                                     "ED-620-032.dwg",
                                     "ED-620-033.dwg",
                                     "ED-620-034.dwg",
                                     "ED-620-035.dwg",
                                     "ED-620-036.dwg",
                                     "ED-620-037.dwg",
                                     "ED-620-038.dwg",
                                     "ED-620-039.dwg",
                                     "ED-620-040.dwg",
                                     "ED-620-041.dwg",
                                     "ED-620-0411.dwg",
                                     "ED-620-0412.dwg",
                                     "ED-620-042.dwg",
                                     "ED-620-043.dwg",
                                     "ED-620-044.dwg",
                                     "ED-620-045.dwg",
                                     "ED-620-046.dwg",
                                     "ED-620-047.dwg",
                                     "ED-620-048.dwg",
                                     "ED-620-049.dwg",
                                     "ED-620-050.dwg",
                                     "ED-631-001.dwg",
                                     "ED-631-002.dwg",
                                     "ED-631-003.dwg",
                                     "ED-631-004.dwg",
                                     "ED-631-005.dwg",
                                     "ED-631-006.dwg",
                                     "ED-631-007.dwg",
                                     "ED-631-008.dwg",
                                     "ED-631-009.dwg",
                                     "ED-631-010.dwg",
                                     "ED-631-011.dwg",
                                     "ED-631-012.dwg",
                                     "ED-631-013.dwg",
                                     "ED-631-014.dwg",
                                     "ED-631-015.dwg",
                                     "ED-631-016.dwg",
                                     "ED-631-017.dwg",
                                     "ED-631-018.dwg",
                                     "ED-631-019.dwg",
                                     "ED-631-020.dwg",
                                     "ED-631-021.dwg",
                                     "ED-631-022.dwg",
                                     "ED-631-023.dwg",
                                     "ED-631-024.dwg",
                                     "ED-631-025.dwg",
                                     "ED-631-026.dwg",
                                     "ED-631-027.dwg",
                                     "ED-631-028.dwg",
                                     "ED-631-029.dwg",
                                     "ED-631-030.dwg",
                                     "ED-631-031.dwg",
                                     "ED-631-032.dwg",
                                     "ED-631-033.dwg",
                                     "ED-631-034.dwg",
                                     "ED-631-035.dwg",
                                     "ED-631-036.dwg",
                                     "ED-631-037.dwg",
                                     "ED-631-038.dwg",
                                     "ED-631-039.dwg",
                                     "ED-631-040.dwg",
                                     "ED-631-041.dwg",
                                     "ED-631-042.dwg",
                                     "ED-631-043.dwg",
                                     "ED-631-044.dwg",
                                     "ED-631-045.dwg",
                                     "ED-631-046.dwg",
                                     "ED-631-052.dwg",
                                     "ED-632-001.dwg",
                                     "ED-632-002.dwg",
                                     "ED-632-003.dwg",
                                     "ED-632-004.dwg",
                                     "ED-632-005.dwg",
                                     "ED-632-006.dwg",
                                     "ED-632-007.dwg",
                                     "ED-632-008.dwg",
                                     "ED-632-009.dwg",
                                     "ED-633-001.dwg",
                                     "ED-633-002.dwg",
                                     "ED-633-003.dwg",
                                     "ED-633-004.dwg",
                                     "ED-633-005.dwg",
                                     "ED-633-006.dwg",
                                     "ED-633-007.dwg",
                                     "ED-633-008.dwg",
                                     "ED-633-009.dwg",
                                     "ED-633-010.dwg",
                                     "ED-633-011.dwg",
                                     "ED-633-012.dwg",
                                     "ED-634-001.dwg",
                                     "ED-634-002.dwg",
                                     "ED-634-003.dwg",
                                     "ED-634-004.dwg",
                                     "ED-634-005.dwg",
                                     "ED-634-006.dwg",
                                     "ED-634-007.dwg",
                                     "ED-634-008.dwg",
                                     "ED-634-009.dwg",
                                     "ED-641-001.dwg",
                                     "ED-641-002.dwg",
                                     "ED-641-003.dwg",
                                     "ED-641-004.dwg",
                                     "ED-641-005.dwg",
                                     "ED-641-006.dwg",
                                     "ED-641-007.dwg",
                                     "ED-641-008.dwg",
                                     "ED-641-009.dwg",
                                     "ED-641-010.dwg",
                                     "ED-641-011.dwg",
                                     "ED-641-012.dwg",
                                     "ED-641-013.dwg",
                                     "ED-641-014.dwg",
                                     "ED-641-015.dwg",
                                     "ED-641-016.dwg",
                                     "ED-641-017.dwg",
                                     "ED-641-018.dwg",
                                     "ED-641-019.dwg",
                                     "ED-641-020.dwg",
                                     "ED-641-021.dwg",
                                     "ED-641-022.dwg",
                                     "ED-641-023.dwg",
                                     "ED-641-024.dwg",
                                     "ED-641-025.dwg",
                                     "ED-641-026.dwg",
                                     "ED-641-027.dwg",
                                     "ED-641-028.dwg",
                                     "ED-641-029.dwg",
                                     "ED-641-030.dwg",
                                     "ED-641-031.dwg",
                                     "ED-641-032.dwg",
                                     "ED-641-033.dwg",
                                     "ED-641-034.dwg",
                                     "ED-641-035.dwg",
                                     "ED-641-036.dwg",
                                     "ED-641-037.dwg",
                                     "ED-641-038.dwg",
                                     "ED-641-039.dwg",
                                     "ED-641-040.dwg",
                                     "ED-641-041.dwg",
                                     "ED-641-042.dwg",
                                     "ED-641-043.dwg",
                                     "ED-641-044.dwg",
                                     "ED-641-045.dwg",
                                     "ED-641-046.dwg",
                                     "ED-643-001.dwg",
                                     "ED-643-002.dwg",
                                     "ED-643-003.dwg",
                                     "ED-643-004.dwg",
                                     "ED-643-005.dwg",
                                     "ED-643-006.dwg",
                                     "ED-643-007.dwg",
                                     "ED-643-008.dwg",
                                     "ED-643-009.dwg",
                                     "ED-643-010.dwg",
                                     "ED-643-011.dwg",
                                     "ED-643-012.dwg",
                                     "ED-643-082.dwg",
                                     "ED-643-083.dwg",
                                     "ED-643-084.dwg",
                                     "ED-643-085.dwg",
                                     "ED-643-086.dwg",
                                     "ED-643-087.dwg",
                                     "ED-643-088.dwg",
                                     "ED-643-089.dwg",
                                     "ED-643-090.dwg",
                                     "ED-643-091.dwg",
                                     "ED-643-092.dwg",
                                     "ED-643-093.dwg",
                                     "ED-644-001.dwg",
                                     "ED-644-002.dwg",
                                     "ED-644-003.dwg",
                                     "ED-644-004.dwg",
                                     "ED-644-005.dwg",
                                     "ED-644-006.dwg",
                                     "ED-644-007.dwg",
                                     "ED-644-008.dwg",
                                     "ED-644-009.dwg",
                                     "ED-644-010.dwg",
                                     "ED-644-011.dwg",
                                     "ED-644-012.dwg",
                                     "ED-644-013.dwg",
                                     "ED-644-014.dwg",
                                     "ED-644-015.dwg",
                                     "ED-644-016.dwg",
                                     "ED-644-017.dwg",
                                     "ED-644-018.dwg",
                                     "ED-644-019.dwg",
                                     "ED-644-020.dwg",
                                     "ED-644-021.dwg",
                                     "ED-644-022.dwg",
                                     "ED-644-023.dwg",
                                     "ED-646-001.dwg",
                                     "ED-646-002.dwg",
                                     "ED-646-003.dwg",
                                     "ED-646-004.dwg",
                                     "ED-646-005.dwg",
                                     "ED-646-006.dwg",
                                     "ED-646-007.dwg",
                                     "ED-646-008.dwg",
                                     "ED-646-009.dwg",
                                     "ED-646-010.dwg",
                                     "ED-646-011.dwg",
                                     "ED-646-012.dwg",
                                     "ED-646-013.dwg",
                                     "ED-646-014.dwg",
                                     "ED-646-015.dwg",
                                     "ED-646-016.dwg",
                                     "ED-646-017.dwg",
                                     "ED-646-018.dwg",
                                     "ED-646-019.dwg",
                                     "ED-646-020.dwg",
                                     "ED-646-021.dwg",
                                     "ED-646-022.dwg",
                                     "ED-646-023.dwg",
                                     "ED-646-024.dwg",
                                     "ED-646-025.dwg",
                                     "ED-646-026.dwg",
                                     "ED-646-027.dwg",
                                     "ED-646-100.dwg",
                                     "ED-646-101.dwg",
                                     "ED-682-001.dwg",
                                     "ED-682-002.dwg",
                                     "ED-682-003.dwg",
                                     "ED-682-004.dwg",
                                     "ED-682-005.dwg",
                                     "ED-682-006.dwg",
                                     "ED-682-007.dwg",
                                     "ED-682-008.dwg",
                                     "ED-682-009.dwg",
                                     "ED-682-010.dwg",
                                     "ED-682-011.dwg",
                                     "ED-682-012.dwg",
                                     "ED-682-013.dwg",
                                     "ED-682-014.dwg",
                                     "ED-682-015.dwg",
                                     "ED-682-016.dwg",
                                     "ED-682-017.dwg",
                                     "ED-682-018.dwg",
                                     "ED-682-019.dwg",
                                     "ED-682-020.dwg",
                                     "ED-682-021.dwg",
                                     "ED-682-022.dwg",
                                     "ED-682-023.dwg",
                                     "ED-682C-001.dwg",
                                     "ED-682C-002.dwg",
                                     "ED-682C-003.dwg",
                                     "ED-682C-004.dwg",
                                     "ED-682C-005.dwg",
                                     "ED-682C-006.dwg",
                                     "ED-682C-007.dwg",
                                     "ED-682C-008.dwg",
                                     "ED-682C-009.dwg",
                                     "ED-682C-010.dwg",
                                     "ED-682C-011.dwg",
                                     "ED-682C-012.dwg",
                                     "ED-682C-013.dwg",
                                     "ED-682C-014.dwg",
                                     "ED-682C-015.dwg",
                                     "ED-682C-016.dwg",
                                     "ED-682C-017.dwg",
                                     "ED-682C-018.dwg",
                                     "ED-682C-019.dwg",
                                     "ED-682C-020.dwg",
                                     "ED-682C-021.dwg",
                                     "ED-KNX-0001.dwg",
                                     "ED-KNX-0002.dwg",
                                     "ED-KNX-0003.dwg",
                                     "ED-KNX-0004.dwg",
                                     "ED-KNX-0005.dwg",
                                     "ED-KNX-0006.dwg",
                                     "ED-KNX-0007.dwg",
                                     "ED-KNX-0008.dwg",
                                     "ED-KNX-0009.dwg",
                                     "ED-KNX-0010.dwg",
                                     "ED-KNX-0011.dwg",
                                     "ED-KNX-0012.dwg",
                                     "ED-KNX-0013.dwg",
                                     "ED-KNX-0014.dwg",
                                     "ED-KNX-0015.dwg",
                                     "ED-KNX-0016.dwg",
                                     "ED-KNX-0017.dwg",
                                     "ED-KNX-0018.dwg",
                                     "ED-KNX-0019.dwg",
                                     "ED-KNX-0020.dwg",
                                     "ED-KNX-0021.dwg",
                                     "ED-KNX-0022.dwg",
                                     "ED-KNX-0023.dwg",
                                     "ED-KNX-0024.dwg",
                                     "ED-KNX-0025.dwg",
                                     "ED-KNX-0026.dwg",
                                     "ED-KNX-0027.dwg",
                                     "ED-KNX-0028.dwg",
                                     "ED-KNX-0029.dwg",
                                     "ED-KNX-0030.dwg",
                                     "ED-KNX-0031.dwg",
                                     "ED-KNX-0032.dwg",
                                     "ED-KNX-0033.dwg",
                                     "ED-KNX-0034.dwg",
                                     "ED-KNX-0035.dwg",
                                     "ED-KNX-0036.dwg",
                                     "ED-KNX-0037.dwg",
                                     "ED-KNX-0038.dwg",
                                     "ED-KNX-0039.dwg",
                                     "ED-KNX-0040.dwg",
                                     "ED-KNX-0041.dwg",
                                     "ED-KNX-0042.dwg",
                                     "ED-KNX-0043.dwg",
                                     "ED-KNX-0044.dwg",
                                     "ED-KNX-0045.dwg",
                                     "ED-KNX-0046.dwg",
                                     "ED-KNX-0047.dwg",
                                     "ED-KNX-0048.dwg",
                                     "ED-KNX-0049.dwg",
                                     "ED-KNX-0050.dwg",
                                     "ED-KNX-0051.dwg",
                                     "ED-KNX-0052.dwg",
                                     "ED-KNX-0053.dwg",
                                     "ED-KNX-0054.dwg",
                                     "ED-KNX-0055.dwg",
                                     "ED-KNX-0056.dwg",
                                     "ED-KNX-0057.dwg",
                                     "ED-KNX-0058.dwg",
                                     "ED-KNX-0059.dwg",
                                     "ED-KNX-0060.dwg",
                                     "ED-KNX-0061.dwg",
                                     "ED-KNX-0062.dwg",
                                     "ED-KNX-0063.dwg",
                                     "ED-KNX-0064.dwg",
                                     "ED-KNX-0065.dwg",
                                     "ED-KNX-0066.dwg",
                                     "ED-KNX-0067.dwg",
                                     "ED-KNX-0068.dwg",
                                     "ED-KNX-0069.dwg",
                                     "ED-KNX-00691.dwg",
                                     "ED-KNX-00692.dwg",
                                     "ED-KNX-00693.dwg",
                                     "ED-KNX-00694.dwg",
                                     "ED-KNX-0070.dwg",
                                     "ED-KNX-0071.dwg",
                                     "ED-KNX-0072.dwg",
                                     "ED-KNX-0073.dwg",
                                     "ED-KNX-0074.dwg",
                                     "ED-KNX-0075.dwg",
                                     "ED-KNX-0076.dwg",
                                     "ED-KNX-0077.dwg",
                                     "ED-KNX-M001.dwg",
                                     "ED-KNX-M002.dwg",
                                     "ED-KNX-M003.dwg",
                                     "ED-KNX-M004.dwg",
                                     "ED-KNX-M005.dwg",
                                     "ED-KNX-M006.dwg",
                                     "ED-KNX-M007.dwg",
                                     "ED-SOR-001.dwg",
                                     "ED-SOR-002.dwg",
                                     "ED-SOR-003.dwg",
                                     "ED-SOR-004.dwg",
                                     "ED-SOR-005.dwg",
                                     "ED-SOR-006.dwg",
                                     "ED-SOR-007.dwg",
                                     "ED-SOR-008.dwg",
                                     "ED-SOR-009.dwg",
                                     "ED-SOR-010.dwg",
                                     "ED-SOR-100.dwg",
                                     "ED-SOR-101.dwg",
                                     "ED-VVS-001.dwg",
                                     "ED-VVS-002.dwg",
                                     "ED-VVS-003.dwg",
                                     "ED-VVS-004.dwg",
                                     "ED-VVS-005.dwg",
                                     "ED-VVS-006.dwg",
                                     "ED-VVS-007.dwg",
                                     "ED-VVS-008.dwg",
                                     "ED-VVS-009.dwg",
                                     "ED-VVS-101.dwg",
                                     "ED-VVS-102.dwg",
                                     "ED-VVS-103.dwg",
                                     "ED-VVS-104.dwg",
                                     "ED-VVS-105.dwg",
                                     "ED-VVS-106.dwg",
                                     "ED-VVS-107.dwg",
                                     "ED-VVS-108.dwg",
                                     "EDLine.dwg",
                                     "EDLT-600T-006.dwg",                                     
                                     "REF1.dwg",
                                     "REF2.dwg",
                                     "REF3.dwg",
                                     "REF4.dwg",
                                     "REF5.dwg",
                                     "REF6.dwg",
                                     "REF7.dwg",
                                     "revpil.dwg",
                                     "TD320M.dwg",
                                     "ED-620-080.dwg",
                                     "ED-620-081.dwg",
                                     "ED-620-082.dwg",
                                     "ED-634-003g.dwg",
                                     "ED-634-004g.dwg",
                                     "ED-634-005g.dwg",
                                     "ED-634-006g.dwg",
                                     "ED-634-007g.dwg",
                                     "ED-634-008g.dwg",
                                     "ED641-0501.dwg",
                                     "ED641-0502.dwg",
                                     "ED641-0503.dwg",
                                     "ED641-0504.dwg",
                                     "ED641-0505.dwg",
                                     "ED641-0506.dwg",
                                     "ED641-0507.dwg",
                                     "ED641-0508.dwg",
                                     "ED641-0509.dwg",
                                     "ED641-0510.dwg",
                                     "ED641-0601.dwg",
                                     "ED641-0602.dwg",
                                     "ED641-0603.dwg",
                                     "ED641-0604.dwg",
                                     "ED641-0605.dwg",
                                     "ED641-0606.dwg",
                                     "ED641-0607.dwg",
                                     "ED641-0608.dwg",
                                     "ED641-0609.dwg",
                                     "ED641-0610.dwg",
                                     "ED641-0611.dwg",
                                     "ED641-0701.dwg",
                                     "ED641-0702.dwg",
                                     "ED641-0703.dwg",
                                     "ED641-0704.dwg",
                                     "ED641-0705.dwg",
                                     "ED641-0706.dwg",
                                     "ED641-0707.dwg",
                                     "ED641-0708.dwg",
                                     "ED641-0709.dwg",
                                     "ED641-0710.dwg",
                                     "ED641-0711.dwg",
                                     "ED641-0712.dwg",
                                     "ED641-0713.dwg",
                                     "ED641-0714.dwg",
                                     "ED641-0715.dwg",
                                     "ED641-0716.dwg",
                                     "ED641-0717.dwg",
                                     "ED641-0718.dwg",
                                     "ED641-0719.dwg",
                                     "ED641-0720.dwg",
                                     "ED641-1601.dwg",
                                     "ED641-1602.dwg",
                                     "ED641-1603.dwg",
                                     "ED641-1604.dwg",
                                     "ED641-1605.dwg",
                                     "ED641-1606.dwg",
                                     "ED641-1607.dwg",
                                     "ED641-1801.dwg",
                                     "ED641-1802.dwg",
                                     "ED641-1803.dwg",
                                     "ED641-1804.dwg",
                                     "ED641-1805.dwg",
                                     "ED641-1806.dwg",
                                     "ED641-1807.dwg",
                                     "ED641-1808.dwg",
                                     "ED641-1809.dwg",
                                     "ED641-1810.dwg",
                                     "ED641-1811.dwg",
                                     "ED641-1812.dwg",
                                     "ED641-1813.dwg",
                                     "ED641-1814.dwg",
                                     "ED643-0401.dwg",
                                     "ED643-0402.dwg",
                                     "ED643-0403.dwg",
                                     "ED643-0404.dwg",
                                     "ED643-0405.dwg",
                                     "ED643-0406.dwg",
                                     "ED643-0407.dwg",
                                     "ED643-0408.dwg",
                                     "ED643-0409.dwg",
                                     "ED643-0410.dwg",
                                     "ED643-0411.dwg",
                                     "ED643-0412.dwg",
                                     "ED643-0413.dwg",
                                     "ED644-0801.dwg",
                                     "ED644-0802.dwg",
                                     "ED644-0803.dwg",
                                     "ED644-0804.dwg",
                                     "ED644-0805.dwg",
                                     "ED644-0806.dwg",
                                     "ED644-0807.dwg",
                                     "ED644-0808.dwg",
                                     "ED644-0809.dwg",
                                     "ED644-0810.dwg",
                                     "ED644-0811.dwg",
                                     "ED644-0812.dwg",
                                     "ED644-0813.dwg",
                                     "ED644-0814.dwg",
                                     "ED644-0815.dwg",
                                     "ED644-0820.dwg",
                                     "ED644-0821.dwg",
                                     "ED644-0822.dwg",
                                     "ED644-0823.dwg",
                                     "ED644-0824.dwg",
                                     "ED644-0825.dwg",
                                     "ED644-0826.dwg",
                                     "ED644-0827.dwg",
                                     "ED644-0828.dwg",
                                     "ED644-0829.dwg",
                                     "ED644-0830.dwg",
                                     "ED644-0831.dwg",
                                     "ED644-0832.dwg",
                                     "ED644-0833.dwg",
                                     "ED644-0834.dwg",
                                     "ED644-0835.dwg",
                                     "ED644-1001.dwg",
                                     "ED644-1002.dwg",
                                     "ED644-1003.dwg",
                                     "ED644-1004.dwg",
                                     "ED644-1005.dwg",
                                     "ED644-1006.dwg",
                                     "ED644-1007.dwg",
                                     "ED644-1008.dwg",
                                     "ED644-1009.dwg",
                                     "ED644-1010.dwg",
                                     "ED644-1011.dwg",
                                     "ED644-1012.dwg",
                                     "ED644-1013.dwg",
                                     "ED644-1014.dwg",
                                     "ED644-1015.dwg",
                                     "ED644-1016.dwg",
                                     "ED644-1017.dwg",
                                     "ED644-1018.dwg",
                                     "ED644-1019.dwg",
                                     "ED644-1020.dwg",
                                     "ED644-1021.dwg",
                                     "ED644-1022.dwg",
                                     "ED644-1023.dwg",
                                     "ED644-1024.dwg",
                                     "ED644-1025.dwg",
                                     "ED644-1026.dwg",
                                     "ED644-1027.dwg",
                                     "ED644-1028.dwg",
                                     "ED644-1029.dwg",
                                     "ED644-1030.dwg",
                                     "ED644-1040.dwg",
                                     "ED644-1041.dwg",
                                     "ED644-1042.dwg",
                                     "ED644-1043.dwg",
                                     "ED644-1044.dwg",
                                     "ED644-1045.dwg",
                                     "ED644-1046.dwg",
                                     "ED644-1047.dwg",
                                     "ED644-1048.dwg",
                                     "ED644-1049.dwg",
                                     "ED644-1050.dwg",
                                     "ED644-1051.dwg",
                                     "ED644-1052.dwg",
                                     "ED644-1053.dwg",
                                     "ED644-1054.dwg",
                                     "ED644-1055.dwg",
                                     "ED644-1056.dwg",
                                     "ED644-1057.dwg",
                                     "ED644-1058.dwg",
                                     "ED644-1059.dwg",
                                     "ED644-1070.dwg",
                                     "ED644-1071.dwg",
                                     "ED644-1072.dwg",
                                     "ED644-1073.dwg",
                                     "ED644-1074.dwg",
                                     "ED644-1075.dwg",
                                     "ED644-1076.dwg",
                                     "ED644-1077.dwg",
                                     "ED644-1078.dwg",
                                     "ED644-1079.dwg",
                                     "ED644-1080.dwg",
                                     "ED644-1081.dwg",
                                     "ED644-1082.dwg",
                                     "ED644-1083.dwg",
                                     "ED644-1084.dwg",
                                     "ED644-1085.dwg",
                                     "ED644-1086.dwg",
                                     "ED644-1087.dwg",
                                     "ED644-1088.dwg",
                                     "ED644-1089.dwg",
                                     "ED644-1090.dwg",
                                     "ED644-1091.dwg",
                                     "ED644-1092.dwg",
                                     "ED644-1093.dwg",
                                     "ED644-1101.dwg",
                                     "ED644-1102.dwg",
                                     "ED644-1103.dwg",
                                     "ED644-1104.dwg",
                                     "ED644-1105.dwg",
                                     "ED644-1106.dwg",
                                     "ED644-1107.dwg",
                                     "ED644-1108.dwg",
                                     "ED644-1109.dwg",
                                     "ED644-1110.dwg",
                                     "ED644-1111.dwg",
                                     "ED644-1112.dwg",
                                     "ED644-1113.dwg",
                                     "ED644-1114.dwg",
                                     "ED644-1115.dwg",
                                     "ED644-1116.dwg",
                                     "ED644-1117.dwg",
                                     "ED644-1118.dwg",
                                     "ED644-1119.dwg",
                                     "ED644-1130.dwg",
                                     "ED644-1131.dwg",
                                     "ED644-1132.dwg",
                                     "ED644-1133.dwg",
                                     "ED644-1134.dwg",
                                     "ED644-1135.dwg",
                                     "ED644-1136.dwg",
                                     "ED644-1137.dwg",
                                     "ED644-1201.dwg",
                                     "ED644-1202.dwg",
                                     "ED644-1203.dwg",
                                     "ED644-1205.dwg",
                                     "ED644-1206.dwg",
                                     "ED644-1207.dwg",
                                     "ED644-1221.dwg",
                                     "ED644-1222.dwg",
                                     "ED644-1223.dwg",
                                     "ED644-1224.dwg",
                                     "ED644-1225.dwg",
                                     "ED644-1226.dwg",
                                     "ED644-1227.dwg",
                                     "ED644-1228.dwg",
                                     "ED644-1229.dwg",
                                     "ED644-1230.dwg",
                                     "ED644-1231.dwg",
                                     "ED644-1232.dwg",
                                     "ED644-1301.dwg",
                                     "ED644-1302.dwg",
                                     "ED644-1303.dwg",
                                     "ED644-1304.dwg",
                                     "ED644-1305.dwg",
                                     "ED644-1306.dwg",
                                     "ED644-1307.dwg",
                                     "ED644-1308.dwg",
                                     "ED644-1309.dwg",
                                     "ED644-1310.dwg",
                                     "ED644-1311.dwg",
                                     "ED644-1312.dwg",
                                     "ED644-1313.dwg",
                                     "ED644-1314.dwg",
                                     "ED644-1314G.dwg",
                                     "ED644-1315.dwg",
                                     "ED644-1318.dwg",
                                     "ED644-1321.dwg",
                                     "ED644-1322.dwg",
                                     "ED644-1323.dwg",
                                     "ED644-1324.dwg",
                                     "ED644-1325.dwg",
                                     "ED644-1326.dwg",
                                     "ED644-1327.dwg",
                                     "ED644-1328.dwg",
                                     "ED644-1329.dwg",
                                     "ED644-1330.dwg",
                                     "ED644-1331.dwg",
                                     "ED644-1332.dwg",
                                     "ED644-1333.dwg",
                                     "ED644-1401.dwg",
                                     "ED644-1402.dwg",
                                     "ED644-1403.dwg",
                                     "ED644-1404.dwg",
                                     "ED644-1405.dwg",
                                     "ED644-1406.dwg",
                                     "ED644-1407.dwg",
                                     "ED644-1408.dwg",
                                     "ED644-1409.dwg",
                                     "ED644-1410.dwg",
                                     "ED644-1411.dwg",
                                     "ED644-1412.dwg",
                                     "ED644-1413.dwg",
                                     "ED644-1414.dwg",
                                     "ED644-1415.dwg",
                                     "ED644-1416.dwg",
                                     "ED644-1417.dwg",
                                     "ED644-1418.dwg",
                                     "ED644-1419.dwg",
                                     "ED644-1420.dwg",
                                     "ED644-1421.dwg",
                                     "ED644-1430.dwg",
                                     "ED644-1431.dwg",
                                     "ED644-1432.dwg",
                                     "ED644-1433.dwg",
                                     "ED644-1434.dwg",
                                     "ED644-1435.dwg",
                                     "ED644-1436.dwg",
                                     "ED644-1437.dwg",
                                     "ED644-1438.dwg",
                                     "ED644-1439.dwg",
                                     "ED644-1501.dwg",
                                     "ED644-1502.dwg",
                                     "ED644-1503.dwg",
                                     "ED644-1504.dwg",
                                     "ED644-1505.dwg",
                                     "ED644-1506.dwg",
                                     "ED644-1507.dwg",
                                     "ED644-1508.dwg",
                                     "ED644-1509.dwg",
                                     "ED644-1510.dwg",
                                     "ED644-1511.dwg",
                                     "ED646-0901.dwg",
                                     "ED646-0902.dwg",
                                     "ED646-0903.dwg",
                                     "ED646-0904.dwg",
                                     "ED646-0905.dwg",
                                     "ED646-0906.dwg",
                                     "ED646-0907.dwg",
                                     "ED646-0908.dwg",
                                     "ED646-0909.dwg",
                                     "ED646-0910.dwg",
                                     "ED646-0911.dwg",
                                     "ED646-0912.dwg",
                                     "ED646-0913.dwg",
                                     "ED646-0914.dwg",
                                     "ED646-0915.dwg",
                                     "ED646-0916.dwg",
                                     "ED646-0917.dwg",
                                     "ED646-0918.dwg",
                                     "ED646-0919.dwg",
                                     "ED646-0920.dwg",
                                     "ED646-0920G.dwg",
                                     "ED646-0921.dwg",
                                     "ED646-0922.dwg",
                                     "ED646-0923.dwg",
                                     "ED646-0924.dwg",
                                     "ED646-0924D.dwg",
                                     "ED646-0924H.dwg",
                                     "ED646-0925.dwg",
                                     "ED646-0926.dwg",
                                     "ED646-0927.dwg",
                                     "ED646-0928.dwg",
                                     "ED646-0929.dwg",
                                     "ED646-0930.dwg",
                                     "ED646-0940.dwg",
                                     "ED646-0941.dwg",
                                     "ED646-0942.dwg",
                                     "ED646-0943.dwg",
                                     "ED646-0944.dwg",
                                     "ED646-0945.dwg",
                                     "ED646-0946.dwg",
                                     "ED646-0947.dwg",
                                     "ED646-0948.dwg",
                                     "ED646-0949.dwg",
                                     "ED646-0950.dwg",
                                     "ED646-0951.dwg",
                                     "ED646-0952.dwg",
                                     "ED646-0953.dwg",
                                     "ED646-0954.dwg",
                                     "ED646-0955.dwg",
                                     "ED646-0956.dwg",
                                     "ED646-0957.dwg",
                                     "ED646-0958.dwg",
                                     "ED646-0959.dwg",
                                     "ED646-0960.dwg",
                                     "ED646-0970.dwg",
                                     "ED646-0971.dwg",
                                     "ED646-0972.dwg",
                                     "ED646-0973.dwg",
                                     "ED646-0974.dwg",
                                     "ED646-0975.dwg",
                                     "ED646-0976.dwg",
                                     "ED646-0977.dwg",
                                     "ED646-0978.dwg",
                                     "ED646-0979.dwg",
                                     "ED646-0980.dwg",
                                     "ED646-0981.dwg",
                                     "ED646-0982.dwg",
                                     "ED646-0983.dwg",
                                     "ED646-0984.dwg",
                                     "ED646-0985.dwg",
                                     "ED646-0986.dwg",
                                     "ED646-0987.dwg",
                                     "ED646-0988.dwg",
                                     "ED646-0989.dwg",
                                     "ED646-0990.dwg",                                     
                                     "ED-620-011.dwg",
                                     "ED-620-011A.dwg",
                                     "ED-620-013.dwg",
                                     "ED-620-013A.dwg",
                                     "ED-620-014.dwg",
                                     "ED-620-014A.dwg",
                                     "ED-620-022.dwg",
                                     "ED-620-022A.dwg",
                                     "ED-620-024.dwg",
                                     "ED-620-024A.dwg",
                                     "ED-620-025.dwg",
                                     "ED-620-025A.dwg",
                                     "ED-620-030.dwg",
                                     "ED-620-030A.dwg",
                                     "ED-620-048.dwg",
                                     "ED-620-048A.dwg",
                                     "ED-660-004.dwg",
                                     "ED-660-005.dwg",
                                     "ED-660-006.dwg",
                                     "ED-660-007.dwg",
                                     "ED-660-A001.dwg",
                                     "ED-660-A002.dwg",
                                     "ED-660-A003.dwg",
                                     "ED-660-P001.dwg",
                                     "ED-660-P002.dwg",
                                     "ED-660-P003.dwg",
                                     "ED-660-P004.dwg",
                                     "ED-660-P005.dwg",
                                     "ED-660-P006.dwg",
                                     "ED-660-P007.dwg",
                                     "ED-660-P010.dwg",
                                     "ED-660-P011.dwg",
                                     "ED-660-P012.dwg",
                                     "ED643-0405.dwg",
                                     "ED641-0721.dwg",
                                     "ED644-1009F.dwg",
                                     "ED644-1009i.dwg",
                                     "ED644-1009IF.dwg",
                                     "ED644-1094.dwg",
                                     "ED644-1095.dwg",
                                     "ED644-1311i.dwg",
                                     "ED644-1334.dwg",
                                     "ED644-1335.dwg",
                                     "ED644-1336.dwg",
                                     "ED644-1337.dwg",
                                     "ED641-0722.dwg",
                                     "ED644-1096.dwg",
                                     "ED644-1338.dwg",
                                     "ED644-1339.dwg",
                                     "ED644-1340.dwg",
                                     "ED646-0991.dwg",
                                     "ED644-1341.dwg",
                                     "ED644-1342.dwg",
                                     "ED644-1901.dwg",
                                     "ED644-1902.dwg",
                                     "ED644-1903.dwg",
                                     "ED644-1904.dwg",
                                     "ED644-1905.dwg",
                                     "ED644-1906.dwg",
                                     "ED644-1907.dwg",
                                     "ED644-1908.dwg",
                                     "ED644-1910.dwg",
                                     "ED644-1911.dwg",
                                     "ED644-1912.dwg",
                                     "ED644-1913.dwg",
                                     "ED644-1914.dwg",
                                     "ED644-1915.dwg",
                                     "ED644-1916.dwg",
                                     "ED644-1917.dwg",
                                     "ED644-1918.dwg",
                                     "ED644-1919.dwg",
                                     "ED644-1920.dwg",
                                     "ED644-1921.dwg",
                                     "ED644-1922.dwg",
                                     "ED644-1923.dwg",
                                     "ED644-1924.dwg",
                                     "ED644-1925.dwg",
                                     "ED644-1926.dwg",
                                     "ED644-1927.dwg",
                                     "ED644-1928.dwg",
                                     "ED644-1929.dwg",
                                     "ED644-1930.dwg",
                                     "ED644-1931.dwg",
                                     "ED644-1932.dwg",
                                     "ED644-1933.dwg",
                                     "ED644-1934.dwg",
                                     "ED644-1935.dwg",
                                     "ED644-1936.dwg",
                                     "ED644-1937.dwg",
                                     "ED644-1938.dwg",
                                     "ED644-1939.dwg",
                                     "ED644-1138.dwg",
                                     "ED644-1139.dwg",
                                     "ED644-1140.dwg",
                                     "ED644-1141.dwg",
                                     "ED644-1142.dwg",
                                     "ED644-1143.dwg",
                                     "ED644-1144.dwg",
                                     "ED644-1145.dwg",
                                     "ED644-1146.dwg",
                                     "ED644-1147.dwg",
                                     "ED644-1148.dwg",                                     
                                     "ED620-014U.dwg",
                                     "ED644-1097.dwg",
                                     "ED644-1098.dwg",                                     
                                     "ED644-0501.dwg",
                                     "ED644-0501G.dwg",
                                     "ED644-0502.dwg",
                                     "ED644-0502G.dwg",
                                     "ED644-0503.dwg",
                                     "ED644-0504.dwg",                                   
                                 };

                // The list of print style destinations is reset for this run. The .ctb loop
                // further down therefore copies only to paths added to the list after this point.
                Vars.PrintStyleFolder = new List<string>();

                // The executing assembly is the one that holds the embedded files. It is passed to
                // readRes and readResDest for every lookup.
                Assembly curAssembly = Assembly.GetExecutingAssembly();
                string[] names = curAssembly.GetManifestResourceNames();
                // Collects one line per target for the .in file, which is written after both
                // target loops.
                ArrayList arrAddinList = new ArrayList();
                // count starts at 1 so that the percentage for the last file is exactly 100.
                var count = 1;
                // The loop runs strictly in list order on the caller's thread, so the whole
                // extraction finishes before any target folder is touched.
                foreach (string fileName in Files)
                {
                    // Extraction comes before the progress messages for the same file, so the
                    // label and the log name a file only after it has been handled.
                    readRes(fileName, Vars.IxdeRopath.ToString(), curAssembly);
                    th = new Thread(() => UpdateProgress(progresslbl, "Kopiera filer: " + fileName + "..."));
                    th.Start();
                    // The log records the full destination path, while the label shows only the
                    // file name.
                    LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\" + fileName + "...");
                    // A fresh local copy of count is captured by the lambda, which runs later on
                    // another thread. Capturing count itself would let the lambda read a value
                    // that later iterations have already advanced.
                    var progressIndex = count;
                    // Percentage of files done, computed as progressIndex * 100.0 / Files.Length.
                    // With 400 names, file 100 gives 100 * 100.0 / 400 = 25.0 and the last file
                    // gives 100.0. The 100.0 literal keeps the division in floating point, so
                    // early files such as 1 * 100.0 / 400 = 0.25 are not truncated to 0.
                    th = new Thread(() => SetProgressBarValue(progressbar, progressIndex * 100.0 / Files.Length * 1.0));
                    th.Start();
                    count += 1;
                }

                // This label text is queued before the target loops, and the executable copy it
                // names happens inside the second loop.
                th = new Thread(() => UpdateProgress(progresslbl, "Kopiera filer: TelvaRix.exe..."));
                th.Start();

                // The first pass over the targets builds the .in lines. Each line joins fields 1,
                // 0 and 2 of the target with a dollar sign, so an entry ("Name", "C:\Prog",
                // "R24.0") gives "C:\Prog$Name$R24.0". Vars.installedpath ends up holding field 1
                // of the last target visited.
                foreach (int i in Vars.checkedIndex)
                {
                    string[] file1 = (string[])Vars.acadList[i];
                    arrAddinList.Add(file1[1] + "$" + file1[0] + "$" + file1[2]);
                    Vars.installedpath = file1[1];
                }              
                // The second pass does the work for each target. Field 1 is used as a folder that
                // receives copies, so it must exist, and so must its Fonts subfolder. A missing
                // folder makes File.Copy throw, and copy returns false through the outer catch,
                // with earlier targets already finished.
                foreach (int i in Vars.checkedIndex)
                {
                    string[] file1 = (string[])Vars.acadList[i];
               
                    // doInstall receives the target folder and the third field of the entry.
                    r.doInstall(file1[1], file1[2]);
                    // The final true argument lets File.Copy overwrite, so a repeated install
                    // replaces the files already in the target folder.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRo_EL_manual.pdf", file1[1] + "\\IxdeRo_EL_manual.pdf", true);
                    // The font is copied into the Fonts subfolder of the target, not into the
                    // target folder itself.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\isocp2.shx", file1[1] + "\\Fonts\\isocp2.shx", true);
                    // The UI config in the install folder is loaded, edited and saved once for
                    // each target. Every pass overwrites the same three values, so after the loop
                    // the file holds the values for the last target.
                    XmlDocument doc = new XmlDocument();
                    // Load needs IxdeRoELUI.exe.config to be in the install folder already. If it
                    // is absent, Load throws and copy returns false from the outer catch.
                    doc.Load(Vars.IxdeRopath.ToString() + "\\IxdeRoELUI.exe.config");
                    // The first three add elements are addressed by position rather than by key,
                    // so the file must keep them in this order; a file with fewer than three makes
                    // this throw. The first value becomes "icad" when the lower-cased third field
                    // contains the tested token, and "acad" otherwise.
                    doc.GetElementsByTagName("add")[0].Attributes["value"].Value = file1[2].ToLower().Contains("progecad") ? "icad" : "acad";                    
                    // The second add value becomes the install folder path.
                    doc.GetElementsByTagName("add")[1].Attributes["value"].Value = Vars.IxdeRopath.ToString();
                    // The third value is chosen from release tokens in the lower-cased third
                    // field: "r16" or "r17" gives 2012, and "r18" or "r20" through "r29" gives
                    // 2013. Any other text, such as "R19.1", matches neither branch, and the value
                    // saved on the previous pass stays. Contains also matches longer text, so
                    // "r170" counts as "r17".
                    if (file1[2].ToLower().Contains("r16") || file1[2].ToLower().Contains("r17"))
                        doc.GetElementsByTagName("add")[2].Attributes["value"].Value = "2012";
                    else if (file1[2].ToLower().Contains("r20") || file1[2].ToLower().Contains("r18") || file1[2].ToLower().Contains("r21") || file1[2].ToLower().Contains("r22") || file1[2].ToLower().Contains("r23") || file1[2].ToLower().Contains("r24") || file1[2].ToLower().Contains("r25") || file1[2].ToLower().Contains("r26") || file1[2].ToLower().Contains("r27")
                        || file1[2].ToLower().Contains("r28") || file1[2].ToLower().Contains("r29"))                        
                    {                                              
                        // The else-if tests each listed token separately, so one match out of the
                        // eleven is enough to set 2013.
                        doc.GetElementsByTagName("add")[2].Attributes["value"].Value = "2013";
                    }
                    // The file is saved before the copies below, so any file copied from this path
                    // afterwards carries the edits.
                    doc.Save(Vars.IxdeRopath.ToString() + "\\IxdeRoELUI.exe.config");
                    LogBL.WriteLog("Updated " + Vars.IxdeRopath.ToString() + "\\IxdeRoELUI.exe.config");
                    // DotRas.dll is copied only when it is present. The other copies in this loop
                    // have no such check and throw if their source is missing.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\DotRas.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\DotRas.dll", file1[1] + "\\DotRas.dll", true);
                    }

                    // IxdeRoELUI.dll is extracted through readResDest only when it is not already
                    // in the install folder, so an existing copy is kept as it is.
                    if (!File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoELUI.dll"))
                    {
                        readResDest("IxdeRoELUI.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoELUI.dll", curAssembly);
                    }
                    // The register tool is copied to every target here, and it is removed from the
                    // install folder only after all targets are done, because each pass needs it
                    // as a source.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoRegisterEL.exe", file1[1] + "\\IxdeRoRegisterEL.exe", true);

                    // The utility library is copied to each target and overwrites any earlier
                    // copy.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\eiutility.dll", file1[1] + "\\eiutility.dll", true);
                    // These names are built from Vars.vvsfilename: for a value V they are
                    // VUI.exe.config and VUI.exe, both taken from the install folder.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.exe.config", file1[1] + "\\" + Vars.vvsfilename + "UI.exe.config", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.exe", file1[1] + "\\" + Vars.vvsfilename + "UI.exe", true);
                    //Copy Setup To Installtion Path
                    try
                    {
                        // The running setup executable is copied into the install folder as
                        // TelvaRix.exe, together with its .config. doRegister later records this
                        // path as the uninstall command.
                        FileInfo fInfo = new FileInfo(Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                        // Paths are compared in lower case because Windows paths ignore case. When
                        // the setup already runs from the install folder the copy is skipped,
                        // since File.Copy can't copy a file onto itself while it runs.
                        if (System.Windows.Forms.Application.ExecutablePath.ToLower() != fInfo.FullName.ToLower())
                        {
                            // The true argument overwrites a copy left by an earlier install.
                            File.Copy(System.Windows.Forms.Application.ExecutablePath, fInfo.FullName, true);
                            // The .config beside the running executable is copied as well, so it
                            // must exist there. If it doesn't, this line throws and the catch
                            // below reports the failure.
                            File.Copy(System.Windows.Forms.Application.ExecutablePath + ".config", fInfo.FullName + ".config", true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure is logged with its stack trace and reported as missing rights,
                        // and copy returns false. Later targets and all registry steps are then
                        // left undone.
                        LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " copy " + Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return false;
                    }
                }
                // Runs once, after every target has copied this file out of the install folder.
                File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoRegisterEL.exe");
                //ctp dosyaları kopyalanıyor

                for (int i = 0; i < Vars.PrintStyleFolder.Count; i++)
                {                    
                    // For each entry in Vars.PrintStyleFolder, the extracted SB20-2.ctb is copied
                    // to it. Each entry is used as a full destination file path, not as a folder.
                    // The copy is skipped when the destination is the source itself, compared in
                    // lower case, because File.Copy can't copy a file onto itself.
                    FileInfo fInfo = new FileInfo(Vars.IxdeRopath.ToString() + "\\SB20-2.ctb");
                    FileInfo pInfo = new FileInfo(Vars.PrintStyleFolder[i]);
                    if (fInfo.FullName.ToLower() != pInfo.FullName.ToLower())
                    {
                        File.Copy(fInfo.FullName, pInfo.FullName, true);
                    }
                }
                //End ctp files


                th = new Thread(() => UpdateProgress(progresslbl, "Copying File: " + Vars.vvsfilename + ".in..."));
                // Another label update; the .in file it names is written just below.
                th.Start();

                // Entry 0 was added to the targets at the start, so this list holds at least one
                // line whenever execution reaches this point, and the .in file is written on every
                // run that gets here. CreateText creates the file, or overwrites an existing one,
                // and writes UTF-8, so the file holds exactly this run's lines.
                if (arrAddinList.Count > 0)
                {
                    // The file is named Vars.vvsfilename followed by .in and placed in the install
                    // folder.
                    FileInfo f = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".in");
                    StreamWriter w = f.CreateText();
                    foreach (string add in arrAddinList)
                    {
                        w.WriteLine(add);
                    }
                    // Closing the writer flushes the buffered lines to disk.
                    w.Close();
                }
                LogBL.WriteLog("Generated " + Vars.vvsfilename + ".in");

                th = new Thread(() => UpdateProgress(progresslbl, "Writing Registry info...."));
                th.Start();
                // Registry work runs last, after all files are in place, because it measures the
                // install folder for the size entry and reads the LT config from it. doRegister
                // catches its own errors, so copy returns true even when some registry writes
                // fail.
                doRegister();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception not handled earlier ends copy here with false and no message.
                // Files and registry values already written stay as they are.
                return false;
            }
        }

        private bool isProgeCAD = false;
        /// <summary>
        /// Extracts one embedded resource into desPath under the same file name. It creates the
        /// folder if needed, deletes any existing file, and then streams the resource into a new
        /// file in 4096-byte chunks. Errors while deleting or writing show a message and return to
        /// copy, which then moves on to the next name. The exception is an IOException during
        /// deletion in repair mode, which ends the process. An UnauthorizedAccessException during
        /// deletion also sets Vars.UnInstallResult to false.
        /// </summary>
        private void readRes(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath + "\\" + fileName);
            // Create builds every missing level of the path and does nothing for levels that
            // already exist. An exception here is not caught in this method and reaches copy's
            // outer catch.
            if (!f.Directory.Exists)
            {
                f.Directory.Create();
            }
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ");
            // The old file is removed first because OpenWrite below does not truncate. Writing a
            // shorter resource over a longer file would otherwise leave the old file's tail bytes
            // at the end.
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    //When IO Exception occured, Means that one or more file were used by other programs like Revizto or Representation
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        // In repair mode, a delete that fails with an IOException shows this
                        // message and then ends the whole process with exit code 0. In other modes
                        // only this file is skipped, and copy continues with the next name.
                        System.Windows.MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Both branches set Vars.UnInstallResult to false and skip this file. They
                    // differ only in whether the message names Vars.ProductToRepair.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + Vars.ProductToRepair + " stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste \"CAD program\" stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Any other deletion error skips this file after showing a message.
                    System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            FileStream fs = null;
            try
            {
                // The old file is gone, so OpenWrite creates a new one. The file therefore exists
                // from this point on, even if the read below fails.
                fs = f.OpenWrite();
                // Resources are looked up under the TelvaRix.BranddirektLT. prefix first. A .dwg
                // name gets a second try under Vars.setupname followed by .ELLTDWG., and a .sld or
                // .slb name gets one under Vars.setupname followed by .Images.slides.. The
                // extension tests ignore case, so ED-600-C01t.DWG also gets the .dwg fallback.
                // GetManifestResourceStream returns null for an unknown name, and each fallback
                // runs only while res is still null.
                Stream res = curAssembly.GetManifestResourceStream("TelvaRix.BranddirektLT." + fileName);
                if (fileName.ToLower().EndsWith(".dwg") && res == null)
                {
                    res = curAssembly.GetManifestResourceStream(Vars.setupname + ".ELLTDWG." + fileName);                    
                }
                if ((fileName.ToLower().EndsWith(".sld") || fileName.ToLower().EndsWith(".slb")) && res == null)
                {
                    res = curAssembly.GetManifestResourceStream(Vars.setupname + ".Images.slides." + fileName);
                }                

                byte[] b = new byte[4096];
                int i;
                // Read returns the number of bytes it actually read, which can be fewer than 4096,
                // so only i bytes are written each time, and a return of 0 ends the loop. A
                // 10,000-byte resource is written as 4096, 4096 and 1808 bytes. If no resource was
                // found, res is null, this line throws, and the catch below reports it.
                while ((i = res.Read(b, 0, 4096)) > 0)
                {
                    fs.Write(b, 0, i);
                }
                // The file stream is closed before the resource stream, and closing flushes the
                // written data to disk.
                fs.Close();
                res.Close();               
            }
            catch (Exception ex)
            {
                // The catch closes the file if it was opened, shows the message and returns, so
                // the closing log line is skipped for this file.
                if (fs != null)
                    fs.Close();
                System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                return;
            }
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ends here ");
        }

        /// <summary>
        /// Uses the same delete-then-stream steps as readRes, but desPath is the full destination
        /// file path rather than a folder. The resource is looked up only under the
        /// TelvaRix.acad2015. prefix, with no fallback. A failed delete shows a message and
        /// returns, or ends the process for an IOException in repair mode. A failed write shows the
        /// same message, and the method then ends.
        /// </summary>
        private void readResDestAC2015(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath);
            if (!f.Directory.Exists)
            {
                f.Directory.Create();
            }
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    //When IO Exception occured, Means that one or more file were used by other programs like Revizto or Representation
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            FileStream fs = null;
            try
            {
                fs = f.OpenWrite();
                // The manifest name is the fixed prefix plus fileName, so fileName must match the
                // embedded name exactly, including case.
                Stream res = curAssembly.GetManifestResourceStream("TelvaRix.acad2015." + fileName);
                byte[] b = new byte[4096];
                int i;
                while ((i = res.Read(b, 0, 4096)) > 0)
                {
                    fs.Write(b, 0, i);
                }
                fs.Close();
                res.Close();
            }
            catch (Exception ex)
            {
                if (fs != null)
                    fs.Close();
                System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }
        /// <summary>
        /// Identical to readResDestAC2015 except for the resource prefix, TelvaRix.acad2017.;
        /// desPath is again the full destination file path.
        /// </summary>
        private void readResDestAC2017(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath);
            if (!f.Directory.Exists)
            {
                f.Directory.Create();
            }
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    //When IO Exception occured, Means that one or more file were used by other programs like Revizto or Representation
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            FileStream fs = null;
            try
            {
                fs = f.OpenWrite();
                Stream res = curAssembly.GetManifestResourceStream("TelvaRix.acad2017." + fileName);
                byte[] b = new byte[4096];
                int i;
                while ((i = res.Read(b, 0, 4096)) > 0)
                {
                    fs.Write(b, 0, i);
                }
                fs.Close();
                res.Close();
            }
            catch (Exception ex)
            {
                if (fs != null)
                    fs.Close();
                System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }
        //VVS için eklendi
        private void readResVVS(string fileName, string desPath, Assembly curAssembly)
        {
            // Works like readRes with desPath as a folder, but the resource name is fileName
            // itself with no prefix. The caller therefore passes the full manifest name, and the
            // file written is named by that whole string inside desPath. There is no .dwg or slide
            // fallback and no separate UnauthorizedAccessException branch.
            FileInfo f = new FileInfo(desPath + "\\" + fileName);
            if (!f.Directory.Exists)
            {
                f.Directory.Create();
            }
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    //When IO Exception occured, Means that one or more file were used by other programs like Revizto or Representation
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            FileStream fs = null;
            try
            {
                fs = f.OpenWrite();
                // The name is used exactly as passed; an unknown name gives null here, and the
                // read below then throws into the catch.
                Stream res = curAssembly.GetManifestResourceStream(fileName);
                byte[] b = new byte[4096];
                int i;
                while ((i = res.Read(b, 0, 4096)) > 0)
                {
                    fs.Write(b, 0, i);
                }
                fs.Close();
                res.Close();
            }
            catch (Exception ex)
            {
                if (fs != null)
                    fs.Close();
                System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Same as readRes except that desPath is the complete destination file path and the only
        /// lookup is under the TelvaRix.BranddirektLT. prefix. copy uses it for IxdeRoELUI.dll,
        /// which it extracts only when that file is absent.
        /// </summary>
        private void readResDest(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo f = new FileInfo(desPath);
            if (!f.Directory.Exists)
            {
                f.Directory.Create();
            }
            if (f.Exists)
            {
                try
                {
                    f.Delete();
                }
                catch (IOException ex)
                {
                    //When IO Exception occured, Means that one or more file were used by other programs like Revizto or Representation
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Rpair Failed " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            FileStream fs = null;
            try
            {
                fs = f.OpenWrite();
                Stream res = curAssembly.GetManifestResourceStream("TelvaRix.BranddirektLT." + fileName);
                byte[] b = new byte[4096];
                int i;
                while ((i = res.Read(b, 0, 4096)) > 0)
                {
                    fs.Write(b, 0, i);
                }
                fs.Close();
                res.Close();
            }
            catch (Exception ex)
            {
                if (fs != null)
                    fs.Close();
                System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }
        /// <summary>
        /// Adds up file lengths in bytes in directory and, when includeSubdirectories is true, in
        /// every subfolder by recursion. For a folder with files of 1,000 and 2,000 bytes and one
        /// subfolder holding a 500-byte file, the result is 3,500. Recursion depth follows the
        /// folder nesting. A folder that can't be read throws out of GetFiles or GetDirectories,
        /// and doRegister's catch handles it.
        /// </summary>
        private long CalculateDirectorySize(DirectoryInfo directory, bool includeSubdirectories)
        {
            long totalSize = 0;

            // Examine all files in the current folder. 
            FileInfo[] files = directory.GetFiles();
            foreach (FileInfo file in files)
                totalSize += file.Length;

            // Examine all child directories.      
            if (includeSubdirectories)
            {
                DirectoryInfo[] dirs = directory.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                    totalSize += CalculateDirectorySize(dir, true);
            }

            return totalSize;
        }

        /// <summary>
        /// Writes the registry entries for the finished install. These are the current version name
        /// under HKCU\SOFTWARE, after earlier version names are removed, the entry under the
        /// uninstall key that Windows lists among installed programs, and the settings values,
        /// including Install and Use. Any exception shows a rights message and skips the remaining
        /// writes, and nothing is thrown to copy. The method reads the install folder and the LT
        /// config in it, so it must run after the files are in place.
        /// </summary>
        private void doRegister()
        {
            try
            {
                // This DirectoryInfo is used only to measure the install folder for the
                // EstimatedSize value.
                DirectoryInfo fl = new DirectoryInfo(Vars.IxdeRopath);
                LogBL.WriteLog("writing registry info " + @"Software\microsoft\windows\currentversion\uninstall\");
                //Whole VVSdirekt Name will be delete
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    // Each earlier version name in Vars.vvsdirektVersionPrevious is passed to
                    // RFunct.DeleteValue under HKCU\SOFTWARE, so the current name is written only
                    // after all earlier names have been handled.
                    RFunct.DeleteValue(Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersionPrevious[i]);
                }
                // The value name is the version string, and its data is the install folder path.
                RFunct.WriteValue(Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersion, Vars.IxdeRopath.ToString());
                // Windows reads EstimatedSize as kilobytes, so the byte count is divided by 1024
                // and rounded. For example, 3,500,000 bytes give 3,417.97, which is stored as
                // 3,418.
                RFunct.WriteDWordValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "EstimatedSize", Math.Round(CalculateDirectorySize(fl, true) / 1024.0));                
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "Displayname", Vars.vvscaption);
                // DisplayIcon points at the .ico file named Vars.vvsfilename followed by LT.ico in
                // the install folder, and FullName gives its absolute path.
                FileInfo f = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "LT.ico");
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "DisplayIcon", f.FullName);
                // UnstLogPath records the uninst.isu file that was extracted with the other files.
                f = new FileInfo(Vars.IxdeRopath.ToString() + @"\uninst.isu");
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "UnstLogPath", f.FullName);
                // UninstallString points at the TelvaRix.exe that copy placed in the install
                // folder, so the uninstall entry launches this setup from there.
                f = new FileInfo(Vars.IxdeRopath.ToString() + "\\TelvaRix.exe");
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "UninstallString", f.FullName);

                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "Publisher", "WelvaDex/IxdeRo");
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "DisplayVersion", Vars.DisplayVersion);
                // MenuLoaded is set to "false" for the current user and passed the same way to
                // RFunct.WriteValueUsers.
                RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "MenuLoaded", "false");
                RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "MenuLoaded", "false");
                
                DateTime cdat = DateTime.Now;
                // The format dd-MM-yyyy gives a two-digit day and month and a four-digit year,
                // joined by hyphens.
                string idate = cdat.ToString("dd-MM-yyyy");
                String str = "Software\\microsoft\\windows\\currentversion\\uninstall\\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
                // This assignment decides the HKLM key, under wow6432node, that receives the
                // Install and Use values below.
                str = "Software\\wow6432node\\microsoft\\windows\\currentversion\\uninstall\\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(str);
                XmlDocument myXml = new XmlDocument();
                // The LT config is read from the install folder, so it must be there before
                // doRegister runs. If it is missing, Load throws, and the catch skips every write
                // from here on, including the Install and Use values.
                myXml.Load(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "LT.config");
                XmlNodeList xnList = myXml.GetElementsByTagName("add");
                //Don't change date when there is an installed date
                var myInstallValue = xnList.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install").FirstOrDefault();
                // The default is Vars.Encrypt applied to today's date string. An install entry
                // already in the config replaces that default with its stored value.
                Vars.InstallDate = Vars.Encrypt(idate);
                if (myInstallValue != null)
                    Vars.InstallDate = myInstallValue.Attributes["value"].Value;

                // The use value follows the same rule: the config entry if there is one, otherwise
                // Vars.Encrypt of today's date.
                var myUseValue = xnList.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use").FirstOrDefault();
                Vars.UseDate = Vars.Encrypt(idate);
                if (myUseValue != null)
                    Vars.UseDate = myUseValue.Attributes["value"].Value;

                // Both values go to the current user's settings key, to RFunct.WriteValueUsers,
                // and to the HKLM key in str, so all of these places receive the same strings.
                RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.InstallDate);
                RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.UseDate);
                RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.InstallDate);
                RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.UseDate);
                RFunct.WriteValue(Registry.LocalMachine, str, "Install", Vars.InstallDate);
                RFunct.WriteValue(Registry.LocalMachine, str, "Use", Vars.UseDate);                             

                // The value named Black is removed from the settings key of the current user and
                // from the settings key in every hive under HKEY_USERS. Both calls report failure
                // by returning false rather than by throwing.
                DeleteKey("Black");
                DeleteKeyUsers("Black");
                DordeZa.RegisterBL UIRegForm = new DordeZa.RegisterBL();

                // Called last, after every registry write above.
                bool resultBool = CopyfileLT.CopyValueFromRegistry(); 
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("User might not have sufficient previleges. " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Deletes the value KeyName, not a subkey, from the settings key under HKEY_CURRENT_USER.
        /// Returns true when the value was deleted or when the settings key doesn't exist. Any
        /// exception returns false, including the ArgumentException that DeleteValue throws when
        /// the key exists but the value does not.
        /// </summary>
        public bool DeleteKey(string KeyName)
        {
            try
            {
                RegistryKey myKey = Registry.CurrentUser;
                // The key is opened writable, as the second argument true requests, which
                // DeleteValue needs.
                RegistryKey subKey = myKey.OpenSubKey(Vars.HKEY_CURRENT_USER_SETTINGS, true);
                if (subKey == null) return true;
                // The using block closes the opened key after the delete, even when DeleteValue
                // throws.
                using (subKey) subKey.DeleteValue(KeyName);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the value KeyName from the settings path inside every hive listed under
        /// HKEY_USERS, not only the current user's. Errors in a single hive are swallowed, so one
        /// hive that can't be read or lacks the value doesn't stop the rest. The method returns
        /// false only when listing the hives itself fails.
        /// </summary>
        public bool DeleteKeyUsers(string KeyName)
        {
            try
            {
                RegistryKey myKey = Registry.Users;
                // The subkeys of HKEY_USERS are the loaded hives, and the settings path is simply
                // absent in hives that don't have it.
                string[] sSections = myKey.GetSubKeyNames();

                foreach (var sSection in sSections)
                {
                    RegistryKey subKey = null;
                    try
                    {
                        // OpenSubKey returns null when the path doesn't exist in this hive, and
                        // the null test below skips that hive. An open that is refused throws, the
                        // exception is ignored, and subKey stays null.
                        subKey = myKey.OpenSubKey(sSection + "\\" + Vars.HKEY_CURRENT_USER_SETTINGS, true);

                    }
                    catch (Exception ex)
                    {


                    }
                    if (subKey != null)
                    {
                        try
                        {

                            // DeleteValue throws when the value is missing, and the empty catch
                            // lets the loop go on with the next hive.
                            subKey.DeleteValue(KeyName);
                        }
                        catch (Exception ex)
                        {
                        }
                    }


                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Removes the menu files named Vars.vvsfilename with the extensions .mnc, .mns, .mnr, .cui
        /// and .cuix from the install folder, each one only when it is present. A delete that fails
        /// throws to copy, whose outer catch returns false before any extraction.
        /// </summary>
        private void deleteCUI()
        {
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix")) File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix");
        }
    }
}
