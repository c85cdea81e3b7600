/*
 * The update prompt's texts. ShowUpdateDialog hands it the window's two labels, then formats
 * UpdateAvailable with the caption and Info with the new version and its date; each text is
 * written into its label when set.
 */
using System.Windows.Controls;
using System.Xml.Linq;

namespace TelvaRix.CheckForUpdate
{
    public class UpdateForm
    {
        public Label label2, lblInfo;
        public string MoreInfoLink;
        public XDocument doc;
        string updateAvailable = "En ny uppdatering av {0} finns tillgänglig.";
        string info = "Version {0} från {1}.";

        public string UpdateAvailable
        {
            get { return updateAvailable; }
            set { updateAvailable = value; label2.Content = value; }
        }

        public string Info
        {
            get { return info; }
            set { info = value; lblInfo.Content = value; }
        }
    }
}
