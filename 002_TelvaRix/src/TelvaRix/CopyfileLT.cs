/*
 * Installs the product into a folder and prepares its registration state. copy is the entry point.
 * It readies the install folder and its access rules, then extracts a long list of embedded
 * resources into it. Next it copies chosen files and a rewritten UI config into each CAD
 * installation picked in Vars.checkedIndex, writes the .in list and calls doRegister. Last, unless
 * a matching PDF printer already exists, it extracts a PDF writer package and starts its
 * Setup.exe. doRegister writes uninstall and settings values and, through
 * CopyValueFromRegistryAfterCleanup3xy or CopyValueFromRegistry, moves licence fields into the
 * current settings key and the .sys file. Most shared state sits in static Vars and DordeZa.GblVal
 * members, which these methods read and overwrite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;
using System.Management;
using TelvaRix.Class;
using DordeZa;
using System.Windows.Threading;

namespace TelvaRix
{
    /// <summary>
    /// The instance methods that touch the UI go through the dispatcher field, which only copy
    /// assigns. The static members folderControl, CopyValueFromRegistryAfterCleanup3xy,
    /// CopyValueFromRegistry and setFileReadOnly need no instance and no dispatcher.
    /// </summary>
    public class CopyfileLT
    {
        /// <summary>
        /// Set at the start of copy from its argument. UpdateProgress, SetProgressBarMax,
        /// AppendToRichTextBox, SetProgressBarValue and UpdateProgressLayout all call BeginInvoke
        /// on it, so calling any of them before copy has assigned it throws a
        /// NullReferenceException.
        /// </summary>
        Dispatcher dispatcher;
        /// <summary>
        /// Grants full control on directoryPath and returns whether the new access rule was written
        /// to disk. It first tries the built-in Users group and falls back to Everyone when that
        /// attempt throws. Any failure outside the fallback, including a failure to read the
        /// current ACL, shows a message box and returns false. copy ends the process when this
        /// returns false.
        /// </summary>
        public static bool folderControl(string directoryPath)
        {

            // Stays false unless every step in the outer try completes, so a thrown exception
            // anywhere in it leads to a false result.
            bool returnval = false;

            try
            {
                DirectoryInfo dinfo = new DirectoryInfo(directoryPath);

                // Reads the folder's existing ACL so the new rule is merged into it rather than
                // replacing the whole list. If the folder is missing or the ACL can't be read, the
                // outer catch handles it.
                DirectorySecurity dSecurity = dinfo.GetAccessControl();

                try
                {
                    // Builds a Full Control allow rule for the built-in Users group. The container
                    // and object inherit flags with no propagation limit make the rule apply to
                    // the folder, its subfolders and its files.
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                    FileSystemAccessRule accessRule = new FileSystemAccessRule(
                        sid,
                        FileSystemRights.FullControl,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None,
                        AccessControlType.Allow);
                    // SetAccessRule only changes the in-memory security object. It replaces any
                    // existing allow rule for the same group instead of adding a second one. The
                    // next line is what writes the change to disk.
                    dSecurity.SetAccessRule(accessRule);
                    dinfo.SetAccessControl(dSecurity);
                }
                catch (Exception)
                {
                    // Reached when the Users grant threw. dSecurity is the same object, so if
                    // SetAccessRule had already succeeded and only SetAccessControl failed, the
                    // Users rule is still in it and is written together with the Everyone rule
                    // here.
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    FileSystemAccessRule accessRule = new FileSystemAccessRule(
                        sid,
                        FileSystemRights.FullControl,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None,
                        AccessControlType.Allow);
                    dSecurity.SetAccessRule(accessRule);
                    dinfo.SetAccessControl(dSecurity);
                }
                // Set only after one of the two grants wrote its rule. If the fallback also
                // throws, control skips this line and goes to the outer catch.
                returnval = true;
            }
            catch (Exception e)
            {
                // The message includes the stack trace and, when there is one, the inner
                // exception's message. The window title is the product version string from Vars.
                if (e.InnerException == null)
                    MessageBox.Show(e.Message + " " + e.StackTrace, Vars.vvsdirektVersion);
                else
                    MessageBox.Show(e.Message + " " + e.StackTrace + " " + e.InnerException.Message, Vars.vvsdirektVersion);

                // The folder's ACL may still be unchanged at this point; copy treats false as
                // fatal.
                returnval = false;
            }
            return returnval;
        }

        /// <summary>
        /// Queues a change to a Label's Content on the dispatcher thread and returns at once. copy
        /// calls it from short-lived worker threads, so the label changes only when the dispatcher
        /// gets to the queued item.
        /// </summary>
        void UpdateProgress(Label progressLabel, string msg)
        {
            // Background priority runs after input and rendering work. During a long extraction
            // loop, queued label changes can therefore arrive in bursts, not one per file.
            dispatcher.BeginInvoke(
            DispatcherPriority.Background,
            new SendOrPostCallback(delegate
            {
                progressLabel.SetValue(Label.ContentProperty, msg);
            }), null);
        }
        /// <summary>
        /// Sets the bar's Maximum through its dependency property. The int length is cast to double
        /// because Maximum is a double property. copy itself never calls this, so its percentages
        /// use the bar's default maximum of 100.
        /// </summary>
        void SetProgressBarMax(ProgressBar progressbar, int length)
        {
            dispatcher.BeginInvoke(
            DispatcherPriority.Background,
            new SendOrPostCallback(delegate
            {
                progressbar.SetValue(ProgressBar.MaximumProperty, (double)length);
            }), null);
        }

        /// <summary>
        /// Either clears the box or appends a line, depending on msg. An empty string clears all
        /// text. Any other value, including null, goes to the append branch; null appends only a
        /// line break, since concatenating null with a string adds nothing.
        /// </summary>
        void AppendToRichTextBox(RichTextBox richtxt, string msg)
        {
            if (msg == string.Empty)
            {
                dispatcher.BeginInvoke(
                DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    // Selecting everything and setting the selection text to empty removes the
                    // document's whole content while keeping the control's document object.
                    richtxt.SelectAll();
                    richtxt.Selection.Text = string.Empty;
                }), null);
            }
            else
            {
                dispatcher.BeginInvoke(
                DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    // The line break goes before the message, so each call starts a new line and
                    // no trailing line break is left. The box is then scrolled so the latest entry
                    // is visible.
                    richtxt.AppendText(Environment.NewLine + msg);
                    richtxt.ScrollToEnd();
                    richtxt.Refresh();
                }), null);
            }
        }
        /// <summary>
        /// copy passes a percentage between 0 and 100, which fits the ProgressBar default maximum
        /// of 100. A different Maximum set through SetProgressBarMax would change how full the bar
        /// looks for the same value.
        /// </summary>
        void SetProgressBarValue(ProgressBar progressbar, double value)
        {
            dispatcher.BeginInvoke(
            DispatcherPriority.Background,
            new SendOrPostCallback(delegate
            {
                progressbar.SetValue(ProgressBar.ValueProperty, value);
            }), null);
        }

        /// <summary>
        /// Queues a layout pass on the progress window after each file. It runs at Background
        /// priority, behind the label and bar updates queued before it.
        /// </summary>
        void UpdateProgressLayout(UI_Progress uiprogress)
        {
            dispatcher.BeginInvoke(
            DispatcherPriority.Background,
            new SendOrPostCallback(delegate
            {
                uiprogress.UpdateLayout();
            }), null);
        }

        /// <summary>
        /// Runs the whole install and returns true unless a step fails. It returns false on folder
        /// creation failure, on failure to copy the running executable, and on any exception that
        /// reaches the outer catch. A folderControl failure ends the process. The steps run in a
        /// fixed order: menu cleanup, folder setup, resource extraction, per-CAD copies, the .in
        /// file, registration, then the PDF writer. Files written before a failure are left in
        /// place.
        /// </summary>
        public bool copy(UI_Progress uiprogress, Dispatcher _dispatcher)
        {
            try
            {
                // This must happen first, because every UI helper called below reads the field.
                dispatcher = _dispatcher;
                // Used once for each checked CAD entry in the second loop over Vars.checkedIndex.
                Regfun rc = new Regfun();
                Thread t;
                foreach (int index in Vars.checkedIndex)
                {
                    string[] vals = (string[])Vars.acadList[index];
                }

                // Removes earlier menu and customization files named after Vars.vvsfilename from
                // the install folder before any extraction. If Vars.IxdeRopath doesn't exist yet,
                // the existence checks simply find nothing.
                deleteCUI();
                // Each status change starts a thread whose only job is to queue a dispatcher call.
                // The threads are never joined, so the code doesn't fix the order in which their
                // queued updates reach the controls.
                t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Installerar..."));
                t.Start();

                t = new Thread(() => UpdateProgress(uiprogress.lbl_Header, "Installerar " + Vars.vvscaption + " för " + Vars.InstalledProductName + "..."));
                t.Start();

                // Creates the install folder if it doesn't exist. A failure shows a privilege
                // message and returns false before any file has been written.
                if (!Directory.Exists(Vars.IxdeRopath))
                {
                    try
                    {
                        Directory.CreateDirectory(Vars.IxdeRopath);
                    }
                    catch (Exception exc)
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }
                }

                // Grants broad access on the install folder. A failure shows an error and ends the
                // process with exit code 0, so the caller gets no return value in that case.
                if (!folderControl(Vars.IxdeRopath))
                {
                    System.Windows.MessageBox.Show("Error: Unable to Create " + Vars.IxdeRopath.ToString() + " Folder", Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Environment.Exit(0);
                }
                TelvaRix.Class.LogBL.WriteLog("Installerar...");
                string[] reqdirs = new string[] { };
                // Every name is both the suffix of an embedded resource and the file name written
                // into the install folder. Some names appear more than once; each appearance is
                // extracted again over the same file and adds to the progress count.
                string[] Files = new string[] {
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
                    "IxdeRoELUI.exe.config",
                    "IxdeRoELLT.config",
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
                    "isocp2.shx",
                "ED-631-001I.dwg","ED-631-002I.dwg","ED-631-003I.dwg","ED-631-050.dwg","ED-631-051.dwg","ANDRTXT.dwg","TD320M.dwg",
                "uninst.isu",
                "IxdeRoELLT.exe",
                "IxdeRoEL.lin",
                "A0.dwg", "A1L.dwg", "A1LL.dwg",
"A2L.dwg", "A2LL.dwg", "A3L.dwg",
"A3LL.dwg", "A3S.dwg",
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
 "ED644-0504.dwg"
                };

                // Files for the top-level PDF writer folder, extracted with copyCUSTPDFW only when
                // no matching printer is installed.
                string[] custpdffiles = new string[] { "Converter.exe","CPWriter2.exe","custmon32i.dll","custmon64i.dll","custmoni.dll",

                "PDFWrite.rsp","pdfwriter.exe","pdfwriter32.exe","pdfwriter64.exe","Preferences.exe","Readme.htm","Setup.exe","Setup.inf","SETUP.INI",
                "unInstpw.exe","unInstpw64.exe", "cutepdfwriter.ico" };
                // Files for the Driver subfolder, extracted with copyCUSTPDFW1.
                string[] custpdffiles1 = new string[] { "CUSTPDFW.PPD", "CUSTPDFW.SPD", "FONTS.MFM", "ICONLIB.DLL", "PS5UI.DLL", "PSCRIPT.DRV", "PSCRIPT.HLP", "PSCRIPT.INI", "PSCRIPT.NTF", "PSCRIPT5.DLL", "PSMON.DLL", "TESTPS.TXT" };
                // Files for the Driver\X64 subfolder, extracted with copyCUSTPDFW2.
                string[] custpdffiles2 = new string[] { "PS5UI.DLL", "PSCRIPT.HLP", "PSCRIPT.NTF", "PSCRIPT5.DLL" };

                // Reset for this run. It becomes true only just before the PDF writer setup is
                // started near the end of copy.
                Vars.cutepdfistalled = false;
                // When the printer already exists, all three PDF lists are emptied. The progress
                // denominator then equals Files.Length, so the bar reaches 100 on the last entry
                // of Files.
                if (IsIxdeRoPDFPrinterInstalled()) { custpdffiles = new string[] { }; custpdffiles1 = new string[] { }; custpdffiles2 = new string[] { }; }

                // A fresh, empty list is created on every call. The print style copy loop later in
                // copy copies the style file to each path this list holds at that point.
                Vars.PrintStyleFolder = new List<string>();
                // This assembly is handed to every extraction helper, so all resource lookups read
                // from the running executable's manifest resources.
                Assembly a = Assembly.GetExecutingAssembly();
                var resourcenames = a.GetManifestResourceNames();

                // Collects one line per checked CAD entry; the lines are written to the .in file
                // after the copies.
                ArrayList list = new ArrayList();
                // One-based counter of files processed so far. It drives the progress percentage
                // and continues counting through the PDF lists.
                int c = 1;
                foreach (string name in Files)
                {
                    // Deletes any existing copy and writes the embedded resource. If that fails,
                    // readRes shows a message and returns, and this loop goes on to the next name
                    // without stopping the install.
                    readRes(name, Vars.IxdeRopath.ToString(), a);
                    t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "..."));
                    t.Start();
                    TelvaRix.Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\" + name + "...");
                    // FileInfo.FullName turns the joined folder and name into an absolute path for
                    // the log line shown to the user.
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + (new FileInfo(Vars.IxdeRopath.ToString() + @"\" + name).FullName));

                    // The value is copied into a variable declared inside the loop, so each
                    // started thread captures its own number. Capturing c directly would let a
                    // late thread read a count that has already moved on.
                    int progressIndex = c;
                    // Percent done = files so far × 100 / total entries across all four lists.
                    // Example: with 500 names in Files and all 33 PDF files still listed, the
                    // tenth file gives 10 × 100 / 533 ≈ 1.88. With the printer installed the
                    // denominator is 500, so the last file gives exactly 100.
                    t = new Thread(() => SetProgressBarValue(uiprogress.progressBar1, ((progressIndex * 100.0) / (Files.Length + custpdffiles.Length + custpdffiles1.Length + custpdffiles2.Length)) * 1.0));
                    t.Start();

                    c++;

                    t = new Thread(() => UpdateProgressLayout(uiprogress));
                    t.Start();
                }
                // Only a status label change; copying the running executable happens later, inside
                // the per-CAD loop.
                t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: TelvaRix.exe..."));
                t.Start();

                AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer färdig");

                // First pass over the checked entries. Each Vars.acadList item is a string array
                // in which index 1 is the target folder and indexes 0 and 2 are also used.
                // Vars.installedpath ends up holding the folder of the last checked entry.
                foreach (int ix in Vars.checkedIndex)
                {
                    string[] vals = (string[])Vars.acadList[ix];
                    // Each .in line joins the entry's fields with '$' in the order folder, field
                    // 0, field 2.
                    list.Add(vals[1] + "$" + vals[0] + "$" + vals[2]);
                    Vars.installedpath = vals[1];
                }
                // Second pass: every step below runs once per checked CAD installation. A thrown
                // exception stops the remaining entries and makes copy return false through the
                // outer catch.
                foreach (int ix in Vars.checkedIndex)
                {
                    string[] vals = (string[])Vars.acadList[ix];
                    // Passes the entry's folder and its product text to Regfun.doInstall; the next
                    // line logs a search path message after it returns.
                    rc.doInstall(vals[1], vals[2]);
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Search Path added ");
                    // The overwrite flag lets a reinstall replace files copied into the CAD folder
                    // earlier.
                    System.IO.File.Copy(Vars.IxdeRopath.ToString() + @"\IxdeRo_EL_manual.pdf", vals[1] + @"\IxdeRo_EL_manual.pdf", true);

                    // The destination is the CAD folder's Fonts subfolder. If that folder doesn't
                    // exist, File.Copy throws and copy returns false through the outer catch.
                    System.IO.File.Copy(Vars.IxdeRopath.ToString() + @"\isocp2.shx", vals[1] + @"\Fonts\isocp2.shx", true);


                    // The UI config in the install folder is loaded, changed and saved on every
                    // pass. With several checked entries, the saved file holds the values of the
                    // last entry.
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Vars.IxdeRopath.ToString() + @"\IxdeRoELUI.exe.config");
                    // The first three add elements are changed by position, not by key. Index 0
                    // becomes "icad" when the product text contains a certain vendor name in any
                    // case, otherwise "acad". Index 1 becomes the install folder.
                    doc.GetElementsByTagName("add")[0].Attributes["value"].Value = vals[2].ToLower().Contains("progecad") ? "icad" : "acad";
                    doc.GetElementsByTagName("add")[1].Attributes["value"].Value = Vars.IxdeRopath.ToString();

                    // Picks the third value from release tokens in the product text. "r16" or
                    // "r17" gives "2012"; "r18" or "r20" to "r29" gives "2013". Example: "R23.1"
                    // lowercases to "r23.1", contains "r23", and gets "2013". Text with none of
                    // these tokens leaves the element's current value.
                    if (vals[2].ToLower().Contains("r16") || vals[2].ToLower().Contains("r17"))
                        doc.GetElementsByTagName("add")[2].Attributes["value"].Value = "2012";
                    else if (vals[2].ToLower().Contains("r20") || vals[2].ToLower().Contains("r18") || vals[2].ToLower().Contains("r21") || vals[2].ToLower().Contains("r22") || vals[2].ToLower().Contains("r23")
                        || vals[2].ToLower().Contains("r24") || vals[2].ToLower().Contains("r25") || vals[2].ToLower().Contains("r26") || vals[2].ToLower().Contains("r27") || vals[2].ToLower().Contains("r28") || vals[2].ToLower().Contains("r29"))
                    {
                        doc.GetElementsByTagName("add")[2].Attributes["value"].Value = "2013";
                    }
                    doc.Save(Vars.IxdeRopath.ToString() + @"\IxdeRoELUI.exe.config");
                    TelvaRix.Class.LogBL.WriteLog("Updated " + Vars.IxdeRopath.ToString() + @"\IxdeRoELUI.exe.config");

                    // Copied only when that DLL was actually extracted into the install folder.
                    if (File.Exists(Vars.IxdeRopath.ToString() + @"\DotRas.dll"))
                    {
                        System.IO.File.Copy(Vars.IxdeRopath.ToString() + @"\DotRas.dll", vals[1] + @"\DotRas.dll", true);
                    }
                    // Extracted only when the file is missing, using readResDest with a full
                    // destination path.
                    if (!File.Exists(Vars.IxdeRopath.ToString() + @"\IxdeRoELUI.dll"))
                    {
                        readResDest("IxdeRoELUI.dll", Vars.IxdeRopath.ToString() + @"\IxdeRoELUI.dll", a);
                    }
                    // Puts the registration tool and the utility DLL next to the CAD program. The
                    // install-folder copy of the tool is deleted after this loop.
                    System.IO.File.Copy(Vars.IxdeRopath.ToString() + @"\IxdeRoRegisterEL.exe", vals[1] + @"\IxdeRoRegisterEL.exe", true);
                    System.IO.File.Copy(Vars.IxdeRopath.ToString() + @"\eiutility.dll", vals[1] + @"\eiutility.dll", true);

                    // The UI executable and its config are taken from names built from
                    // Vars.vvsfilename, so they must be among the files extracted above for these
                    // copies to succeed.
                    System.IO.File.Copy(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + "UI.exe.config", vals[1] + @"\" + Vars.vvsfilename + "UI.exe.config", true);
                    System.IO.File.Copy(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + "UI.exe", vals[1] + @"\" + Vars.vvsfilename + "UI.exe", true);

                    try
                    {
                        // Target path for a copy of the running executable inside the install
                        // folder.
                        FileInfo fi = new FileInfo(Vars.IxdeRopath.ToString() + @"\TelvaRix.exe");
                        // Compares paths case-insensitively and skips the copy when the installer
                        // already runs from the target, since copying a file onto itself throws.
                        if (System.Windows.Forms.Application.ExecutablePath.ToLower() != fi.FullName.ToLower())
                        {
                            System.IO.File.Copy(System.Windows.Forms.Application.ExecutablePath,
                            fi.FullName, true);
                            // The matching .config next to the running executable is copied too.
                            // If it doesn't exist, this copy throws and the catch below makes copy
                            // return false.
                            System.IO.File.Copy(System.Windows.Forms.Application.ExecutablePath + ".config", fi.FullName + ".config", true);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Logs the failure and returns false, so the .in file, registration and
                        // PDF writer steps don't run.
                        TelvaRix.Class.LogBL.WriteLog(exc.Message + " " + exc.StackTrace + " copy " + Vars.IxdeRopath.ToString() + @"\TelvaRix.exe");
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return false;
                    }

                }
                // Runs after the per-CAD loop, so only the copies placed in the CAD folders
                // remain. It runs even when no entry was checked.
                System.IO.File.Delete(Vars.IxdeRopath.ToString() + @"\IxdeRoRegisterEL.exe");

                // Copies the extracted print style file to each path in Vars.PrintStyleFolder.
                for (int i = 0; i < Vars.PrintStyleFolder.Count; i++)
                {
                    FileInfo source = new FileInfo(Vars.IxdeRopath.ToString() + @"\SB20-2.ctb");
                    FileInfo dest = new FileInfo(Vars.PrintStyleFolder[i]);
                    // Skips a destination that resolves to the source file itself, compared
                    // without case.
                    if (source.FullName.ToLower() != dest.FullName.ToLower())
                    {
                        System.IO.File.Copy(source.FullName, dest.FullName, true);
                    }
                }

                t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Copying File: " + Vars.vvsfilename + ".in..."));
                t.Start();
                // The .in file is written only when at least one entry was checked. Otherwise any
                // earlier .in file is left unchanged.
                if (list.Count > 0)
                {
                    FileInfo f = new FileInfo(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".in");
                    // FileInfo.CreateText creates the file or overwrites an existing one, so the
                    // file holds only this run's lines.
                    StreamWriter sw = f.CreateText();
                    foreach (var l in list)
                    {
                        sw.WriteLine(l.ToString());
                    }
                    sw.Close();
                }
                // This log line is written even when the list was empty and no file was produced.
                TelvaRix.Class.LogBL.WriteLog("Generated " + Vars.vvsfilename + ".in");

                t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Writing Registry info...."));
                t.Start();
                AppendToRichTextBox(uiprogress.richtbk_Progress, "Writing Registry info....");
                // doRegister catches its own exceptions and shows a message, so a registry failure
                // doesn't stop copy.
                doRegister();

                bool ispdfinstalled = false;
                // Checked again, separately from the earlier check. When the printer is present,
                // copy ends successfully here without touching the PDF writer folders.
                ispdfinstalled = IsIxdeRoPDFPrinterInstalled();
                if (ispdfinstalled) { return true; }

                // Continues the progress count after the last entry of Files, so the bar keeps
                // rising through the PDF lists instead of starting over.
                c = Files.Length + 1;
                DirectoryInfo dinfo = new DirectoryInfo(Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter");
                // Creating an existing directory does nothing. The copyCUSTPDFW helpers don't
                // create folders, so each target folder must exist before its loop.
                dinfo.Create();
                foreach (var name in custpdffiles)
                {
                    // Writes one PDF writer file from resources prefixed for the top-level folder.
                    // On failure the helper shows a message and this loop continues.
                    copyCUSTPDFW(name, Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\" + name, a);
                    t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "..."));
                    t.Start();
                    TelvaRix.Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\" + name + "...");
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + (new FileInfo(Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\" + name).FullName));

                    int progressIndex = c;
                    t = new Thread(() => SetProgressBarValue(uiprogress.progressBar1, ((progressIndex * 100.0) / (Files.Length + custpdffiles.Length + custpdffiles1.Length + custpdffiles2.Length)) * 1.0));
                    t.Start();

                    c++;

                    t = new Thread(() => UpdateProgressLayout(uiprogress));
                    t.Start();
                }
                // The Driver subfolder must exist before copyCUSTPDFW1 writes into it.
                dinfo = new DirectoryInfo(Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver");
                dinfo.Create();
                foreach (var name in custpdffiles1)
                {
                    copyCUSTPDFW1(name, Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver\" + name, a);
                    t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "..."));
                    t.Start();
                    TelvaRix.Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver\" + name + "...");
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + (new FileInfo(Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver\" + name).FullName));

                    int progressIndex = c;
                    t = new Thread(() => SetProgressBarValue(uiprogress.progressBar1, ((progressIndex * 100.0) / (Files.Length + custpdffiles.Length + custpdffiles1.Length + custpdffiles2.Length)) * 1.0));
                    t.Start();

                    c++;

                    t = new Thread(() => UpdateProgressLayout(uiprogress));
                    t.Start();
                }

                // The Driver\X64 subfolder must exist before copyCUSTPDFW2 writes into it.
                dinfo = new DirectoryInfo(Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver\X64");
                dinfo.Create();
                foreach (var name in custpdffiles2)
                {
                    copyCUSTPDFW2(name, Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver\X64\" + name, a);
                    t = new Thread(() => UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "..."));
                    t.Start();
                    TelvaRix.Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver\X64\" + name + "...");
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + (new FileInfo(Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter\Driver\X64\" + name).FullName));

                    int progressIndex = c;
                    t = new Thread(() => SetProgressBarValue(uiprogress.progressBar1, ((progressIndex * 100.0) / (Files.Length + custpdffiles.Length + custpdffiles1.Length + custpdffiles2.Length)) * 1.0));
                    t.Start();

                    c++;

                    t = new Thread(() => UpdateProgressLayout(uiprogress));
                    t.Start();
                }
                dinfo = new DirectoryInfo(Vars.IxdeRopath.ToString() + @"\IxdeRoPDFWriter");
                if (!dinfo.Exists) dinfo.Create();
                // Starts the extracted Setup.exe with the argument "-s", without a shell. The
                // working directory is the process's current directory, not the PDF writer folder.
                ProcessStartInfo p = new ProcessStartInfo() { UseShellExecute = false, WorkingDirectory = Environment.CurrentDirectory, FileName = dinfo.FullName + @"\Setup.exe", Arguments = "-s" };
                // Set before the start attempt, so it stays true even if Process.Start fails.
                Vars.cutepdfistalled = true;

                // The setup process isn't waited for. A start failure only shows its message, and
                // copy still returns true.
                try { Process.Start(p); }
                catch (Exception exc) { System.Windows.MessageBox.Show(exc.Message); }
                return true;
            }
            catch (Exception e)
            {
                // Any exception not handled earlier ends copy with false and no message. Files and
                // registry values written before that point stay in place.
                return false;
            }
        }

        /// <summary>
        /// Returns true when the name of any installed printer contains the expected PDF writer
        /// name, compared in lowercase. No printers, or no match, gives false.
        /// </summary>
        private bool IsIxdeRoPDFPrinterInstalled()
        {
            foreach (String printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (printer.ToLower().Contains("ixdero pdf writer"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Extracts one embedded file to desPath\fileName. It creates the parent folder if needed,
        /// deletes any existing file and then copies the resource in chunks. It never throws to the
        /// caller: each failure shows a message and returns. In repair mode, an IOException on
        /// delete ends the process.
        /// </summary>
        private void readRes(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // The target path joins the folder and the name. Names with no folder part land
            // directly in desPath.
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath + @"\" + fileName);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            TelvaRix.Class.LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ");
            // The existing file is deleted first because OpenWrite doesn't truncate. Writing a
            // shorter resource over a longer old file would otherwise leave the old file's tail
            // bytes at the end.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    // An IOException here usually means the file is in use. In repair mode this
                    // ends the process with exit code 0; otherwise the user sees a message and
                    // this file is skipped.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // Access denied on delete sets Vars.UnInstallResult to false and skips the
                    // file. The message names the product being repaired in repair mode, and a
                    // generic CAD program otherwise.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + Vars.ProductToRepair + " stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }
                    MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste \"CAD program\" stängas.");
                    Vars.UnInstallResult = false;
                    return;
                }
                catch (Exception exc)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                // Primary resource name: "TelvaRix.BranddirektLT." followed by the file name.
                // Example: "eld.dcl" is looked up as "TelvaRix.BranddirektLT.eld.dcl".
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream("TelvaRix.BranddirektLT." + fileName);

                // Drawings not found under the primary prefix are looked up under the setup name
                // followed by ".ELLTDWG.".
                if (fileName.ToLower().EndsWith(".dwg") && sourcestream == null)
                {
                    sourcestream = curAssembly.GetManifestResourceStream(Vars.setupname + ".ELLTDWG." + fileName);
                }

                // Slide files and slide libraries not found under the primary prefix are looked up
                // under the setup name followed by ".Images.slides.".
                if ((fileName.ToLower().EndsWith(".sld") || fileName.ToLower().EndsWith(".slb")) && sourcestream == null)
                {
                    sourcestream = curAssembly.GetManifestResourceStream(Vars.setupname + ".Images.slides." + fileName);
                }

                // Copies in 4096-byte blocks until Read returns 0. If no resource was found,
                // sourcestream is null and the first Read throws, which the catch reports. By then
                // the target file has already been created empty.
                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                // The write stream is closed if it was opened, so the half-written file isn't left
                // locked.
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            TelvaRix.Class.LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ends here ");

        }

        /// <summary>
        /// Same delete-then-write extraction as readRes, but desPath is the full target file path.
        /// The resource name is "TelvaRix.acad2015." plus fileName, with no fallback names.
        /// Messages use a different text, and failures are reported without being thrown.
        /// </summary>
        private void readResDestAC2015(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                // A missing resource leaves sourcestream null; the Read below then throws, and the
                // catch shows the message.
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream("TelvaRix.acad2015." + fileName);
                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Same as readResDestAC2015, except that resources are read under the "TelvaRix.acad2017."
        /// prefix.
        /// </summary>
        private void readResDestAC2017(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream("TelvaRix.acad2017." + fileName);
                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("Inloggad användare saknar rättigheter för att utföra installation. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Extracts to desPath\fileName like readRes, but uses fileName itself as the complete
        /// manifest resource name, with no prefix and no fallbacks.
        /// </summary>
        private void readResVVS(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath + @"\" + fileName);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream(fileName);
                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        /// <summary>
        /// Extraction to a full target path, used in copy for the UI DLL when it is missing.
        /// Resources come from the same "TelvaRix.BranddirektLT." prefix as readRes, with no
        /// fallbacks.
        /// </summary>
        private void readResDest(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream("TelvaRix.BranddirektLT." + fileName);

                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Writes one PDF writer file to the full path desPath, from resources under
        /// "TelvaRix.IxdeRoPDFWriter.". Unlike readRes it doesn't create the parent folder, so copy
        /// creates it first. Delete and write failures follow the same message and repair-mode
        /// rules.
        /// </summary>
        private void copyCUSTPDFW(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath);
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream("TelvaRix.IxdeRoPDFWriter." + fileName);
                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        /// <summary>
        /// Same as copyCUSTPDFW, but reads resources under "TelvaRix.IxdeRoPDFWriter.Driver." for
        /// the Driver subfolder.
        /// </summary>
        private void copyCUSTPDFW1(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath);
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream("TelvaRix.IxdeRoPDFWriter.Driver." + fileName);
                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        /// <summary>
        /// Same as copyCUSTPDFW, but reads resources under "TelvaRix.IxdeRoPDFWriter.Driver.X64."
        /// for the 64-bit driver subfolder.
        /// </summary>
        private void copyCUSTPDFW2(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(desPath);
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (IOException exc)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(0);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception exc)
                {
                    System.Windows.MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }
            System.IO.FileStream writestream = null;
            try
            {
                writestream = fi.OpenWrite();
                System.IO.Stream sourcestream = curAssembly.GetManifestResourceStream("TelvaRix.IxdeRoPDFWriter.Driver.X64." + fileName);
                byte[] buffer = new byte[4096];
                int bytesread;
                while ((bytesread = sourcestream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, bytesread);
                }
                writestream.Close();
                sourcestream.Close();
            }
            catch (Exception exc)
            {
                if (writestream != null)
                    writestream.Close();
                MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Adds up the byte lengths of the files in directory and, when asked, of every
        /// subdirectory recursively. An empty folder gives 0. A folder that can't be listed throws
        /// to the caller.
        /// </summary>
        private long CalculateDirectorySize(DirectoryInfo directory, bool includeSubdirectories)
        {
            long totalSize = 0;


            FileInfo[] fileInfos = directory.GetFiles();
            foreach (FileInfo fileInfo in fileInfos)
                totalSize += fileInfo.Length;

            if (includeSubdirectories)
            {

                DirectoryInfo[] subdirectories = directory.GetDirectories();
                foreach (DirectoryInfo subdirectory in subdirectories)
                    totalSize += CalculateDirectorySize(subdirectory, true);
            }

            return totalSize;
        }

        /// <summary>
        /// Writes the uninstall entry and settings values, then brings licence data into the
        /// current settings key and the .sys file. Last, it mirrors that data into the LT config.
        /// The install path, version strings and file names all come from Vars. Any exception shows
        /// a privilege message and ends the method, so the steps after the failing one are skipped.
        /// </summary>
        private void doRegister()
        {
            try
            {

                // Used only to measure the installed size for the uninstall entry.
                DirectoryInfo a = new DirectoryInfo(Vars.IxdeRopath);
                // Tells the DordeZa library where the install folder is before any of its
                // registration calls below.
                DordeZa.GblVal.AppPath = Vars.IxdeRopath;
                TelvaRix.Class.LogBL.WriteLog(@"writing registry info Software\microsoft\windows\currentversion\uninstall\");

                // Removes the values named after each earlier version string under
                // HKEY_CURRENT_USER\SOFTWARE, then records the current version string with the
                // install path.
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    RFunct.DeleteValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersionPrevious[i]);
                }
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersion, Vars.IxdeRopath.ToString());

                // EstimatedSize is written in kilobytes, taken from the folder's total byte size.
                // Example: 5,242,880 bytes / 1024 = 5120. A total of 1,536,512 bytes gives 1500.5,
                // which Math.Round's default banker's rounding turns into 1500.
                RFunct.WriteDWordValue(Microsoft.Win32.Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "EstimatedSize", Math.Round((CalculateDirectorySize(a, true) / 1024.0)));
                // The uninstall entry's display name, icon, log path, uninstall command, publisher
                // and version all go under a key named after the current version string. The
                // uninstall command points at the copy of the executable placed in the install
                // folder by copy.
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "Displayname", Vars.vvscaption);
                FileInfo fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + @"LT.ico");
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "DisplayIcon", fi.FullName);
                fi = new FileInfo(Vars.IxdeRopath.ToString() + @"\uninst.isu");
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "UnstLogPath", fi.FullName);
                fi = new FileInfo(Vars.IxdeRopath.ToString() + @"\TelvaRix.exe");
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "UninstallString", fi.FullName);
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "Publisher", "WelvaDex/IxdeRo");
                RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "DisplayVersion", Vars.DisplayVersion);

                // MenuLoaded is reset to "false" both for the current user and through
                // RFunct.WriteValueUsers.
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "MenuLoaded", "false");
                RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "MenuLoaded", "false");

                // The install date text has two-digit day and month and a four-digit year, joined
                // by hyphens. It is kept only in encrypted form through Vars.Encrypt.
                DateTime d = DateTime.Now;
                string currentdate = d.ToString("dd-MM-yyyy");
                string RegKey = @"Software\microsoft\windows\currentversion\uninstall\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
                // The key used for every later read and write of RegKey is this path under the
                // 32-bit registry view.
                RegKey = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
                // pk is null when that key doesn't exist. Its absence is one of the two signs that
                // lead to the first-install branch below.
                RegistryKey pk = Registry.LocalMachine.OpenSubKey(RegKey);
                DordeZa.RegisterBL r = new DordeZa.RegisterBL();

                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);
                RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);

                string currentUserdate = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");
                GblVal.CADProductNameToInstall = Vars.InstalledProductName;
                // The first branch runs when either the machine-wide key or the current user's
                // encrypted install date is missing. It creates or keeps an install date and tries
                // to carry licence data from an older version's settings. The else branch, for a
                // machine that already has both, goes through CopyValueFromRegistry instead.
                if (pk == null || currentUserdate == null)
                {
                    if (File.Exists(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys"))
                    {
                        r.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");
                        if (DordeZa.GblVal.IxdeRoReg != null)
                        {
                            // An install date stored in an existing registration object is reused
                            // only when the installed version is neither of the two flagged older
                            // version lines. Otherwise today's date stays.
                            if (!Vars.IsInstalledVersionis1xy&&!Vars.IsInstalledVersionis2xy)
                            {
                                currentdate = Vars.Dycrypt(DordeZa.GblVal.IxdeRoReg.Install);
                            }
                        }

                    }

                    // The same encrypted date goes into Install and Use for the current user, for
                    // users reached by WriteValueUsers, and under the machine-wide key.
                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(currentdate));
                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(currentdate));
                    RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(currentdate));
                    RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(currentdate));
                    RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Install", Vars.Encrypt(currentdate));
                    RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Use", Vars.Encrypt(currentdate));

                    Vars.InstallDate = Vars.Encrypt(currentdate);
                    // The .sys file is written unless it already exists and the installed version
                    // is outside both older lines; the third flag forces a write anyway. Example:
                    // file present, neither old-version flag set, third flag clear gives no write.
                    // With the file missing, it is written.
                    if ((!(File.Exists(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys") && !Vars.IsInstalledVersionis1xy && !Vars.IsInstalledVersionis2xy))|| Vars.IsInstalledVersionis3xy)
                        r.Serialise(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys", Vars.InstallDate);
                    r.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");

                    // Tries to copy licence values from an older version's settings subkey. The
                    // result decides between resetting to a fresh trial and showing how many days
                    // carry over.
                    bool copyResult = CopyValueFromRegistryAfterCleanup3xy();
                    if (!copyResult)
                    {
                        // No older licence was found or it was rejected. The .sys file is deleted,
                        // ignoring failures, then recreated from the date alone.
                        if (File.Exists(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys"))
                        {
                            FileInfo fileInfo2 = new FileInfo(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");
                            try
                            {
                                if (fileInfo2.Exists)
                                {
                                    fileInfo2.Delete();
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        // These writes repeat the date writes above, because the .sys file was
                        // deleted and the registration object is rebuilt from scratch.
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(currentdate));
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(currentdate));
                        RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(currentdate));
                        RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(currentdate));
                        RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Install", Vars.Encrypt(currentdate));
                        RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Use", Vars.Encrypt(currentdate));

                        Vars.InstallDate = Vars.Encrypt(currentdate);
                        r.Serialise(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys", Vars.InstallDate);
                        r.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");

                        // Clears serial, password and registered date and sets a 30-day
                        // unregistered trial for the current Windows account. The object is then
                        // written back to the .sys file.
                        DordeZa.GblVal.IxdeRoReg.SerialKey = "";
                        DordeZa.GblVal.IxdeRoReg.Password = "";
                        DordeZa.GblVal.IxdeRoReg.RegisteredDate = "";
                        DordeZa.GblVal.IxdeRoReg.TotalTrialDays = (30).ToString();
                        DordeZa.GblVal.IxdeRoReg.Registered = "false";
                        DordeZa.GblVal.IxdeRoReg.WindowsUserName = Environment.UserDomainName + @"\" + Environment.UserName;
                        DordeZa.RegisterBL.SerialiseObject(DordeZa.GblVal.IxdeRoReg, Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");

                        // The same trial values go into the registry both through WriteValueUsers
                        // and for the current user; SerialKey is cleared only for the current
                        // user.
                        RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "TotalTrialDays", (30).ToString());
                        RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");
                        RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", "");
                        RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Password", "");
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalTrialDays", (30).ToString());
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", "");
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", "");
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey", "");
                    }
                    else
                    {
                        // An older licence was carried over. If the current key now holds a
                        // serial, the code checks whether remaining days should be shown.
                        string SerialKey3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey");
                        if (!string.IsNullOrEmpty(SerialKey3xy))
                        {
                            string Registered3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                            if (!string.IsNullOrEmpty(Registered3xy))
                            {
                                // The serial is split on '-' and its second part is read as a
                                // number. Example: "X-4500-Y" gives 4500, which passes when
                                // Registered is "true". A serial without a second part, or one
                                // that isn't numeric, throws, and the outer catch ends doRegister.
                                if (Convert.ToInt32(SerialKey3xy.Split(new char[1] { '-' })[1]) > 4000 && Registered3xy.ToLower() == "true")
                                {
                                    GetLicenseBL license3xy = new GetLicenseBL();
                                    if (license3xy.IsNetworkAvailable())
                                    {
                                        // Online, the server's remaining days plus 30 are used.
                                        // Example: 12 from the server gives "42". Offline, the
                                        // stored DaysLeft value is used.
                                        Vars.DaysLeft2xy = (Convert.ToInt32(license3xy.getdaysleft(SerialKey3xy)) + 30).ToString();
                                    }
                                    else
                                    {
                                        Vars.DaysLeft2xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft");
                                    }
                                    // Convert.ToInt32 turns a null string into 0, so a missing
                                    // offline DaysLeft value hides the carry-over notice.
                                    if (Convert.ToInt32(Vars.DaysLeft2xy) > 0)
                                    {
                                        Vars.DaysLeftInfoVisible = true;
                                        Vars.DisplayVersion2xy = "2.x.y";
                                        string CopiedFrom3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CopiedFrom");
                                        if (!string.IsNullOrEmpty(CopiedFrom3xy))
                                        {
                                            // A CopiedFrom value of "1.00.00" means the base
                                            // settings key itself, so the subkey part is left
                                            // empty; other values name a version subkey under the
                                            // base.
                                            Vars.SerialKey2xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "SerialKey");
                                        }
                                        // For the oldest line, the found serial moves to
                                        // SerialKey1xy and the label becomes "1.x.y". SerialKey2xy
                                        // is emptied, so the notice text shows an empty source
                                        // serial.
                                        if ((CopiedFrom3xy == "1.00.00"))
                                        {
                                            Vars.SerialKey1xy = Vars.SerialKey2xy;
                                            Vars.DisplayVersion2xy = "1.x.y";
                                            Vars.SerialKey2xy = string.Empty;
                                        }
                                        Vars.CopiedFrom = CopiedFrom3xy;
                                        Vars.SerialKey4xy = SerialKey3xy;
                                        Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;
                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    // For an existing install, licence data is copied from the current settings or
                    // another user's hive by CopyValueFromRegistry. The notice and reset logic
                    // below runs only when the current user then has a SerialKey value.
                    bool copyResult = CopyValueFromRegistry();
                    string SerialKeyReg3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey");
                    if (!string.IsNullOrEmpty(SerialKeyReg3xy))
                    {
                        string Registered3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                        if (!string.IsNullOrEmpty(Registered3xy))
                        {
                            if (Convert.ToInt32(SerialKeyReg3xy.Split(new char[1] { '-' })[1]) > 4000 && Registered3xy.ToLower() == "true")
                            {
                                GetLicenseBL license3xy = new GetLicenseBL();
                                if (license3xy.IsNetworkAvailable())
                                {
                                    Vars.DaysLeft2xy = (Convert.ToInt32(license3xy.getdaysleft(SerialKeyReg3xy)) + 30).ToString();
                                }
                                else
                                {
                                    Vars.DaysLeft2xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft");
                                }
                                if (Convert.ToInt32(Vars.DaysLeft2xy) > 0)
                                {
                                    Vars.DaysLeftInfoVisible = true;
                                    Vars.DisplayVersion2xy = "2.x.y";
                                    string CopiedFrom3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CopiedFrom");
                                    if (!string.IsNullOrEmpty(CopiedFrom3xy))
                                    {
                                        Vars.SerialKey2xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "SerialKey");
                                    }
                                    if ((CopiedFrom3xy == "1.00.00"))
                                    {
                                        Vars.SerialKey1xy = Vars.SerialKey2xy;
                                        Vars.DisplayVersion2xy = "1.x.y";
                                        Vars.SerialKey2xy = string.Empty;
                                    }
                                    Vars.CopiedFrom = CopiedFrom3xy;
                                    Vars.SerialKey4xy = SerialKeyReg3xy;
                                    Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;
                                }
                            }
                        }

                        // The trial reset here runs only inside the serial check. When no serial
                        // exists, a false result from CopyValueFromRegistry changes nothing
                        // further.
                        if (!copyResult)
                        {
                            if (File.Exists(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys"))
                            {
                                FileInfo fileInfo = new FileInfo(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");
                                try
                                {
                                    if (fileInfo.Exists)
                                    {
                                        fileInfo.Delete();
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(currentdate));
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(currentdate));
                            RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(currentdate));
                            RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(currentdate));
                            RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Install", Vars.Encrypt(currentdate));
                            RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Use", Vars.Encrypt(currentdate));

                            Vars.InstallDate = Vars.Encrypt(currentdate);
                            r.Serialise(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys", Vars.InstallDate);
                            r.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");
                            // Unlike the first branch, this reset keeps the serial key in the
                            // object. It also mirrors the trial values under the machine-wide key
                            // instead of under the current user's settings key.
                            DordeZa.GblVal.IxdeRoReg.Password = "";
                            DordeZa.GblVal.IxdeRoReg.RegisteredDate = "";
                            DordeZa.GblVal.IxdeRoReg.TotalTrialDays = (30).ToString();
                            DordeZa.GblVal.IxdeRoReg.Registered = "false";
                            DordeZa.GblVal.IxdeRoReg.WindowsUserName = Environment.UserDomainName + @"\" + Environment.UserName;
                            DordeZa.RegisterBL.SerialiseObject(DordeZa.GblVal.IxdeRoReg, Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");
                            RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "TotalTrialDays", (30).ToString());
                            RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "TotalTrialDays", (30).ToString());

                            RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");
                            RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Registered", "false");

                            RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", "");
                            RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "RegisteredDate", "");
                            RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Password", "");
                            RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Password", "");
                        }
                    }
                }

                // Reloads the .sys file into DordeZa.GblVal.IxdeRoReg, so the steps below work
                // from what was saved, whichever branch ran.
                r = new DordeZa.RegisterBL();
                r.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");

                // If the file couldn't provide a registration object, CopyValueFromRegistry is run
                // once more to create one.
                if (DordeZa.GblVal.IxdeRoReg == null)
                {
                    bool copyResult = CopyValueFromRegistry();
                }

                // Deletes the user-name file that CopyValueFromRegistryAfterCleanup3xy reads,
                // ignoring failures, so it isn't read again on a later run.
                FileInfo fi3xy = new FileInfo(Vars.ProgramData + @"\IxdeRo\IxdeRo EL LT Ver4\UserName.txt");
                try
                {
                    if (fi3xy.Exists)
                    {
                        fi3xy.Delete();
                    }
                }
                catch (Exception ex)
                {

                }

                // Decrypts the stored install date and encrypts it again for the config file. If
                // the registration object is still null, this throws and the outer catch shows the
                // message.
                currentdate = Vars.Dycrypt(DordeZa.GblVal.IxdeRoReg.Install);
                Vars.InstallDate = Vars.Encrypt(currentdate);
                XmlDocument doc = new XmlDocument();

                // The LT config is updated in memory from the registration object and the
                // registry, then saved once after all fields are set.
                doc.Load(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + "LT.config");

                XmlNodeList nl = doc.GetElementsByTagName("add");

                // Entries are found by their key attribute, ignoring case. An add element without
                // a key attribute makes the lookup throw. A key that isn't found leaves its value
                // unchanged.
                XmlNode nremail = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registered").FirstOrDefault();
                XmlNode nrinstall = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install").FirstOrDefault();
                XmlNode nruse = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use").FirstOrDefault();
                string Exported = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Exported");
                XmlNode nrexp = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "exported").FirstOrDefault();

                // Exported becomes "true" only when the registry value is "true" in any case;
                // otherwise it is cleared.
                if (Exported != null && Exported != String.Empty && Exported.ToLower() == "true")
                {
                    if (nrexp != null) nrexp.Attributes["value"].Value = "true";
                }
                else
                {
                    if (nrexp != null) nrexp.Attributes["value"].Value = string.Empty;
                }

                string Expired = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Expired");
                XmlNode nrexpi = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();

                // The expired entry is set here from the registry flag, but further down the same
                // entry is overwritten from the registration object.
                if (Expired != null && Expired != String.Empty && Expired.ToLower() == "true")
                {
                    if (nrexpi != null) nrexpi.Attributes["value"].Value = "true";
                }
                else
                {
                    if (nrexpi != null) nrexpi.Attributes["value"].Value = string.Empty;
                }

                // A null or empty Registered value in the object writes "false" into the config.
                if (DordeZa.GblVal.IxdeRoReg.Registered != null && DordeZa.GblVal.IxdeRoReg.Registered != String.Empty && DordeZa.GblVal.IxdeRoReg.Registered != "")
                {
                    if (nremail != null) nremail.Attributes["value"].Value = (DordeZa.GblVal.IxdeRoReg.Registered);
                }
                else
                {
                    if (nremail != null) nremail.Attributes["value"].Value = "false";
                }

                // This finds the same expired entry as before, so the value saved is the object's
                // Expired text, or empty when that is null.
                XmlNode nrexpireddate = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();

                if (nrexpireddate != null)
                {
                    nrexpireddate.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.Expired == null ? "" : DordeZa.GblVal.IxdeRoReg.Expired;
                }

                // Each of the following fields copies the matching property of the registration
                // object into the config, writing an empty string when the property is null.
                XmlNode nrpasswd = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "password").FirstOrDefault();

                if (nrpasswd != null)
                {
                    nrpasswd.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.Password == null ? "" : DordeZa.GblVal.IxdeRoReg.Password;
                }

                XmlNode nrusername = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "username").FirstOrDefault();

                if (nrusername != null)
                {
                    nrusername.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.UserName == null ? "" : DordeZa.GblVal.IxdeRoReg.UserName;
                }

                XmlNode nrserialkey = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "serialkey").FirstOrDefault();

                if (nrserialkey != null)
                {
                    nrserialkey.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.SerialKey == null ? "" : DordeZa.GblVal.IxdeRoReg.SerialKey;
                }

                XmlNode nremailid = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "email").FirstOrDefault();

                if (nremailid != null)
                {
                    nremailid.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.Email == null ? "" : DordeZa.GblVal.IxdeRoReg.Email;
                }

                XmlNode nrphone = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "phone").FirstOrDefault();

                if (nrphone != null)
                {
                    nrphone.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.Phone == null ? "" : DordeZa.GblVal.IxdeRoReg.Phone;
                }

                XmlNode nraddress = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "address").FirstOrDefault();

                if (nraddress != null)
                {
                    nraddress.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.Address == null ? "" : DordeZa.GblVal.IxdeRoReg.Address;
                }

                XmlNode nrcadprog = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "cadprogram").FirstOrDefault();

                if (nrcadprog != null)
                {
                    nrcadprog.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.CADProgram == null ? "" : DordeZa.GblVal.IxdeRoReg.CADProgram;
                }

                XmlNode nrcompanyname = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "companyname").FirstOrDefault();

                if (nrcompanyname != null)
                {
                    nrcompanyname.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.CompanyName == null ? "" : DordeZa.GblVal.IxdeRoReg.CompanyName;
                }

                XmlNode nrdaysleft = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "daysleft").FirstOrDefault();

                if (nrdaysleft != null)
                {
                    nrdaysleft.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.DaysLeft == null ? "" : DordeZa.GblVal.IxdeRoReg.DaysLeft;
                }

                XmlNode nrediteddate = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registereddate").FirstOrDefault();

                if (nrediteddate != null)
                {
                    nrediteddate.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.RegisteredDate == null ? "" : DordeZa.GblVal.IxdeRoReg.RegisteredDate;
                }

                XmlNode nrtdays = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "totaldays").FirstOrDefault();

                if (nrtdays != null)
                {
                    nrtdays.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.TotalDays == null ? "" : DordeZa.GblVal.IxdeRoReg.TotalDays;
                }

                XmlNode nrbackdate = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "backdate").FirstOrDefault();

                if (nrbackdate != null)
                {
                    if (DordeZa.GblVal.IxdeRoReg.BackDate == null)
                    {
                        nrbackdate.Attributes["value"].Value = "";
                    }
                    else
                    {
                        nrbackdate.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.BackDate;
                    }
                }

                // A missing trial length in the object is written as "30".
                XmlNode nrttdays = nl.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "totaltrialdays").FirstOrDefault();

                if (nrttdays != null)
                {
                    if (DordeZa.GblVal.IxdeRoReg.TotalTrialDays == null)
                    {
                        nrttdays.Attributes["value"].Value = "30";
                    }
                    else
                    {
                        nrttdays.Attributes["value"].Value = DordeZa.GblVal.IxdeRoReg.TotalTrialDays;
                    }
                }
                // Install and Use both get the same re-encrypted install date.
                if (nrinstall != null) nrinstall.Attributes["value"].Value = Vars.InstallDate;
                if (nruse != null) nruse.Attributes["value"].Value = Vars.InstallDate;
                doc.Save(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + "LT.config");
                // Vars.InstallDate is read back from the config node, so it matches what was
                // saved.
                if (nrinstall != null) Vars.InstallDate = nrinstall.Attributes["value"].Value;
                string Registered = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                // Only a registered user gets the install date copied under the machine-wide key
                // again, overwriting the values written earlier in this method.
                if (Registered != null && Registered.ToLower() == "true")
                {

                    RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Install", Vars.InstallDate);
                    RFunct.WriteValue(Microsoft.Win32.Registry.LocalMachine, RegKey, "Use", Vars.InstallDate);
                }
            }
            catch (Exception e)
            {
                // Every failure in doRegister ends up here with a privilege message. copy doesn't
                // learn of it and continues.
                MessageBox.Show("User might not have sufficient previleges. " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Deletes the value named KeyName under the current user's settings key. It returns true
        /// when the settings key is missing or the value was deleted. It returns false when the
        /// value doesn't exist or the delete fails, because DeleteValue throws for a missing value.
        /// </summary>
        public bool DeleteKey(string KeyName)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser;
                RegistryKey sk1 = rk.OpenSubKey(Vars.HKEY_CURRENT_USER_SETTINGS, true);
                if (sk1 == null)
                    return true;
                else
                    using (sk1) sk1.DeleteValue(KeyName);
                return true;
            }
            catch (System.Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the value KeyName from the settings key of every hive under HKEY_USERS. Each
        /// hive's open and delete failures are ignored, so the result is true unless listing the
        /// hives itself throws.
        /// </summary>
        public bool DeleteKeyUsers(string KeyName)
        {
            try
            {
                RegistryKey rk = Registry.Users;
                var subKeysHKeyCUser = rk.GetSubKeyNames();
                foreach (var key in subKeysHKeyCUser)
                {
                    RegistryKey keySet1 = null;
                    try
                    {
                        keySet1 = rk.OpenSubKey(key + "\\" + Vars.HKEY_CURRENT_USER_SETTINGS, true);
                    }
                    catch (System.Exception e)
                    {
                    }
                    if (keySet1 != null)
                    {
                        try
                        {
                            keySet1.DeleteValue(KeyName);
                        }
                        catch (System.Exception e)
                        {
                        }
                        keySet1.Close();
                    }

                }
                return true;
            }
            catch (System.Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Looks for the newest settings subkey older than the setup version that has a serial key,
        /// in the current user's hive first and then in an earlier user's hive. Serials above 4000
        /// are copied into the current settings and the .sys file, and the method returns true. It
        /// returns false when nothing is found or the serial is below 4000.
        /// </summary>
        public static bool CopyValueFromRegistryAfterCleanup3xy()
        {
            string SidString = string.Empty;
            // The earlier user's name is read from this file. When it is absent, SidString stays
            // empty and only the current user's hive is searched.
            FileInfo fInfo = new FileInfo(Vars.ProgramData + @"\IxdeRo\IxdeRo EL LT Ver4\UserName.txt");
            string user = string.Empty;
            if (fInfo.Exists)
            {
                user = File.ReadAllText(fInfo.FullName);
                try
                {
                    RegistryKey rk1 = Registry.LocalMachine;
                    // First lookup: each logon session subkey is compared by its LoggedOnSAMUser
                    // value, exactly and with case, against the file's text. The first match
                    // supplies LoggedOnUserSID.
                    using (RegistryKey key = rk1.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\LogonUI\SessionData", true))
                    {
                        if (key != null)
                        {
                            var keyStrings = key.GetSubKeyNames();
                            for (int j = 0; j < keyStrings.Length; j++)
                            {
                                bool IsUserfound = false;
                                using (RegistryKey keyv = key.OpenSubKey(keyStrings[j], true))
                                {
                                    var valueStrings = keyv.GetValueNames();
                                    for (int k = 0; k < valueStrings.Length; k++)
                                    {
                                        if (valueStrings[k] == "LoggedOnSAMUser")
                                        {
                                            if (keyv.GetValue(valueStrings[k]).ToString() == user)
                                            {
                                                SidString = keyv.GetValue("LoggedOnUserSID").ToString();
                                                IsUserfound = true;
                                                // Breaks only the value loop; the flag then breaks
                                                // the session loop, so the first matching session
                                                // wins.
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (IsUserfound)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // A failure during the session lookup is logged, and the account lookup below
                    // is still tried.
                    TelvaRix.Class.LogBL.WriteLog("error in getting sid " + e.Message + " " + e.StackTrace);
                }

                // Second lookup: local accounts from WMI are matched against the hive SIDs under
                // HKEY_USERS.
                if (SidString == string.Empty)
                {
                    try
                    {
                        RegistryKey rk1 = Registry.Users;
                        var SubKeyNames = rk1.GetSubKeyNames();
                        ManagementScope scope = new ManagementScope("\\\\.\\Root\\CIMv2");
                        ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_UserAccount");
                        ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                        ManagementObjectCollection queryCollection = searcher.Get();
                        SidString = string.Empty;
                        foreach (ManagementObject m in queryCollection)
                        {
                            bool found = false;
                            foreach (var keySid in SubKeyNames)
                            {
                                // An account matches when its SID equals a loaded hive's name and
                                // its name equals the stored user, either alone or prefixed by the
                                // current domain name, all compared in lowercase.
                                if (Convert.ToString(m["SID"]).ToLower() == keySid.ToLower() && (Convert.ToString(m["Name"]).ToLower() == user.ToLower() || (Environment.UserDomainName.ToLower() + @"\" + m["Name"].ToString().ToLower() == user.ToLower())))
                                {
                                    SidString = keySid;
                                    found = true;
                                    break;
                                }
                            }
                            if (found) { break; }
                        }
                    }
                    catch (System.Exception e)
                    {
                        TelvaRix.Class.LogBL.WriteLog("error in getting win32 user account " + e.Message + " " + e.StackTrace);
                    }
                }
                if (SidString == string.Empty)
                {
                    TelvaRix.Class.LogBL.WriteLog("sidstring is empty");
                }
            }
            if (SidString == string.Empty)
            {
                TelvaRix.Class.LogBL.WriteLog("sidstring is empty");
            }
            // Can be empty here. The reads from that user's hive then use an empty SID; their
            // result depends on RFunct.
            string SidString4xyOld = SidString;
            string regvalue4x_reg = RFunct.ReadValueHKUser(SidString4xyOld, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
            string regvalue4x_cuser = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");

            string Exported = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Exported");

            // Version subkey names under the base settings key, from the current user and from the
            // earlier user's hive.
            string[] substringsARR = RFunct.ReadSubKeys(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE);
            string[] substringsOldARR = RFunct.ReadSubKeysHKUser(SidString4xyOld, Vars.HKEY_CURRENT_USER_SETTINGS_BASE);
            List<string> currentList = substringsARR.ToList();
            // "1.00.00" is added to stand for the base key itself, so the oldest line is always
            // among the candidates.
            currentList.Add("1.00.00");
            substringsARR = currentList.ToArray();
            List<string> oldList = substringsOldARR.ToList();
            oldList.Add("1.00.00");
            substringsOldARR = oldList.ToArray();

            // The sort compares text, not versions. Example: "3.9.00" comes before "3.10.00"
            // because '9' sorts after '1'. Only the current user's list drives the loop below.
            string[] descendingSortedArr = substringsARR.OrderByDescending(k => k).ToArray();
            string[] descendingSortedArrOld = substringsOldARR.OrderByDescending(k => k).ToArray();

            string CopiedFrom3xy = string.Empty;
            string SerialKey3xyOld = string.Empty;
            for (int i = 0; i < descendingSortedArr.Length; i++)
            {
                string item = descendingSortedArr[i];
                // Only subkeys whose version is lower than the setup version are candidates. A
                // name that isn't a valid version string makes new Version throw, which leaves
                // this method and ends doRegister through its catch.
                if (new Version(item) < new Version(Vars.SetupVersion))
                {
                    CopiedFrom3xy = item;
                    // The serial is read from the candidate's key in the current user's hive, and
                    // from the same key in the earlier user's hive when the first read is empty.
                    SerialKey3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "SerialKey");
                    if (string.IsNullOrEmpty(SerialKey3xyOld))
                    {
                        SerialKey3xyOld = RFunct.ReadValueHKUser(SidString4xyOld, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "SerialKey");
                    }
                }
                // The search stops at the first candidate that yields a serial. A candidate with
                // no serial keeps its name in CopiedFrom3xy while the search goes on.
                if (!string.IsNullOrEmpty(SerialKey3xyOld))
                {
                    break;
                }
            }

            string SerialKeyReg3xyOld = SerialKey3xyOld;
            // The found serial is stored as the oldest line's serial when it came from the base
            // key, otherwise as the second line's.
            if (CopiedFrom3xy == "1.00.00")
                Vars.SerialKey1xy = SerialKeyReg3xyOld;
            else
                Vars.SerialKey2xy = SerialKeyReg3xyOld;
            // With no candidate or no serial, nothing is copied and false tells doRegister to
            // start a fresh trial.
            if (string.IsNullOrEmpty(CopiedFrom3xy) || string.IsNullOrEmpty(SerialKeyReg3xyOld))
            {
                return false;
            }
            else
            {
                // All other licence fields are read from the chosen key in the current user's hive
                // only, even if the serial came from the earlier user's hive.
                string Address3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Address");
                string Product3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "CADProgram");
                string Compan3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "CompanyName");
                string Email3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Email");
                string Install3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Install");

                string Password3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Password");
                string Phone3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Phone");
                string Registered3xyOld = string.Empty;
                // When the current settings are marked Exported, the licence is treated as
                // unregistered whatever the older key says.
                if (Exported != null && Exported.ToLower() == "true")
                    Registered3xyOld = "false";
                else
                    Registered3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Registered");
                string Use3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Use");
                string UserName3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "UserName");
                string TotalDays3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "TotalDays");
                string Expired3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Expired");
                string Exported3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "Exported");

                string RegisteredDate3xyOld = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + (CopiedFrom3xy == "1.00.00" ? string.Empty : CopiedFrom3xy), "RegisteredDate");
                // Keeps the TotalDays value read from the older key. That value goes into the .sys
                // file even when the server returns a different one below.
                string TotalDays3xyOldSave = TotalDays3xyOld;
                string DaysLeft3xyOld = string.Empty;
                if (!string.IsNullOrEmpty(SerialKey3xyOld))
                {
                    GetLicenseBL license3xy = new GetLicenseBL();
                    // A second serial part below 4000 returns false after an optional online
                    // lookup, so older-format serials lead to a trial reset in doRegister.
                    // Example: "X-3500-Y" gives 3500.
                    if (Convert.ToInt32(SerialKey3xyOld.Split(new char[1] { '-' })[1]) < 4000)
                    {
                        if (license3xy.IsNetworkAvailable())
                        {
                            string regDate3xy = license3xy.getminregdate(SerialKey3xyOld);
                            RegisteredDate3xyOld = Vars.Encrypt(regDate3xy);
                            TotalDays3xyOld = license3xy.gettotaldays(SerialKey3xyOld);
                        }
                        return false;
                    }
                    else
                    {
                        // Exactly 4000 matches neither branch: nothing is written to the registry,
                        // but the .sys file is still written below.
                        if (Convert.ToInt32(SerialKey3xyOld.Split(new char[1] { '-' })[1]) > 4000)
                        {
                            if (license3xy.IsNetworkAvailable())
                            {
                                string regDate3xy = license3xy.getminregdate(SerialKey3xyOld);
                                RegisteredDate3xyOld = Vars.Encrypt(regDate3xy);
                                TotalDays3xyOld = license3xy.gettotaldays(SerialKey3xyOld);
                            }
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Address", Address3xyOld);
                            // The older key's fields are copied into the current settings.
                            // CADProgram takes the product being installed now, and CopiedFrom
                            // records which version key was used.
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CompanyName", Compan3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Email", Email3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Install3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", Password3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Phone", Phone3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", Registered3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey", SerialKeyReg3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "UserName", UserName3xyOld);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CopiedFrom", CopiedFrom3xy);

                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Exported", Exported3xyOld);
                            // For exported settings, the copied licence is marked as blocked, its
                            // password is cleared and it is set to unregistered.
                            if (Exported != null && Exported.ToLower() == "true")
                            {
                                Registered3xyOld = "false";
                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Black", "True");
                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", string.Empty);
                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");

                            }
                        }
                    }
                }

                // Writes the older values, with the earlier-saved TotalDays, into the .sys file,
                // passing empty strings for two positions. The file is then read back so
                // DordeZa.GblVal.IxdeRoReg holds it.
                RegisterBL ra31 = new RegisterBL();
                ra31.Serialise1(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys",
                  Address3xyOld,
                  string.Empty,
                  Product3xyOld,
                  Compan3xyOld,
                  string.Empty,
                  Email3xyOld,
                  Install3xyOld,
                  Password3xyOld,
                  Phone3xyOld,
                  Registered3xyOld,
                  SerialKeyReg3xyOld,
                  Use3xyOld,
                  UserName3xyOld,
                  RegisteredDate3xyOld,
                  TotalDays3xyOldSave,
                  Expired3xyOld);


                RegisterBL r25 = new RegisterBL();
                r25.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");

                return true;
            }
        }
        /// <summary>
        /// Builds the .sys file from licence values in the current settings key or in the hive of
        /// the SID from Vars.getSID. When neither marks the user as registered or exported, it
        /// keeps only the install and back dates. The return value is false only when a serial
        /// above 3000 can't be checked online or upgraded; every other path returns true.
        /// </summary>
        public static bool CopyValueFromRegistry()
        {
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
                ManagementObjectCollection collection = searcher.Get();
                string username = (string)collection.Cast<ManagementBaseObject>().First()["UserName"];

                // The SID whose hive is used as the second source when the current user's own
                // settings don't mark a registration.
                string SidString = Vars.getSID();
                string regvalue3x_reg = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                string regvalue3x_cuser = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                string Exported = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Exported");
                // The current user's own settings are used when they say Registered "true" or
                // Exported "true".
                if ((regvalue3x_cuser != null && regvalue3x_cuser.ToLower() == "true") || (Exported != null && Exported.ToLower() == "true"))
                {
                    string Compan3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CompanyName");
                    string Product3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram");
                    string Address3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Address");
                    string Email3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Email");
                    string Install3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");
                    string Password3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password");
                    string Phone3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Phone");
                    string Registered3x = string.Empty;
                    // Exported forces unregistered, as in CopyValueFromRegistryAfterCleanup3xy.
                    if (Exported != null && Exported.ToLower() == "true")
                        Registered3x = "false";
                    else
                        Registered3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                    string SerialKey3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey");
                    string Use3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use");
                    string UserName3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "UserName");
                    string DaysLeft3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft");
                    string RegisteredDate3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate");
                    string TotalDays3x = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalDays");
                    string Expired = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Expired");

                    // The serial as read is shown as the older-line serial even if it is upgraded
                    // below.
                    Vars.SerialKey2xy = SerialKey3x;
                    string SerialKeyReg3x = SerialKey3x;
                    // A missing registered date means it must be rebuilt, from the server for
                    // serials above 3000 or from the install date otherwise.
                    if (RegisteredDate3x == null || RegisteredDate3x == String.Empty)
                    {
                        GetLicenseBL license3x = new GetLicenseBL();
                        string DaysLeft3xyOld = string.Empty;
                        // The second part of the serial decides the path. Example: "X-3500-Y"
                        // gives 3500, which needs the network and an upgrade; "X-2500-Y" gives
                        // 2500, which uses the local install date with 30 days. A serial without a
                        // numeric second part throws and leaves this method.
                        if (Convert.ToInt32(SerialKey3x.Split(new char[1] { '-' })[1]) > 3000)
                        {
                            if (license3x.IsNetworkAvailable())
                            {
                                string regDate3x = license3x.getminregdate(SerialKey3x);
                                RegisteredDate3x = GblVal.Encrypt(regDate3x);
                                DaysLeft3xyOld = license3x.gettotaldays(SerialKey3x);
                                // Only serials from 3001 to 3999 with remaining days are upgraded.
                                // Above 3999, the server's date and total days are kept, and no
                                // registry value is written until the TotalDays write after this
                                // block.
                                if (Convert.ToInt32(SerialKey3x.Split(new char[1] { '-' })[1]) > 3000 && Convert.ToInt32(SerialKey3x.Split(new char[1] { '-' })[1]) < 4000)
                                {
                                    if (Convert.ToInt32(license3x.getdaysleft(SerialKey3x)) > 0)
                                    {
                                        // The server returns the upgraded serial. If its second
                                        // part isn't above 4000, or no days remain, the method
                                        // returns false without writing anything.
                                        SerialKeyReg3x = license3x.getUpgradedSerialKey4xy(SerialKey3x);
                                        if (Convert.ToInt32(SerialKeyReg3x.Split(new char[1] { '-' })[1]) > 4000)
                                        {
                                            regDate3x = license3x.getminregdate(SerialKeyReg3x);
                                            RegisteredDate3x = GblVal.Encrypt(regDate3x);
                                            DaysLeft3xyOld = license3x.gettotaldays(SerialKeyReg3x);
                                            Vars.DaysLeftInfoVisible = true;
                                            Vars.DaysLeft2xy = license3x.getdaysleft(SerialKey3x);
                                            Vars.DisplayVersion2xy = "3.x.y";
                                            Vars.SerialKeyApplication3xy = SerialKeyReg3x;
                                            Vars.SerialKey2xy = SerialKey3x;
                                            Vars.SerialKey4xy = SerialKeyReg3x;
                                            Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;
                                            BrandLicense bl = new BrandLicense();
                                            // Requests an authorization code with the contact
                                            // fields, the product being installed, the disk
                                            // serial, the upgraded serial, the MAC address and the
                                            // version. It then saves the code with
                                            // license3x.ProductKey, which is also stored as the
                                            // new password.
                                            license3x.GetAuthCode(Compan3x, Email3x, Phone3x, Address3x, Vars.InstalledProductName, UserName3x, bl.GetHardDiskSerial(), SerialKeyReg3x, bl.GetMACAddress(), Vars.DisplayVersion);
                                            license3x.SaveAuthCode(Compan3x, Email3x, Phone3x, Address3x, Vars.InstalledProductName, UserName3x, bl.GetHardDiskSerial(), SerialKeyReg3x, bl.GetMACAddress(), license3x.ProductKey, Vars.DisplayVersion);
                                            // The upgraded licence goes into the current settings:
                                            // Registered "true", the new serial and password, the
                                            // rebuilt registered date, and days left from the
                                            // server.
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Address", Address3x);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CompanyName", Compan3x);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", license3x.getdaysleft(SerialKeyReg3x));
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Email", Email3x);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Install3x);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", license3x.ProductKey);
                                            Password3x = license3x.ProductKey;
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Phone", Phone3x);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "true");
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey", SerialKeyReg3x);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "UserName", UserName3x);
                                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", RegisteredDate3x);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Serials up to 3000 take Vars.InstallDate as their registered date,
                            // creating it from today's date when empty, and count 30 total days.
                            DateTime d = DateTime.Now;
                            string currentdate = d.ToString("dd-MM-yyyy");
                            if (string.IsNullOrEmpty(Vars.InstallDate))
                            {
                                Vars.InstallDate = Vars.Encrypt(currentdate);
                            }
                            RegisteredDate3x = Vars.InstallDate;
                            DaysLeft3xyOld = (30).ToString();
                        }
                        // The rebuilt date and total days are stored before Secure computes days
                        // left, so that computation works from the new values under the same
                        // settings path.
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", RegisteredDate3x);
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalDays", DaysLeft3xyOld);
                        string path = Vars.HKEY_CURRENT_USER_SETTINGS;
                        Secure s = new Secure();
                        s.globalPath = path;
                        // Secure's result becomes DaysLeft unless it is "error" or "expired",
                        // compared without case; those results leave the old DaysLeft value.
                        string dayspresent = s.dayDifPutPresent_3year();
                        if (dayspresent.ToLower() != "error" && dayspresent.ToLower() != "expired")
                        {
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", dayspresent);
                        }
                    }
                    else
                    {
                        {
                            // Same decisions as the branch above for a user whose registered date
                            // already exists. This path writes RegisteredDate only when the serial
                            // is upgraded.
                            GetLicenseBL license3x = new GetLicenseBL();
                            string DaysLeft3xyOld = string.Empty;

                            {
                                if (Convert.ToInt32(SerialKey3x.Split(new char[1] { '-' })[1]) > 3000)
                                {
                                    if (license3x.IsNetworkAvailable())
                                    {
                                        string regDate3x = license3x.getminregdate(SerialKey3x);
                                        RegisteredDate3x = GblVal.Encrypt(regDate3x);
                                        DaysLeft3xyOld = license3x.gettotaldays(SerialKey3x);
                                        if (Convert.ToInt32(SerialKey3x.Split(new char[1] { '-' })[1]) > 3000 && Convert.ToInt32(SerialKey3x.Split(new char[1] { '-' })[1]) < 4000)
                                        {
                                            if (Convert.ToInt32(license3x.getdaysleft(SerialKey3x)) > 0)
                                            {
                                                SerialKeyReg3x = license3x.getUpgradedSerialKey4xy(SerialKey3x);
                                                if (Convert.ToInt32(SerialKeyReg3x.Split(new char[1] { '-' })[1]) > 4000)
                                                {
                                                    regDate3x = license3x.getminregdate(SerialKeyReg3x);
                                                    RegisteredDate3x = GblVal.Encrypt(regDate3x);
                                                    DaysLeft3xyOld = license3x.gettotaldays(SerialKeyReg3x);
                                                    Vars.DaysLeftInfoVisible = true;
                                                    Vars.DaysLeft2xy = license3x.getdaysleft(SerialKey3x);
                                                    Vars.DisplayVersion2xy = "3.x.y";
                                                    Vars.SerialKey2xy = SerialKey3x;
                                                    Vars.SerialKey4xy = SerialKeyReg3x;
                                                    Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;
                                                    BrandLicense bl = new BrandLicense();
                                                    license3x.GetAuthCode(Compan3x, Email3x, Phone3x, Address3x, Vars.InstalledProductName, UserName3x, bl.GetHardDiskSerial(), SerialKeyReg3x, bl.GetMACAddress(), Vars.DisplayVersion);
                                                    license3x.SaveAuthCode(Compan3x, Email3x, Phone3x, Address3x, Vars.InstalledProductName, UserName3x, bl.GetHardDiskSerial(), SerialKeyReg3x, bl.GetMACAddress(), license3x.ProductKey, Vars.DisplayVersion);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Address", Address3x);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CompanyName", Compan3x);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", license3x.getdaysleft(SerialKeyReg3x));
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Email", Email3x);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Install3x);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", license3x.ProductKey);
                                                    Password3x = license3x.ProductKey;
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Phone", Phone3x);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "true");
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey", SerialKeyReg3x);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "UserName", UserName3x);
                                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", RegisteredDate3x);
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    DateTime d = DateTime.Now;
                                    string currentdate = d.ToString("dd-MM-yyyy");
                                    if (string.IsNullOrEmpty(Vars.InstallDate))
                                    {
                                        Vars.InstallDate = Vars.Encrypt(currentdate);
                                    }
                                    RegisteredDate3x = Vars.InstallDate;
                                    DaysLeft3xyOld = (30).ToString();
                                }
                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalDays", DaysLeft3xyOld);
                                string path = Vars.HKEY_CURRENT_USER_SETTINGS;
                                Secure s = new Secure();
                                s.globalPath = path;
                                string dayspresent = s.dayDifPutPresent_3year();
                                if (dayspresent.ToLower() != "error" && dayspresent.ToLower() != "expired")
                                {
                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", dayspresent);
                                }
                            }
                        }
                    }

                    // Writes the collected values into the .sys file. The DaysLeft and TotalDays
                    // passed are the ones first read from the registry, not the values rebuilt
                    // above.
                    RegisterBL ra = new RegisterBL();
                    ra.Serialise1(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys",
                      Address3x,
                      string.Empty,
                      Product3x,
                      Compan3x,
                      DaysLeft3x,
                      Email3x,
                      Install3x,
                      Password3x,
                      Phone3x,
                      Registered3x,
                      SerialKeyReg3x,
                      Use3x,
                      UserName3x,
                      RegisteredDate3x,
                      TotalDays3x,
                      Expired);
                    return true;
                }
                else
                {
                    // Second source: the same fields read from the hive of SidString. Values
                    // rebuilt here are still written into the current user's settings, not into
                    // that hive.
                    if ((regvalue3x_reg != null && regvalue3x_reg.ToLower() == "true") || (Exported != null && Exported.ToLower() == "true"))
                    {
                        string Address3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Address");
                        string Product3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram");
                        string Compan3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "CompanyName");
                        string Email3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Email");
                        string Install3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");
                        string Password3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Password");
                        string Phone3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Phone");
                        string Registered3xR = string.Empty;
                        if (Exported != null && Exported.ToLower() == "true")
                            Registered3xR = "false";
                        else
                            Registered3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                        string SerialKey3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey");
                        string Use3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Use");
                        string UserName3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "UserName");
                        string DaysLeft3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft");
                        string RegisteredDate3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate");
                        string TotalDays3xR = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalDays");
                        string Expired = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Expired");
                        // As in the current-user branch, the serial as read is shown as the
                        // older-line serial before any upgrade.
                        Vars.SerialKey2xy = SerialKey3xR;
                        string SerialKeyReg3xR = SerialKey3xR;
                        if (RegisteredDate3xR == null || RegisteredDate3xR == String.Empty)
                        {
                            GetLicenseBL license3x = new GetLicenseBL();
                            string DaysLeft3xyOld = string.Empty;
                            if (Convert.ToInt32(SerialKey3xR.Split(new char[1] { '-' })[1]) > 3000)
                            {
                                if (license3x.IsNetworkAvailable())
                                {
                                    string regDate3x = license3x.getminregdate(SerialKey3xR);
                                    RegisteredDate3xR = GblVal.Encrypt(regDate3x);
                                    DaysLeft3xyOld = license3x.gettotaldays(SerialKey3xR);

                                    if (Convert.ToInt32(SerialKey3xR.Split(new char[1] { '-' })[1]) > 3000 && Convert.ToInt32(SerialKey3xR.Split(new char[1] { '-' })[1]) < 4000)
                                    {
                                        if (Convert.ToInt32(license3x.getdaysleft(SerialKey3xR)) > 0)
                                        {
                                            SerialKeyReg3xR = license3x.getUpgradedSerialKey4xy(SerialKey3xR);
                                            if (Convert.ToInt32(SerialKeyReg3xR.Split(new char[1] { '-' })[1]) > 4000)
                                            {
                                                regDate3x = license3x.getminregdate(SerialKeyReg3xR);
                                                RegisteredDate3xR = GblVal.Encrypt(regDate3x);
                                                DaysLeft3xyOld = license3x.gettotaldays(SerialKeyReg3xR);
                                                Vars.DaysLeftInfoVisible = true;
                                                Vars.DaysLeft2xy = license3x.getdaysleft(SerialKey3xR);
                                                Vars.DisplayVersion2xy = "3.x.y";
                                                Vars.SerialKey2xy = SerialKey3xR;
                                                Vars.SerialKey4xy = SerialKeyReg3xR;
                                                Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;
                                                BrandLicense bl = new BrandLicense();
                                                license3x.GetAuthCode(Compan3xR, Email3xR, Phone3xR, Address3xR, Vars.InstalledProductName, UserName3xR, bl.GetHardDiskSerial(), SerialKeyReg3xR, bl.GetMACAddress(), Vars.DisplayVersion);
                                                license3x.SaveAuthCode(Compan3xR, Email3xR, Phone3xR, Address3xR, Vars.InstalledProductName, UserName3xR, bl.GetHardDiskSerial(), SerialKeyReg3xR, bl.GetMACAddress(), license3x.ProductKey, Vars.DisplayVersion);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Address", Address3xR);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CompanyName", Compan3xR);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", license3x.getdaysleft(SerialKeyReg3xR));
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Email", Email3xR);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Install3xR);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", license3x.ProductKey);
                                                Password3xR = license3x.ProductKey;
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Phone", Phone3xR);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "true");
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey", SerialKeyReg3xR);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "UserName", UserName3xR);
                                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", RegisteredDate3xR);
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                DateTime d = DateTime.Now;
                                string currentdate = d.ToString("dd-MM-yyyy");
                                if (string.IsNullOrEmpty(Vars.InstallDate))
                                {
                                    Vars.InstallDate = Vars.Encrypt(currentdate);
                                }
                                RegisteredDate3xR = Vars.InstallDate;
                                DaysLeft3xyOld = (30).ToString();
                            }
                            // The current user's TotalDays is updated here; as in the branch
                            // above, RegisteredDate is written only on the upgrade path.
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalDays", DaysLeft3xyOld);
                            string path = Vars.HKEY_CURRENT_USER_SETTINGS;
                            Secure s = new Secure();
                            s.globalPath = path;
                            string dayspresent = s.dayDifPutPresent_3year();
                            if (dayspresent.ToLower() != "error" && dayspresent.ToLower() != "expired")
                            {
                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", dayspresent);
                            }
                        }
                        else
                        {
                            {
                                GetLicenseBL license3x = new GetLicenseBL();
                                string DaysLeft3xyOld = string.Empty;
                                {
                                    if (Convert.ToInt32(SerialKey3xR.Split(new char[1] { '-' })[1]) > 3000)
                                    {
                                        if (license3x.IsNetworkAvailable())
                                        {
                                            string regDate3x = license3x.getminregdate(SerialKey3xR);
                                            RegisteredDate3xR = GblVal.Encrypt(regDate3x);
                                            DaysLeft3xyOld = license3x.gettotaldays(SerialKey3xR);

                                            if (Convert.ToInt32(SerialKey3xR.Split(new char[1] { '-' })[1]) > 3000 && Convert.ToInt32(SerialKey3xR.Split(new char[1] { '-' })[1]) < 4000)
                                            {
                                                if (Convert.ToInt32(license3x.getdaysleft(SerialKey3xR)) > 0)
                                                {
                                                    SerialKeyReg3xR = license3x.getUpgradedSerialKey4xy(SerialKey3xR);
                                                    if (Convert.ToInt32(SerialKeyReg3xR.Split(new char[1] { '-' })[1]) > 4000)
                                                    {
                                                        regDate3x = license3x.getminregdate(SerialKeyReg3xR);
                                                        RegisteredDate3xR = GblVal.Encrypt(regDate3x);
                                                        DaysLeft3xyOld = license3x.gettotaldays(SerialKeyReg3xR);
                                                        Vars.DaysLeftInfoVisible = true;
                                                        Vars.DaysLeft2xy = license3x.getdaysleft(SerialKey3xR);
                                                        Vars.DisplayVersion2xy = "3.x.y";
                                                        Vars.SerialKey2xy = SerialKey3xR;
                                                        Vars.SerialKey4xy = SerialKeyReg3xR;
                                                        Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;
                                                        BrandLicense bl = new BrandLicense();
                                                        license3x.GetAuthCode(Compan3xR, Email3xR, Phone3xR, Address3xR, Vars.InstalledProductName, UserName3xR, bl.GetHardDiskSerial(), SerialKeyReg3xR, bl.GetMACAddress(), Vars.DisplayVersion);
                                                        license3x.SaveAuthCode(Compan3xR, Email3xR, Phone3xR, Address3xR, Vars.InstalledProductName, UserName3xR, bl.GetHardDiskSerial(), SerialKeyReg3xR, bl.GetMACAddress(), license3x.ProductKey, Vars.DisplayVersion);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Address", Address3xR);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CompanyName", Compan3xR);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", license3x.getdaysleft(SerialKeyReg3xR));
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Email", Email3xR);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Install3xR);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", license3x.ProductKey);
                                                        Password3xR = license3x.ProductKey;
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Phone", Phone3xR);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "true");
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey", SerialKeyReg3xR);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "UserName", UserName3xR);
                                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", RegisteredDate3xR);
                                                    }
                                                    else
                                                    {
                                                        return false;
                                                    }
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        DateTime d = DateTime.Now;
                                        string currentdate = d.ToString("dd-MM-yyyy");
                                        if (string.IsNullOrEmpty(Vars.InstallDate))
                                        {
                                            Vars.InstallDate = Vars.Encrypt(currentdate);
                                        }
                                        RegisteredDate3xR = Vars.InstallDate;
                                        DaysLeft3xyOld = (30).ToString();
                                    }
                                    RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalDays", DaysLeft3xyOld);
                                    string path = Vars.HKEY_CURRENT_USER_SETTINGS;
                                    Secure s = new Secure();
                                    s.globalPath = path;
                                    string dayspresent = s.dayDifPutPresent_3year();
                                    if (dayspresent.ToLower() != "error" && dayspresent.ToLower() != "expired")
                                    {
                                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft", dayspresent);
                                    }
                                }
                            }
                        }
                        // The .sys file gets the other hive's values, with the upgraded serial and
                        // password when an upgrade happened.
                        RegisterBL ra = new RegisterBL();
                        ra.Serialise1(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys",
                          Address3xR,
                          string.Empty,
                          Product3xR,
                          Compan3xR,
                          DaysLeft3xR,
                          Email3xR,
                          Install3xR,
                          Password3xR,
                          Phone3xR,
                          Registered3xR,
                          SerialKeyReg3xR,
                          Use3xR,
                          UserName3xR,
                          RegisteredDate3xR,
                          TotalDays3xR,
                          Expired);
                    }
                    else
                    {
                        // Neither source marks a registration. Only the install and back dates are
                        // kept, read from the other hive and taken from the current user when the
                        // other hive has no install date.
                        string Install3xy = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");
                        string BackDate3xy = RFunct.ReadValueHKUser(SidString, Vars.HKEY_CURRENT_USER_SETTINGS, "BackDate");
                        if (Install3xy == null || Install3xy == string.Empty || string.IsNullOrEmpty(Install3xy))
                        {
                            Install3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");
                            BackDate3xy = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "BackDate");
                        }

                        RegisterBL r3 = new RegisterBL();
                        if (File.Exists(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys"))
                        {
                            r3.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");
                            if (DordeZa.GblVal.IxdeRoReg != null)
                            {
                                // An existing registration object keeps all its fields when its
                                // trial length is set and isn't "30"; only the dates and the
                                // Windows account name are updated. Otherwise the file is
                                // rewritten from the two dates alone.
                                if (DordeZa.GblVal.IxdeRoReg.TotalTrialDays != null && DordeZa.GblVal.IxdeRoReg.TotalTrialDays != string.Empty && DordeZa.GblVal.IxdeRoReg.TotalTrialDays != "30")
                                {
                                    DordeZa.GblVal.IxdeRoReg.Install = Install3xy;
                                    DordeZa.GblVal.IxdeRoReg.BackDate = BackDate3xy;
                                    DordeZa.GblVal.IxdeRoReg.WindowsUserName = Environment.UserDomainName + @"\" + Environment.UserName;
                                    RegisterBL.SerialiseObject<IxdeRoRegistry>(DordeZa.GblVal.IxdeRoReg, Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");
                                }
                                else
                                    r3.Serialise(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys", Install3xy, BackDate3xy);
                            }
                            else
                                r3.Serialise(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys", Install3xy, BackDate3xy);
                        }
                        else
                            r3.Serialise(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys", Install3xy, BackDate3xy);
                    }
                    // Reloads the .sys file so DordeZa.GblVal.IxdeRoReg matches what was just
                    // written, then reports success.
                    RegisterBL reader = new RegisterBL();
                    reader.DeSerialise1(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");
                    return true;
                }
            }
        }
        /// <summary>
        /// Deletes five menu and customization files named after Vars.vvsfilename from the install
        /// folder, with the extensions .mnc, .mns, .mnr, .cui and .cuix. Each is deleted only if
        /// present, and a delete that fails throws to copy.
        /// </summary>
        private void deleteCUI()
        {
            if (File.Exists(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".mnc")) File.Delete(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".mnc");
            if (File.Exists(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".mns")) File.Delete(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".mns");
            if (File.Exists(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".mnr")) File.Delete(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".mnr");
            if (File.Exists(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".cui")) File.Delete(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".cui");
            if (File.Exists(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".cuix")) File.Delete(Vars.IxdeRopath.ToString() + @"\" + Vars.vvsfilename + ".cuix");
        }
        /// <summary>
        /// Adds the read-only attribute and keeps every other attribute the file already has.
        /// Example: a file marked hidden stays hidden and becomes read-only too.
        /// </summary>
        public static void setFileReadOnly(FileInfo file)
        {
            FileAttributes attributes = File.GetAttributes(file.FullName);
            attributes |= FileAttributes.ReadOnly;
            File.SetAttributes(file.FullName, attributes);
        }
        bool isProgeCAD = false;
    }
}
