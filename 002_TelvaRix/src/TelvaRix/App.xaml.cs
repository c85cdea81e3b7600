/*
 * Controls application startup. It first installs handlers for unhandled exceptions. A process
 * without administrator rights writes the current Windows user name to a file under ProgramData,
 * relaunches itself elevated with the same arguments and exits. The elevated process calls
 * CheckAlreadyInstalled, which looks in the machine's Uninstall registry key for the current
 * version and then for earlier ones. With no UnstLogPath found, Vars.showlicterms becomes true and
 * MainWindow opens; otherwise UnInstallWindow opens.
 */
using TelvaRix.Class;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Windows;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // The setup runs alone, as downloaded or as the installed TelvaRix.exe.
            AppDomain.CurrentDomain.AssemblyResolve += LoadAssembly.resolveDordeZa;
        }

        /// <summary>
        /// The AppDomain event sees exceptions from any thread, while the dispatcher event sees
        /// only those raised on the UI thread.
        /// </summary>
        void SetupExceptionHandling()
        {
            AppDomain.CurrentDomain.UnhandledException +=
                (s, e) => HandleUnhandledException((Exception)e.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");
            DispatcherUnhandledException +=
                (s, e) => HandleUnhandledException(e.Exception, "Application.Current.DispatcherUnhandledException");
        }
        void HandleUnhandledException(Exception exception, string source)
        {
            var message = $"Unhandled exception ({source})";
            message = string.Format("{0} {1}", message, exception.Message);
            LogBL.WriteLog(exception.Message + " " + exception.StackTrace);
            // When getInstance returns null, the message falls back to a plain message box.
            if (UnInstallWindow.getInstance() != null)
                UnInstallWindow.getInstance().EnvironmentExit(message);
            else MessageBox.Show(message);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            SetupExceptionHandling();
            try
            {
                if (!IsRunAsAdmin())
                {
                    // The name is recorded before elevation because the elevated process can run
                    // under a different administrator account, where WindowsIdentity would no
                    // longer give the user who started the program.
                    System.IO.FileInfo filegrndir2 = new System.IO.FileInfo(Vars.ProgramData + "\\IxdeRo\\IxdeRo EL LT Ver4\\UserName.txt");
                    // File.WriteAllText does not create folders, so the directory must exist
                    // first.
                    if (!filegrndir2.Directory.Exists)
                    {
                        filegrndir2.Directory.Create();
                    }
                    System.IO.File.WriteAllText(filegrndir2.FullName, WindowsIdentity.GetCurrent().Name.ToString());
                    Elevate();
                    // The process exits whatever Elevate returns, so declining the elevation
                    // prompt ends the program.
                    Environment.Exit(0);
                }
            }
            catch (Exception exc)
            {
                LogBL.WriteLog(exc.Message + " " + exc.StackTrace);
                MessageBox.Show("Error starting application " + exc.Message);
                Environment.Exit(1);
            }
            CheckAlreadyInstalled();
            if (Vars.showlicterms)
            {
                MainWindow = new MainWindow();

            }
            else
            {
                MainWindow = new UnInstallWindow();
            }
            MainWindow.Show();
        }

        internal static bool IsRunAsAdmin()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Argument 0 from GetCommandLineArgs is the program itself and is dropped; the rest are
        /// quoted where needed and joined with spaces. The runas verb with UseShellExecute requests elevation.
        /// Process.Start throws when the prompt is refused or the launch fails, and that gives
        /// false.
        /// </summary>
        private bool Elevate()
        {
            List<string> parameters = Environment.GetCommandLineArgs().ToList();
            parameters.RemoveAt(0);

            var startInfo = new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = true,
                WorkingDirectory = Environment.CurrentDirectory,
                FileName = System.Windows.Forms.Application.ExecutablePath,
                Arguments = string.Join(" ", parameters.Select(QuoteArgument).ToArray()),
                Verb = "runas"
            };

            try
            {
                System.Diagnostics.Process.Start(startInfo);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string QuoteArgument(string arg)
        {
            if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0) return arg;
            var sb = new System.Text.StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in arg)
            {
                if (c == '\\') { backslashes++; continue; }
                if (c == '"') sb.Append('\\', backslashes * 2 + 1);
                else sb.Append('\\', backslashes);
                sb.Append(c);
                backslashes = 0;
            }
            sb.Append('\\', backslashes * 2);
            return sb.Append('"').ToString();
        }

        private void CheckAlreadyInstalled()
        {
            // Both flags are reset first so that each call decides from scratch.
            Vars.isElevated = false;
            Vars.showlicterms = false;
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                Vars.isElevated = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("Error isElevated " + exc.Message + " " + exc.StackTrace);
            }
            string key2 = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            string key3 = null;

            try
            {
                // Looks up SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\ followed by the
                // current version name, and reads its UnstLogPath value.
                key3 = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, key2 + "\\" + Vars.vvsdirektVersion, "UnstLogPath");
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("Error UnstLogPath " + exc.Message + " " + exc.StackTrace);
            }

            if (key3 == null)
            {
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try
                    {
                        // Example: if the current entry is missing but vvsdirektVersionPrevious[1]
                        // has UnstLogPath, the loop stops at i = 1 and the product counts as
                        // installed.
                        key3 = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, key2 + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                        if (key3 != null)
                        {
                            break;
                        }
                    }
                    catch (Exception exc)
                    {
                        System.Windows.Forms.MessageBox.Show("Error UnstLogPath " + exc.Message + " " + exc.StackTrace);
                    }
                }
            }

            bool alreadyInstalled = false;
            if (key3 != null)
            {
                alreadyInstalled = true;
            }
            try
            {
                // Only an elevated process that found no install entry opens the first-time
                // MainWindow. Every other case opens UnInstallWindow.
                if (Vars.isElevated && !alreadyInstalled)
                {
                    Vars.showlicterms = true;
                }
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("Error if (isElevated && !alreadyInstalled) " + exc.Message + " " + exc.StackTrace);
            }
        }

    }

}
