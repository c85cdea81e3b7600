/*
 * A settings panel whose public controls hold text, line-number, scale-factor and drawing-mode
 * values. Each scale factor has a text box that holds the value and a preset combo box at nearly
 * the same spot whose last entry, "?", opens frmNewDialog for a custom number. Choosing a preset
 * copies it into the text box. A custom value that frmMain.IsValidNumber accepts is written to the
 * text box, and if it is not a preset, a label beside the combo shows it. Checking EKOPPLA copies
 * values between keys in frmMain's shared savedata and data maps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using iutility;

namespace DordeZa {
    public class ELText : UserControl {
        private Label label26;
        private Label label18;
        private Label label17;
        public GroupBox grouptext;
        public AcColorComboBox ECOLTXTL;
        public ComboBox ETEXTSTYLE;
        public ComboBox ETEXTHOJD;
        public GroupBox groupnummer;
        public TextBox ELENDNINGNUMMER;
        private Label label2;
        private AcColorComboBox ECOLTXT;
        private Label label9;
        public GroupBox groupscf;
        public TextBox ELTSCALEFACTOR;
        public TextBox ESCALEFACTOR;
        private Label label20;
        private Label label19;
        public CheckBox EKOPPLA;
        private GroupBox groupBox2;
        public RadioButton ritningmedPLine;
        public RadioButton ritningmedLine;
        /// <summary>
        /// The two question labels stay hidden unless a custom value that is not a preset is in
        /// use; they then read "= value".
        /// </summary>
        public Label lblSFQuestion;
        public Label lblLTSQuestion;
        public ComboBox ESCALEFACTOROLD;
        public ComboBox ELTSCALEFACTOROLD;
        public CustomText customText1;
        private IContainer components = null;

        public ELText() {
            InitializeComponent();
        }
        /// <summary>
        /// Only checking acts; unchecking leaves the maps as they are. Every key starting with
        /// "LayColD" gets the value stored under the same key with "LayColD" replaced by "LayCol".
        /// </summary>
        private void EKOPPLA_CheckedChanged(object sender, EventArgs e) {
            if (EKOPPLA.Checked) {
                this.Cursor = Cursors.WaitCursor;
                // Each savedata entry value is cast to iutility.DataMap, so every stored value
                // must be one.
                foreach (System.Collections.DictionaryEntry entry in frmMain.getInstance().savedata) {
                    iutility.DataMap map = (iutility.DataMap)entry.Value;
                    foreach (string key in map.Keys) {
                        if (key.StartsWith("LayColD")) {
                            map[key] = map[key.Replace("LayColD", "LayCol")];
                        }
                    }
                }

                // The same copy is applied to the current data map as well as to the saved ones.
                foreach (string key in frmMain.getInstance().data.Keys) {
                    if (key.StartsWith("LayColD")) {
                        frmMain.getInstance().data[key] = frmMain.getInstance().data[key.Replace("LayColD", "LayCol")];
                    }
                }

                this.Cursor = Cursors.Arrow;
            }
        }
        private void ELTSCALEFACTOR_TextChanged(object sender, EventArgs e) {

        }
        private void groupnummer_Enter(object sender, EventArgs e) {

        }
        private void ELTSCALEFACTOR_SelectedIndexChanged(object sender, EventArgs e) {
            // While GblVal.Manual is set, a selection change leaves the text box and the label
            // untouched.
            if (GblVal.Manual)
                return;
            if (ELTSCALEFACTOROLD.Text == "?") {
                string txt = string.Empty;
                // Trailing zeros are stripped only when there is a dot, so "2.50" becomes "2.5"
                // and "3.00" becomes "3", while "100" stays "100".
                if (ELTSCALEFACTOR.Text.Contains(".")) txt = ELTSCALEFACTOR.Text.Trim().TrimEnd(new char[] { '0' }).TrimEnd(new char[] { '.' });
                else txt = ELTSCALEFACTOR.Text.Trim();
                using (frmNewDialog dlg = new frmNewDialog(txt)) {
                    dlg.TopMost = true;
                    dlg.lblLTSCALE.Text = "Linjetypskalan";
                    DialogResult result = dlg.ShowDialog();
                    if (result == DialogResult.OK) {
                        // An invalid number or a cancelled dialog leaves the text box and the
                        // combo unchanged.
                        if (frmMain.IsValidNumber("ELTSCALEFACTOR", dlg.txtLTSCALE.Text)) {
                            ELTSCALEFACTOR.Text = dlg.txtLTSCALE.Text;
                            // The match is on the exact string, so "20" selects the preset, while
                            // "20.0" keeps "?" and shows "= 20.0".
                            if (!ELTSCALEFACTOROLD.Items.Contains(dlg.txtLTSCALE.Text)) {
                                ELTSCALEFACTOROLD.Text = "?";
                                lblLTSQuestion.Text = "= " + dlg.txtLTSCALE.Text;
                                lblLTSQuestion.Visible = true;
                            }
                            else {
                                // This changes the selection, so the handler runs again, takes the
                                // else branch, copies the same value and hides the label.
                                ELTSCALEFACTOROLD.Text = dlg.txtLTSCALE.Text;
                                lblLTSQuestion.Visible = false;
                            }
                        }
                    }
                }
            }
            else {
                // Picking a preset overwrites any custom value and hides its label.
                ELTSCALEFACTOR.Text = ELTSCALEFACTOROLD.Text;
                lblLTSQuestion.Visible = false;
            }
            
        }
        /// <summary>
        /// Same flow as the linetype handler, but for ESCALEFACTOR with its presets and
        /// lblSFQuestion.
        /// </summary>
        private void ESCALEFACTOR_SelectedIndexChanged(object sender, EventArgs e) {
            if (GblVal.Manual)
                return;
            if (ESCALEFACTOROLD.Text == "?") {
                string txt = string.Empty;
                if (ESCALEFACTOR.Text.Contains(".")) txt = ESCALEFACTOR.Text.Trim().TrimEnd(new char[] { '0' }).TrimEnd(new char[] { '.' });
                else txt = ESCALEFACTOR.Text.Trim();
                using (frmNewDialog dlg = new frmNewDialog(txt)) {
                    dlg.TopMost = true;
                    dlg.lblLTSCALE.Text = "Överordnad skalfaktor";
                    DialogResult result = dlg.ShowDialog();
                    if (result == DialogResult.OK) {
                        if (frmMain.IsValidNumber("ESCALEFACTOR", dlg.txtLTSCALE.Text)) {
                            ESCALEFACTOR.Text = dlg.txtLTSCALE.Text;
                            if (!ESCALEFACTOROLD.Items.Contains(dlg.txtLTSCALE.Text)) {
                                ESCALEFACTOROLD.Text = "?";
                                lblSFQuestion.Text = "= " + dlg.txtLTSCALE.Text;
                                lblSFQuestion.Visible = true;
                            }
                            else {
                                ESCALEFACTOROLD.Text = dlg.txtLTSCALE.Text;
                                lblSFQuestion.Visible = false;
                            }
                        }
                    }
                }
            }
            else {
                ESCALEFACTOR.Text = ESCALEFACTOROLD.Text;
                lblSFQuestion.Visible = false;
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each preset combo is wired to its SelectedIndexChanged handler here; the text boxes have
        /// no handler that changes the values.
        /// </summary>
        private void InitializeComponent() {
            grouptext = new System.Windows.Forms.GroupBox();
            ECOLTXT = new DordeZa.AcColorComboBox();
            label9 = new System.Windows.Forms.Label();
            ECOLTXTL = new DordeZa.AcColorComboBox();
            label26 = new System.Windows.Forms.Label();
            ETEXTSTYLE = new System.Windows.Forms.ComboBox();
            label18 = new System.Windows.Forms.Label();
            ETEXTHOJD = new System.Windows.Forms.ComboBox();
            label17 = new System.Windows.Forms.Label();
            groupnummer = new System.Windows.Forms.GroupBox();
            ELENDNINGNUMMER = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            groupscf = new System.Windows.Forms.GroupBox();
            lblSFQuestion = new System.Windows.Forms.Label();
            lblLTSQuestion = new System.Windows.Forms.Label();
            ESCALEFACTOROLD = new System.Windows.Forms.ComboBox();
            ELTSCALEFACTOROLD = new System.Windows.Forms.ComboBox();
            EKOPPLA = new System.Windows.Forms.CheckBox();
            ELTSCALEFACTOR = new System.Windows.Forms.TextBox();
            ESCALEFACTOR = new System.Windows.Forms.TextBox();
            label20 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            ritningmedPLine = new System.Windows.Forms.RadioButton();
            ritningmedLine = new System.Windows.Forms.RadioButton();
            customText1 = new DordeZa.CustomText();
            grouptext.SuspendLayout();
            groupnummer.SuspendLayout();
            groupscf.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // grouptext
            // 
            grouptext.Controls.Add(ECOLTXT);
            grouptext.Controls.Add(label9);
            grouptext.Controls.Add(ECOLTXTL);
            grouptext.Controls.Add(label26);
            grouptext.Controls.Add(ETEXTSTYLE);
            grouptext.Controls.Add(label18);
            grouptext.Controls.Add(ETEXTHOJD);
            grouptext.Controls.Add(label17);
            grouptext.Location = new System.Drawing.Point(3, 3);
            grouptext.Name = "grouptext";
            grouptext.Size = new System.Drawing.Size(373, 151);
            grouptext.TabIndex = 0;
            grouptext.TabStop = false;
            // 
            // ECOLTXT
            // 
            ECOLTXT.ColorIndex = ((short)(0));
            ECOLTXT.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            ECOLTXT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ECOLTXT.FormattingEnabled = true;
            ECOLTXT.Location = new System.Drawing.Point(161, 87);
            ECOLTXT.Name = "ECOLTXT";
            ECOLTXT.Size = new System.Drawing.Size(148, 21);
            ECOLTXT.TabIndex = 3;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 91);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(46, 13);
            label9.TabIndex = 6;
            label9.Text = "Textfärg";
            // 
            // ECOLTXTL
            // 
            ECOLTXTL.ColorIndex = ((short)(0));
            ECOLTXTL.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            ECOLTXTL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ECOLTXTL.Location = new System.Drawing.Point(161, 120);
            ECOLTXTL.Name = "ECOLTXTL";
            ECOLTXTL.Size = new System.Drawing.Size(148, 21);
            ECOLTXTL.TabIndex = 4;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point(6, 124);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(120, 13);
            label26.TabIndex = 4;
            label26.Text = "Färg för hänvisningslinje";
            // 
            // ETEXTSTYLE
            // 
            ETEXTSTYLE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ETEXTSTYLE.FormattingEnabled = true;
            ETEXTSTYLE.Items.AddRange(new object[] {
            "Standard",
            "Arial",
            "Isocp",
            "Isocp2"});
            ETEXTSTYLE.Location = new System.Drawing.Point(161, 54);
            ETEXTSTYLE.Name = "ETEXTSTYLE";
            ETEXTSTYLE.Size = new System.Drawing.Size(148, 21);
            ETEXTSTYLE.TabIndex = 2;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(6, 58);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(40, 13);
            label18.TabIndex = 2;
            label18.Text = "Textstil";
            // 
            // ETEXTHOJD
            // 
            ETEXTHOJD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ETEXTHOJD.FormattingEnabled = true;
            ETEXTHOJD.Items.AddRange(new object[] {
            "Texthöjd 1,8 mm",
            "Texthöjd 2,5 mm",
            "Texthöjd 3,0 mm",
            "Texthöjd 3,5 mm",
            "Texthöjd 5,0 mm",
            "Texthöjd 7,0 mm",
            "Texthöjd 10,0 mm"});
            ETEXTHOJD.Location = new System.Drawing.Point(161, 19);
            ETEXTHOJD.Name = "ETEXTHOJD";
            ETEXTHOJD.Size = new System.Drawing.Size(148, 21);
            ETEXTHOJD.TabIndex = 1;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(6, 23);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(72, 13);
            label17.TabIndex = 2;
            label17.Text = "Ange texthöjd";
            // 
            // groupnummer
            // 
            groupnummer.Controls.Add(ELENDNINGNUMMER);
            groupnummer.Controls.Add(label2);
            groupnummer.Location = new System.Drawing.Point(3, 167);
            groupnummer.Name = "groupnummer";
            groupnummer.Size = new System.Drawing.Size(373, 55);
            groupnummer.TabIndex = 5;
            groupnummer.TabStop = false;
            groupnummer.Enter += new System.EventHandler(groupnummer_Enter);
            // 
            // ELENDNINGNUMMER
            // 
            ELENDNINGNUMMER.Location = new System.Drawing.Point(161, 19);
            ELENDNINGNUMMER.Name = "ELENDNINGNUMMER";
            ELENDNINGNUMMER.Size = new System.Drawing.Size(148, 20);
            ELENDNINGNUMMER.TabIndex = 6;
            ELENDNINGNUMMER.Tag = "number";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(14, 24);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(133, 13);
            label2.TabIndex = 3;
            label2.Text = "Brytlängd lednings nummer";
            // 
            // groupscf
            // 
            groupscf.Controls.Add(lblSFQuestion);
            groupscf.Controls.Add(lblLTSQuestion);
            groupscf.Controls.Add(ESCALEFACTOROLD);
            groupscf.Controls.Add(ELTSCALEFACTOROLD);
            groupscf.Controls.Add(EKOPPLA);
            groupscf.Controls.Add(ELTSCALEFACTOR);
            groupscf.Controls.Add(ESCALEFACTOR);
            groupscf.Controls.Add(label20);
            groupscf.Controls.Add(label19);
            groupscf.Location = new System.Drawing.Point(3, 226);
            groupscf.Name = "groupscf";
            groupscf.Size = new System.Drawing.Size(373, 121);
            groupscf.TabIndex = 7;
            groupscf.TabStop = false;
            // 
            // lblSFQuestion
            // 
            lblSFQuestion.AutoSize = true;
            lblSFQuestion.Location = new System.Drawing.Point(316, 53);
            lblSFQuestion.Name = "lblSFQuestion";
            lblSFQuestion.Size = new System.Drawing.Size(35, 13);
            lblSFQuestion.TabIndex = 13;
            lblSFQuestion.Text = "label1";
            lblSFQuestion.Visible = false;
            // 
            // lblLTSQuestion
            // 
            lblLTSQuestion.AutoSize = true;
            lblLTSQuestion.Location = new System.Drawing.Point(316, 22);
            lblLTSQuestion.Name = "lblLTSQuestion";
            lblLTSQuestion.Size = new System.Drawing.Size(35, 13);
            lblLTSQuestion.TabIndex = 14;
            lblLTSQuestion.Text = "label1";
            lblLTSQuestion.Visible = false;
            // 
            // ESCALEFACTOROLD
            // 
            ESCALEFACTOROLD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ESCALEFACTOROLD.FormattingEnabled = true;
            ESCALEFACTOROLD.Items.AddRange(new object[] {
            "0.25",
            "0.5",
            "0.75",
            "1",
            "1.25",
            "1.5",
            "2",
            "2.5",
            "3",
            "3.5",
            "4",
            "4.5",
            "5",
            "?"});
            ESCALEFACTOROLD.Location = new System.Drawing.Point(215, 49);
            ESCALEFACTOROLD.Name = "ESCALEFACTOROLD";
            ESCALEFACTOROLD.Size = new System.Drawing.Size(94, 21);
            ESCALEFACTOROLD.TabIndex = 11;
            ESCALEFACTOROLD.SelectedIndexChanged += new System.EventHandler(ESCALEFACTOR_SelectedIndexChanged);
            // 
            // ELTSCALEFACTOROLD
            // 
            ELTSCALEFACTOROLD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ELTSCALEFACTOROLD.FormattingEnabled = true;
            ELTSCALEFACTOROLD.Items.AddRange(new object[] {
            "1",
            "2",
            "5",
            "10",
            "20",
            "30",
            "40",
            "50",
            "60",
            "70",
            "75",
            "80",
            "90",
            "100",
            "150",
            "200",
            "250",
            "300",
            "400",
            "500",
            "?"});
            ELTSCALEFACTOROLD.Location = new System.Drawing.Point(215, 18);
            ELTSCALEFACTOROLD.Name = "ELTSCALEFACTOROLD";
            ELTSCALEFACTOROLD.Size = new System.Drawing.Size(94, 21);
            ELTSCALEFACTOROLD.TabIndex = 12;
            ELTSCALEFACTOROLD.SelectedIndexChanged += new System.EventHandler(ELTSCALEFACTOR_SelectedIndexChanged);
            // 
            // EKOPPLA
            // 
            EKOPPLA.AutoSize = true;
            EKOPPLA.Location = new System.Drawing.Point(18, 86);
            EKOPPLA.Name = "EKOPPLA";
            EKOPPLA.Size = new System.Drawing.Size(173, 17);
            EKOPPLA.TabIndex = 10;
            EKOPPLA.Text = "Samma Systemfärg/Symbolfärg";
            EKOPPLA.UseVisualStyleBackColor = true;
            EKOPPLA.CheckedChanged += new System.EventHandler(EKOPPLA_CheckedChanged);
            // 
            // ELTSCALEFACTOR
            // 
            ELTSCALEFACTOR.Location = new System.Drawing.Point(215, 19);
            ELTSCALEFACTOR.Name = "ELTSCALEFACTOR";
            ELTSCALEFACTOR.Size = new System.Drawing.Size(94, 20);
            ELTSCALEFACTOR.TabIndex = 8;
            ELTSCALEFACTOR.Tag = "number";
            ELTSCALEFACTOR.TextChanged += new System.EventHandler(ELTSCALEFACTOR_TextChanged);
            // 
            // ESCALEFACTOR
            // 
            ESCALEFACTOR.Location = new System.Drawing.Point(215, 49);
            ESCALEFACTOR.Name = "ESCALEFACTOR";
            ESCALEFACTOR.Size = new System.Drawing.Size(94, 20);
            ESCALEFACTOR.TabIndex = 9;
            ESCALEFACTOR.Tag = "number";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point(14, 23);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(179, 13);
            label20.TabIndex = 3;
            label20.Text = "Skalfaktor för symboler och linjetyper";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point(14, 56);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(171, 13);
            label19.TabIndex = 3;
            label19.Text = "Överordnad skalfaktor för symboler";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(ritningmedPLine);
            groupBox2.Controls.Add(ritningmedLine);
            groupBox2.Location = new System.Drawing.Point(3, 356);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(372, 65);
            groupBox2.TabIndex = 12;
            groupBox2.TabStop = false;
            groupBox2.Text = "Ledning ritas med";
            // 
            // ritningmedPLine
            // 
            ritningmedPLine.AutoSize = true;
            ritningmedPLine.Location = new System.Drawing.Point(5, 42);
            ritningmedPLine.Name = "ritningmedPLine";
            ritningmedPLine.Size = new System.Drawing.Size(106, 17);
            ritningmedPLine.TabIndex = 11;
            ritningmedPLine.TabStop = true;
            ritningmedPLine.Text = "ritning med PLine";
            ritningmedPLine.UseVisualStyleBackColor = true;
            // 
            // ritningmedLine
            // 
            ritningmedLine.AutoSize = true;
            ritningmedLine.Location = new System.Drawing.Point(6, 19);
            ritningmedLine.Name = "ritningmedLine";
            ritningmedLine.Size = new System.Drawing.Size(99, 17);
            ritningmedLine.TabIndex = 10;
            ritningmedLine.TabStop = true;
            ritningmedLine.Text = "ritning med Line";
            ritningmedLine.UseVisualStyleBackColor = true;
            // 
            // customText1
            // 
            customText1.AutoSize = true;
            customText1.CCBItems = null;
            customText1.CCBSelectedItems = null;
            customText1.Location = new System.Drawing.Point(379, -2);
            customText1.Name = "customText1";
            customText1.Size = new System.Drawing.Size(238, 376);
            customText1.TabIndex = 13;
            // 
            // ELText
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(customText1);
            Controls.Add(groupBox2);
            Controls.Add(groupscf);
            Controls.Add(groupnummer);
            Controls.Add(grouptext);
            Name = "ELText";
            Size = new System.Drawing.Size(632, 459);
            grouptext.ResumeLayout(false);
            grouptext.PerformLayout();
            groupnummer.ResumeLayout(false);
            groupnummer.PerformLayout();
            groupscf.ResumeLayout(false);
            groupscf.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
