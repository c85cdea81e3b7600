/*
 * Shows the page used when no CAD program is found: on load it puts a fixed Swedish notice into
 * lblNoAutoCAD. The notice explains that the application is an add-on needing a CAD program, where
 * to read about supported ones, and to rerun the installer afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_NoAutoCAD.xaml
    /// </summary>
    public partial class UI_NoAutoCAD : UserControl
    {
        public UI_NoAutoCAD()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Set in code on each load, replacing any text given in the markup; \n\n separates
            // paragraphs.
            lblNoAutoCAD.Text = "Samtliga IxdeRo´s program är tilläggsfunktioner till ett CAD program. Så kalla Applikation\n\n (På samma sätt som Office paketet måste ha Windows för att kunna fungera).\n\nAnledningen till den avbrutna installationen är att det saknas ett CAD program som IxdeRo applikationen kan kopplas till på denna dator.\n\nDe CAD program som IxdeRo har installationsstöd för kan ni läsa om på www.vendor.example\n\nPå www.vendor.example/Program finns flera alternativa CAD program att ladda ner och installera.\n\nEfter installation av ett giltigt CAD program. Starta installationen av IxdeRo igen.\n\nAutoCAD och AutoCAD LT laddas ned direkt från Autodesk´s hemsida.\n\nÖnskar ni hjälp med installation Kontakta support\n\nTele +46 8 000000.\n\nMvh.IxdeRo";
        }
    }
}
