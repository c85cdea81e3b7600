/*
 * Editor of the attribute texts of the 2D details. listcomponents picks the detail; its text in
 * GblVal.AplusText is a list of attribute pairs "Name,Bred;Beskrivning,Längd;", edited here one
 * pair a line. chkLine1..3 choose which text lines are written. While autocheck is set (the dialog
 * loading), a change of detail only records the new index and the check boxes are read from
 * iutility.Properties.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DordeZa
{
    public class CustomText : UserControl
    {
        public GroupBox groupBox1;
        public ComboBox listcomponents;
        public CheckBox chkLine1;
        public CheckBox chkLine2;
        public CheckBox chkLine3;
        private TextBox txtPairs;
        private Label lblPairs;
        public bool autocheck;
        private int shownIndex = -1;

        public object CCBItems { get; set; }
        public object CCBSelectedItems { get; set; }

        public CustomText()
        {
            groupBox1 = new GroupBox { Location = new System.Drawing.Point(3, 3), Size = new System.Drawing.Size(230, 368), Name = "groupBox1" };
            listcomponents = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(8, 20), Size = new System.Drawing.Size(212, 21), Name = "listcomponents" };
            lblPairs = new Label { Text = "Attribut (ett par per rad)", Location = new System.Drawing.Point(8, 50), AutoSize = true };
            txtPairs = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new System.Drawing.Point(8, 68), Size = new System.Drawing.Size(212, 200), Name = "txtPairs" };
            chkLine1 = new CheckBox { Text = "Rad 1", Location = new System.Drawing.Point(8, 276), AutoSize = true, Name = "chkLine1" };
            chkLine2 = new CheckBox { Text = "Rad 2", Location = new System.Drawing.Point(8, 300), AutoSize = true, Name = "chkLine2" };
            chkLine3 = new CheckBox { Text = "Rad 3", Location = new System.Drawing.Point(8, 324), AutoSize = true, Name = "chkLine3" };
            groupBox1.Controls.AddRange(new Control[] { listcomponents, lblPairs, txtPairs, chkLine1, chkLine2, chkLine3 });
            Controls.Add(groupBox1);
            listcomponents.SelectedIndexChanged += listcomponents_SelectedIndexChanged;
        }

        /// <summary>Shows the pairs of the selected detail.</summary>
        public void listcomponents_load()
        {
            if (autocheck)
            {
                chkLine1.Checked = iutility.Properties.chkLine1VALUE == "true";
                chkLine2.Checked = iutility.Properties.chkLine2VALUE == "true";
                chkLine3.Checked = iutility.Properties.chkLine3VALUE == "true";
            }
            shownIndex = listcomponents.SelectedIndex;
            string pairs = shownIndex < 0 ? null : (string)GblVal.AplusText[listcomponents.Items[shownIndex].ToString()];
            txtPairs.Lines = (pairs ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Writes the edited pairs back to the detail at index.</summary>
        public void saveValues(int index)
        {
            if (index < 0) return;
            GblVal.AplusText[listcomponents.Items[index].ToString()] = string.Concat(txtPairs.Lines.Where(l => l.Trim() != string.Empty).Select(l => l.Trim() + ";"));
        }

        private void listcomponents_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (autocheck) return;
            saveValues(shownIndex);
            listcomponents_load();
        }
    }
}
