/*
 * Lets the user pick one CAD installation from Vars.acadList and a target folder, and keeps both
 * in the shared static Vars fields. On load it searches HKCU for an earlier product install,
 * decides which folder to propose, rebuilds the list and re-ticks the row positions saved in
 * Vars.checkedIndex. Ticking a row unticks rows with other text, reloads a .sys file through
 * RegisterBL and locks or unlocks the path controls by registration state. It then saves the
 * selection and enables the host window's Next button only while the saved selection is non-empty.
 * Unloaded and every text edit write the path back to Vars.IxdeRopath, so it survives page
 * switches.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Collections;
using System.Text.RegularExpressions;
using System.Management;
using DordeZa;
namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_AcadList.xaml
    /// </summary>
    public partial class UI_AcadList : UserControl
    {
        /// <summary>
        /// Next button of the hosting window, passed in by the constructor; CheckBox_Checked
        /// toggles it, which is how this page gates moving on.
        /// </summary>
        Button MainWindow_btn_Next;
        public UI_AcadList(Button btn_Next)
        {
             MainWindow_btn_Next=btn_Next;

            InitializeComponent();
        }
       
        /// <summary>
        /// On OK, stores the chosen folder and shows its full form; on cancel nothing changes.
        /// Writing txt_path.Text fires txt_path_TextChanged, which appends a backslash and writes
        /// Vars.IxdeRopath again, so D:\Apps ends up stored as D:\Apps\.
        /// </summary>
        private void btn_Browse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            dlgFolder.Description="Select installation Folder";
                   if(               dlgFolder.ShowDialog()==System.Windows.Forms.DialogResult.OK)
                   {
                       Vars.IxdeRopath = dlgFolder.SelectedPath;
                       String fullPath = new DirectoryInfo(Vars.IxdeRopath).FullName; 
                       txt_path.Text = fullPath;
                   }



        }

        /// <summary>
        /// Runs on every visit to the page. Order matters: the earlier-install search must fill
        /// Vars.UnInstalledIxdeRoPath before the path block reads it, and the rows must be rebuilt
        /// before saved ticks are reapplied by position.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {         
            #region registry query
            // Compared case-insensitively below, so True or TRUE counts as registered; a missing
            // value (null) skips the whole earlier-install search.
            Vars.AlreadyRegistered = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");


            if (Vars.AlreadyRegistered != null)
                {
                    if (Vars.AlreadyRegistered.ToLower() == "true")
                        {
                                // Reads a value under HKCU\Software named by the current version,
                                // then falls back to the last four entries of
                                // vvsdirektVersionPrevious, last element first. Each step runs
                                // only when the one before gave null or empty, so the array needs
                                // as many entries as the chain actually reaches.
                                string  UnInstalledPath = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersion);
                            
                                if(UnInstalledPath==null||UnInstalledPath==String.Empty)
                                    {         
                                       UnInstalledPath = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersionPrevious[Vars.vvsdirektVersionPrevious.Length - 1]);
                                        if (UnInstalledPath == null || UnInstalledPath == String.Empty)
                                        {
                                            UnInstalledPath = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersionPrevious[Vars.vvsdirektVersionPrevious.Length - 2]);
                                            if (UnInstalledPath == null || UnInstalledPath == String.Empty)
                                            {
                                                UnInstalledPath = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersionPrevious[Vars.vvsdirektVersionPrevious.Length - 3]);
                                                if (UnInstalledPath == null || UnInstalledPath == String.Empty)
                                                {
                                                    UnInstalledPath = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersionPrevious[Vars.vvsdirektVersionPrevious.Length - 4]);
                                                }
                                            }
                                        }
                                    } 


                                // A found path is stored in full form; when none is found,
                                // Vars.UnInstalledIxdeRoPath keeps whatever it already held, since
                                // nothing clears it here.
                                if(UnInstalledPath!=null&&UnInstalledPath!=String.Empty)
                                    {
                                        string path1=new DirectoryInfo(UnInstalledPath).FullName;
                                        Vars.UnInstalledIxdeRoPath = path1;
                                    
                                    }
                    }
                }
           // The install path is kept only while both the machine uninstall key and the user's
           // "Install" value exist. If either is missing, IxdeRopath is cleared and the default
           // folder is proposed below.
           string softwarekey = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";

            // OpenSubKey gives null when the key does not exist; only its presence is used, and it
            // is closed without reading any values.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(softwarekey);

            String Reg2 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");
             if (rk == null || Reg2 == null)
                      
            {
                Vars.IxdeRopath = "";
            }
             if (rk != null)
                 rk.Close();
             #endregion
                        
                        #region IxdeRo path

                        // A non-empty path here comes from an earlier visit, Browse or typing,
                        // because Unloaded and TextChanged write it back.
                        if (Vars.IxdeRopath != "")
                        {
                          #region Compare Path

                          string fullPath = new DirectoryInfo(Vars.IxdeRopath).FullName;
                          // The replacements run left to right, so any older folder name ends up
                          // as Ver4. "\IxdeRo EL LT\" becomes Ver3, then Ver4. For example
                          // C:\X\IxdeRo EL LT Ver2\ gives C:\X\IxdeRo EL LT Ver4\. A name only
                          // matches when a backslash follows it.
                          txt_path.Text = fullPath.Replace("\\IxdeRo EL LT\\", "\\IxdeRo EL LT Ver3\\").Replace("\\IxdeRo EL LT Ver2\\", "\\IxdeRo EL LT Ver3\\").Replace("\\IxdeRo EL LT Ver3\\", "\\IxdeRo EL LT Ver4\\");

                            // A path from an earlier product install wins over any stored one:
                            // renamed the same way, it replaces the text, and both Browse and the
                            // box are disabled so the user cannot change it.
                            if (Vars.UnInstalledIxdeRoPath != null && Vars.UnInstalledIxdeRoPath != String.Empty)
                                    {
                                         String path1 = new DirectoryInfo(Vars.UnInstalledIxdeRoPath).FullName;
                                         txt_path.Text = path1.Replace("\\IxdeRo EL LT\\", "\\IxdeRo EL LT Ver3\\").Replace("\\IxdeRo EL LT Ver2\\", "\\IxdeRo EL LT Ver3\\").Replace("\\IxdeRo EL LT Ver3\\", "\\IxdeRo EL LT Ver4\\");
                                         btn_Browse.IsEnabled = false;
                                         txt_path.IsEnabled = false;
                                    
                                    }

                          #endregion

                         
                        }
                        else
                        {
                            // No stored path, so a default under ProgramData is proposed. " Ver4"
                            // is appended after FullName and so becomes part of the last folder
                            // name: with vvscaption Name the text reads ...\IxdeRo\Name Ver4, and
                            // TextChanged then adds the trailing backslash.
                            string path1 = new DirectoryInfo(Vars.ProgramData + "\\IxdeRo\\"+ Vars.vvscaption).FullName+ " Ver4"; 
                          txt_path.Text= path1;
                        }
    #endregion

            // Rows are rebuilt unticked on each load, in acadList order, with the first string of
            // each entry as display text; the saved indices rely on that order.
            chklbx.Items.Clear();
            if (Vars.acadList != null)
            {
                foreach (String[] acadListitem in Vars.acadList)
                {
                    ListViewitemClass item = new ListViewitemClass();
                    item.checkedsts = false;                    
                    item.contentText = acadListitem[0];
                    chklbx.Items.Add(item);
                }


            }

            // Reapplies ticks saved as row positions by Unloaded or CheckBox_Checked.
            // Vars.checkedIndex must not be null, and each index must be below the row count, so
            // acadList has to keep its order and length between visits.
            if (Vars.checkedIndex.Count > 0)
            {
                foreach (int index in Vars.checkedIndex)
                {
                    ListViewitemClass itemlast = (ListViewitemClass)chklbx.Items[index];
                    itemlast.checkedsts = true;
                }

            }

        }
        

      


        /// <summary>
        /// Saves page state into Vars when the user leaves, for UserControl_Loaded to restore. In
        /// repair mode the saved indices stay as they were.
        /// </summary>
        public void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
          
            if (txt_path.Text != "")
                    Vars.IxdeRopath = txt_path.Text;                
            else
                 Vars.IxdeRopath = "";

            //////LAST INDEX
            if (Vars.IsRepairMode!= InstallMode.Repair)
            {
                
                Vars.checkedIndex = new ArrayList();
                for (int i = 0; i < chklbx.Items.Count; i++)
                {
                    ListViewitemClass chk = (ListViewitemClass)chklbx.Items[i];
                    if (chk.checkedsts)
                    {
                        Vars.checkedIndex.Add(i);
                    }


                }
            }
        
        
        }





        /// <summary>
        /// Accepts a drive letter with colon or a leading backslash, then either a lone backslash
        /// or segments starting with a backslash and a non-backslash character. C:\ and C:\Program
        /// Files\App\ match; C: alone and D:\a?b fail. The tail class excludes / : * ? &lt; &gt; "
        /// | but not backslash, so deeper folders fit inside one segment.
        /// </summary>
        private bool IsValidPath(string path)
        {
            Regex driveCheck = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
            if (!driveCheck.IsMatch(path))  return false;
            else return true;
        }


        /// <summary>
        /// Unticks rows whose text differs from the sender's content, reloads the .sys file and
        /// sets the path controls. The final part, which saves the selection and gates Next, runs
        /// whether or not the sender is checked.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rd = (RadioButton)sender;
            if (rd.IsChecked == true)
            {
                for (int i = 0; i < chklbx.Items.Count; i++)
                {
                    ListViewitemClass chk = (ListViewitemClass)chklbx.Items[i];
                    if (rd.Content != chk.contentText)
                        chk.checkedsts = false;
                }
            


            #region on selection of IxdeRo check path
            // Reads the .sys file in the folder now held in Vars.IxdeRopath. A failure only shows
            // a message box with the error and stack trace, and the method carries on.
            try
            {
                RegisterBL tranObj2 = new RegisterBL();               
                tranObj2.DeSerialise(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Class.TranferLicBL.DeSerialise " + ex.Message +" "+ex.StackTrace);
            }

            // The three blocks below run in order, and each may override the one before. Trace:
            // registered, a CAD other than CADProgram chosen, no earlier path and no Install
            // value. The first block makes the box read-only and disables Browse, the second
            // changes nothing, and the third unlocks both.
            Vars.RegisteredProductName = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram");
            Vars.AlreadyRegistered = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
            if ((string)rd.Content != Vars.RegisteredProductName)
	        {
                if (Vars.AlreadyRegistered == "true")
                {
		            txt_path.IsReadOnly=true;
                    btn_Browse.IsEnabled = false;
                }
                else
                {
                    txt_path.IsReadOnly=false;
                    btn_Browse.IsEnabled = true;

                }
	        }
	        else
	        {
                    txt_path.IsReadOnly=false;
                    btn_Browse.IsEnabled = true;
            }


            // Same presence check as on load: a missing uninstall key or Install value unlocks the
            // path controls at the end, overriding the registration checks above.
            string softwarekey = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";

            RegistryKey rk = Registry.LocalMachine.OpenSubKey(softwarekey);
            String Reg2 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");
            if (Vars.AlreadyRegistered != null && Vars.AlreadyRegistered.ToLower() == "true")
            {
                if (Vars.UnInstalledIxdeRoPath != null && Vars.UnInstalledIxdeRoPath != String.Empty)
                {
                    btn_Browse.IsEnabled = false;
                    txt_path.IsEnabled = false;
                }
            }
            else
            {
                txt_path.IsReadOnly=false;
                btn_Browse.IsEnabled = true;
                txt_path.IsEnabled = true;
            }

            if (rk == null || Reg2 == null)
            {
                txt_path.IsReadOnly=false;
                btn_Browse.IsEnabled = true;
                txt_path.IsEnabled = true;
            }
            if (rk != null)
                rk.Close();

            #endregion


        }

            // Same rebuild as in Unloaded, so the saved selection is current before Next is gated.
            if (Vars.IsRepairMode !=InstallMode.Repair)
            {
             
                Vars.checkedIndex = new ArrayList();
                for (int i = 0; i < chklbx.Items.Count; i++)
                {
                    ListViewitemClass chk = (ListViewitemClass)chklbx.Items[i];
                    if (chk.checkedsts)
                    {
                        Vars.checkedIndex.Add(i);
                    }


                }
            }

            if (Vars.checkedIndex.Count != 0)
            {


                #region check for CAD Process

                // ProcessName has no .exe extension and is lowered before comparing, so a running
                // acadlt process in any letter case triggers showRetry.
                System.Diagnostics.Process[] localByName = Process.GetProcesses().Where(p => p.ProcessName.ToLower() == "acadlt").ToArray();
                if (localByName.Length > 0)
                {
                    MainWindow.getInstance().showRetry();
                }

                #endregion
             
                
                // Reached whether or not showRetry was called; the path text is copied to
                // Vars.IxdeRopath only in this branch.
                MainWindow_btn_Next.IsEnabled = true;
                Vars.IxdeRopath = txt_path.Text.ToString();
            }
            else
                MainWindow_btn_Next.IsEnabled = false;




        }

        /// <summary>
        /// Forces exactly one trailing backslash and collapses doubled ones, except a leading
        /// pair. Setting Text here raises TextChanged again. The second pass finds nothing to
        /// change and sets nothing, so the recursion stops.
        /// </summary>
        private void txt_path_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Worked case: \\srv\share starts with two backslashes, so prefix is one backslash.
            // Replace gives \srv\share, the prefix restores \\srv\share, and the trailing
            // backslash makes \\srv\share\. An empty box becomes a single backslash.
            string prefix = txt_path.Text.StartsWith("\\\\") ? "\\" : "";
            string newText = prefix + txt_path.Text.Replace("\\\\", "\\");
            if (!newText.EndsWith("\\"))
                newText = newText + "\\";
            if (txt_path.Text != newText)
            {
                // Setting Text moves the caret, so its old position is restored, clamped because
                // collapsing backslashes can shorten the text.
                int caret = txt_path.CaretIndex;
                txt_path.Text = newText;
                txt_path.CaretIndex = Math.Min(caret, newText.Length);
            }

            // Runs on every change, including the nested one, so Vars.IxdeRopath follows the box.
            Vars.IxdeRopath = txt_path.Text.ToString();
        }
    }


    /// <summary>
    /// Row model for chklbx. Setting checkedsts raises PropertyChanged every time, even with the
    /// same value, which lets ticks set from code show in the list. contentText raises nothing, so
    /// changes to it after binding go unannounced.
    /// </summary>
    public class ListViewitemClass : INotifyPropertyChanged
    {

        private bool chk;
        public bool checkedsts
        {
            get
            {
                return chk;
            }
            set
            {
                chk = value;
                ReportChange("checkedsts");
            }
        }



        public string contentText { get; set; }



        
        #region INotifyPropertyChanged

        /// <summary>
        /// PropertyChanged is null while nothing is subscribed, so the check avoids invoking a
        /// missing handler.
        /// </summary>
        private void ReportChange(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

    }

}
