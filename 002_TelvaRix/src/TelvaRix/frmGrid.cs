/*
 * The admin view of the licence values (Ctrl+1 and the admin login in the maintenance window): the
 * values under HKCU\regKey, the appSettings of the LT.config and the fields of the .sys file, one
 * row each. It only shows them: writing licence values from here would pass the licence checks.
 * The buttons answer Ignore (back to the window), Retry (repair) or Cancel (exit).
 */
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace DordeZa
{
    public class frmGrid : Form
    {
        public string regKey, configfile, sysfile;
        DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public frmGrid()
        {
            Text = GblVal.productcaption + " licens";
            ClientSize = new System.Drawing.Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;
            grid.Columns.Add("store", "Källa");
            grid.Columns.Add("name", "Namn");
            grid.Columns.Add("value", "Värde");
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(new Button { Text = "Avsluta", DialogResult = DialogResult.Cancel, Width = 100 });
            buttons.Controls.Add(new Button { Text = "Reparera", DialogResult = DialogResult.Retry, Width = 100 });
            buttons.Controls.Add(new Button { Text = "Tillbaka", DialogResult = DialogResult.Ignore, Width = 100 });
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        public void frmGridLoad()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(regKey);
            if (key != null)
                foreach (string name in key.GetValueNames())
                    grid.Rows.Add("HKCU", name, key.GetValue(name));
            if (System.IO.File.Exists(configfile))
            {
                var doc = new XmlDocument();
                doc.Load(configfile);
                foreach (XmlNode add in doc.GetElementsByTagName("add"))
                    grid.Rows.Add("LT.config", add.Attributes["key"].Value, add.Attributes["value"].Value);
            }
            IxdeRoRegistry sys = GblVal.DeserialiseObject<IxdeRoRegistry>(sysfile);
            if (sys != null)
                foreach (var p in typeof(IxdeRoRegistry).GetProperties())
                    grid.Rows.Add(".sys", p.Name, p.GetValue(sys, null));
        }
    }
}
