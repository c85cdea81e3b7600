using System.Windows.Controls;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_Progress.xaml
    /// </summary>
    public partial class UI_Progress : UserControl
    {

        /// <summary>
        /// Page without code-behind logic; content is laid out in the XAML.
        /// </summary>
        public UI_Progress()
        {
            this.InitializeComponent();
        }


    }
}
