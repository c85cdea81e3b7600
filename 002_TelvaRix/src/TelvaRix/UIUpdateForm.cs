/*
 * The download of an update, shown in the maintenance window's updater panel. LaunchUpdater saves
 * the manifest beside the install log and hands over its labels, its progress bar and that path;
 * OnFormLoadCall fetches the file the manifest's setup_download_link names into the install
 * folder, reports the progress through the window's Dispatcher and ends with UpdatesFinished.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;

namespace TelvaRix
{
    public class UIUpdateForm
    {
        public Label lblTitle, lblInfo, lblStatus;
        public ProgressBar progressBar1;
        public string Manifest, NewCompileDate;
        readonly Dispatcher dispatcher;

        public UIUpdateForm(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public void OnFormLoadCall()
        {
            var link = new Uri((string)XDocument.Load(Manifest).Root.Element("setup_download_link"));
            string target = Path.Combine(Path.GetDirectoryName(Manifest), Path.GetFileName(link.LocalPath));
            // lblInfo holds "{0} to version {1} from {2}" (Window_Loaded sets it).
            lblInfo.Content = string.Format(Convert.ToString(lblInfo.Content), Vars.vvscaption, NewCompileDate, link.Host);
            lblStatus.Content = "Hämtar " + link;
            var client = new WebClient();
            client.DownloadProgressChanged += (s, e) => dispatcher.BeginInvoke(new Action(() => progressBar1.Value = e.ProgressPercentage));
            client.DownloadFileCompleted += (s, e) => dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.Error != null)
                {
                    lblStatus.Content = "Nedladdningen misslyckades: " + e.Error.Message;
                    return;
                }
                lblStatus.Content = "Sparad: " + target;
                UnInstallWindow.getInstance().UpdatesFinished();
            }));
            client.DownloadFileAsync(link, target);
        }
    }
}
