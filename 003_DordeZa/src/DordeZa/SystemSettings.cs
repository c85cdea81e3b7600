/*
 * Builds a settings panel for one drainage system, with a single group box holding name, colour,
 * line type and width inputs. When the main form's coupling box is checked, a layer colour choice
 * is copied by index to the detail colour box, which is found by control name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using DordeZa;


namespace DordeZa
{
    /// <summary>
    /// UI for system settings.
    /// </summary>
    public class SystemSettings : UserControl
    {
        public GroupBox groupBoxbrand;
        public Label lbllinewidth15;
        public Label lbllinetyp15;
        public Label lbllagelinetyp15;
        public Label lbllinecolor15;
        public Label lblstock15;
        public Label lblname15;
        public TextBox SysName;
        public ComboBox SysLTW;
        public ComboBox SysLT;
        public ComboBox LayLT;
        public AcColorComboBox SysCol;
        public AcColorComboBox LayCol;
        public ComboBox SysLTR;
        public Label lbllinetyp16;

        public AcColorComboBox LayColD;
        public Label lbllayerdetail2;

        public AcColorComboBox LayDetD;
        public Label lbllayerdetail1;

        private System.ComponentModel.IContainer components = null;


        public SystemSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless coupling is on. The sender name "LayCol" maps to "LayColD", and the
        /// search recurses because the boxes sit inside groupBoxbrand rather than directly on this
        /// control.
        /// </summary>
        private void LayCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (frmMain.getInstance().elText1.EKOPPLA.Checked)
            {
                ComboBox LayColFocus = (ComboBox)sender;
                Control[] s = Controls.Find(LayColFocus.Name.Replace("LayCol", "LayColD"), true);
                if (s.Length > 0)
                {
                    ComboBox disc = (ComboBox)s[0];
                    // Copies the index rather than the colour, so both boxes must list colours in
                    // the same order.
                    disc.SelectedIndex = LayColFocus.SelectedIndex;
                }
            }
        }

        private void SysLTW_TextChanged(object sender, EventArgs e)
        {
        }

        private void SysLTW_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended until all child controls are added and positioned, then resumes
        /// once.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxbrand = new GroupBox();
            this.LayColD = new AcColorComboBox();
            this.lbllayerdetail2 = new Label();
            this.LayDetD = new AcColorComboBox();
            this.lbllayerdetail1 = new Label();
            this.SysLTR = new ComboBox();
            this.lbllinetyp16 = new Label();
            this.SysName = new TextBox();
            this.SysLTW = new ComboBox();
            this.SysLT = new ComboBox();
            this.LayLT = new ComboBox();
            this.SysCol = new AcColorComboBox();
            this.LayCol = new AcColorComboBox();
            this.lbllinewidth15 = new Label();
            this.lbllinetyp15 = new Label();
            this.lbllagelinetyp15 = new Label();
            this.lbllinecolor15 = new Label();
            this.lblstock15 = new Label();
            this.lblname15 = new Label();
            this.groupBoxbrand.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxbrand
            // 
            this.groupBoxbrand.Controls.Add(this.LayColD);
            this.groupBoxbrand.Controls.Add(this.lbllayerdetail2);
            this.groupBoxbrand.Controls.Add(this.LayDetD);
            this.groupBoxbrand.Controls.Add(this.lbllayerdetail1);
            this.groupBoxbrand.Controls.Add(this.SysLTR);
            this.groupBoxbrand.Controls.Add(this.lbllinetyp16);
            this.groupBoxbrand.Controls.Add(this.SysName);
            this.groupBoxbrand.Controls.Add(this.SysLTW);
            this.groupBoxbrand.Controls.Add(this.SysLT);
            this.groupBoxbrand.Controls.Add(this.LayLT);
            this.groupBoxbrand.Controls.Add(this.SysCol);
            this.groupBoxbrand.Controls.Add(this.LayCol);
            this.groupBoxbrand.Controls.Add(this.lbllinewidth15);
            this.groupBoxbrand.Controls.Add(this.lbllinetyp15);
            this.groupBoxbrand.Controls.Add(this.lbllagelinetyp15);
            this.groupBoxbrand.Controls.Add(this.lbllinecolor15);
            this.groupBoxbrand.Controls.Add(this.lblstock15);
            this.groupBoxbrand.Controls.Add(this.lblname15);
            this.groupBoxbrand.Location = new System.Drawing.Point(3, 3);
            this.groupBoxbrand.Name = "groupBoxbrand";
            this.groupBoxbrand.Size = new System.Drawing.Size(439, 282);
            this.groupBoxbrand.TabIndex = 0;
            this.groupBoxbrand.TabStop = false;
            // 
            // LayColD
            // 
            this.LayColD.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LayColD.ColorIndex = 0;
            this.LayColD.DrawMode = DrawMode.OwnerDrawFixed;
            this.LayColD.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LayColD.FormattingEnabled = true;
            this.LayColD.Location = new System.Drawing.Point(311, 235);
            this.LayColD.Name = "LayColD";
            this.LayColD.Size = new System.Drawing.Size(121, 21);
            this.LayColD.TabIndex = 9;
            // 
            // lbllayerdetail2
            // 
            this.lbllayerdetail2.AutoSize = true;
            this.lbllayerdetail2.Location = new System.Drawing.Point(16, 239);
            this.lbllayerdetail2.Name = "lbllayerdetail2";
            this.lbllayerdetail2.Size = new System.Drawing.Size(135, 13);
            this.lbllayerdetail2.TabIndex = 10;
            this.lbllayerdetail2.Text = "Avloppsystem 1 - Lagerfärg";
            // 
            // LayDetD
            // 
            this.LayDetD.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LayDetD.ColorIndex = 0;
            this.LayDetD.DrawMode = DrawMode.OwnerDrawFixed;
            this.LayDetD.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LayDetD.FormattingEnabled = true;
            this.LayDetD.Location = new System.Drawing.Point(311, 208);
            this.LayDetD.Name = "LayDetD";
            this.LayDetD.Size = new System.Drawing.Size(121, 21);
            this.LayDetD.TabIndex = 8;
            // 
            // lbllayerdetail1
            // 
            this.lbllayerdetail1.AutoSize = true;
            this.lbllayerdetail1.Location = new System.Drawing.Point(16, 212);
            this.lbllayerdetail1.Name = "lbllayerdetail1";
            this.lbllayerdetail1.Size = new System.Drawing.Size(135, 13);
            this.lbllayerdetail1.TabIndex = 8;
            this.lbllayerdetail1.Text = "Avloppsystem 1 - Lagerfärg";
            // 
            // SysLTR
            // 
            this.SysLTR.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SysLTR.FormattingEnabled = true;
            this.SysLTR.Items.AddRange(new object[] {
            "ByBlock",
            "ByLayer",
            "Continuous",
            "ACAD_ISO02W100",
            "ACAD_ISO03W100",
            "ACAD_ISO04W100",
            "ACAD_ISO05W100",
            "ACAD_ISO06W100",
            "ACAD_ISO07W100",
            "ACAD_ISO08W100",
            "ACAD_ISO09W100",
            "ACAD_ISO10W100",
            "ACAD_ISO11W100",
            "ACAD_ISO12W100",
            "ACAD_ISO13W100",
            "ACAD_ISO14W100",
            "ACAD_ISO15W100",
            "BATTING",
            "BORDER",
            "BORDER2",
            "BORDERX2",
            "CENTER",
            "CENTER2",
            "CENTERX2",
            "DASHDOT",
            "DASHDOT2",
            "DASHDOTX2",
            "DASHED",
            "DASHED2",
            "DASHEDX2",
            "DIVIDE",
            "DIVIDE2",
            "DIVIDEX2",
            "DOT",
            "DOT2",
            "DOTX2",
            "FENCELINE1",
            "FENCELINE2",
            "GAS_LINE",
            "HIDDEN",
            "HIDDEN2",
            "HIDDENX2",
            "HOT_WATER_SUPPLY",
            "JIS_02_0.7",
            "JIS_02_1.0",
            "JIS_02_1.2",
            "JIS_02_2.0",
            "JIS_02_4.0",
            "JIS_08_11",
            "JIS_08_15",
            "JIS_08_25",
            "JIS_08_37",
            "JIS_08_50",
            "JIS_09_08",
            "JIS_09_15",
            "JIS_09_29",
            "JIS_09_50",
            "PHANTOM",
            "PHANTOM2",
            "PHANTOMX2",
            "TRACKS",
            "ZIGZAG",
            "Dashed_4",
            "Dashed_KB",
            "DASHDOT1",
            "DASHDOT3",
            "DASHDOT4",
            "DASHED_2",
            "DASHED_3",
            "DASHED_1",
            "Demolish Line1",
            "BD-E",
            "BD-EI",
            "BD-EW",
            "BD-R",
            "BD-RE",
            "BD-REI",
            "BD-E120",
            "BD-E15",
            "BD-E180",
            "BD-E240",
            "BD-E30",
            "BD-E360",
            "BD-E45",
            "BD-E60",
            "BD-E90",
            "BD-EI120",
            "BD-EI15",
            "BD-EI180",
            "BD-EI240",
            "BD-EI30",
            "BD-EI360",
            "BD-EI45",
            "BD-EI60",
            "BD-EI90",
            "BD-EW120",
            "BD-EW15",
            "BD-EW180",
            "BD-EW240",
            "BD-EW30",
            "BD-EW360",
            "BD-EW45",
            "BD-EW60",
            "BD-EW90",
            "BD-R120",
            "BD-R15",
            "BD-R180",
            "BD-R240",
            "BD-R30",
            "BD-R360",
            "BD-R45",
            "BD-R60",
            "BD-R90",
            "BD-RE120",
            "BD-RE15",
            "BD-RE180",
            "BD-RE240",
            "BD-RE30",
            "BD-RE360",
            "BD-RE45",
            "BD-RE60",
            "BD-RE90",
            "BD-REI120",
            "BD-REI15",
            "BD-REI180",
            "BD-REI240",
            "BD-REI30",
            "BD-REI360",
            "BD-REI45",
            "BD-REI60",
            "BD-REI90",
            "CDLadder",
            "CDTray"});
            this.SysLTR.Location = new System.Drawing.Point(311, 154);
            this.SysLTR.Name = "SysLTR";
            this.SysLTR.Size = new System.Drawing.Size(121, 21);
            this.SysLTR.TabIndex = 6;
            this.SysLTR.Tag = "linetype";
            // 
            // lbllinetyp16
            // 
            this.lbllinetyp16.AutoSize = true;
            this.lbllinetyp16.Location = new System.Drawing.Point(15, 158);
            this.lbllinetyp16.Name = "lbllinetyp16";
            this.lbllinetyp16.Size = new System.Drawing.Size(156, 13);
            this.lbllinetyp16.TabIndex = 6;
            this.lbllinetyp16.Text = "Avloppsystem 1 - Rörets linjetyp";
            // 
            // SysName
            // 
            this.SysName.Location = new System.Drawing.Point(311, 19);
            this.SysName.Name = "SysName";
            this.SysName.Size = new System.Drawing.Size(121, 20);
            this.SysName.TabIndex = 1;
            this.SysName.Tag = "name";
            // 
            // SysLTW
            // 
            this.SysLTW.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SysLTW.FormattingEnabled = true;
            this.SysLTW.Items.AddRange(new object[] {
            "0.00",
            "0.05",
            "0.15",
            "0.20",
            "0.25",
            "10",
            "20",
            "30",
            "40",
            "50",
            "60",
            "70"});
            this.SysLTW.Location = new System.Drawing.Point(311, 181);
            this.SysLTW.Name = "SysLTW";
            this.SysLTW.Size = new System.Drawing.Size(121, 21);
            this.SysLTW.TabIndex = 7;
            this.SysLTW.Tag = "number";
            this.SysLTW.SelectedIndexChanged += new EventHandler(this.SysLTW_SelectedIndexChanged);
            this.SysLTW.TextChanged += new EventHandler(this.SysLTW_TextChanged);
            // 
            // SysLT
            // 
            this.SysLT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SysLT.FormattingEnabled = true;
            this.SysLT.Items.AddRange(new object[] {
            "ByBlock",
            "ByLayer",
            "Continuous",
            "ACAD_ISO02W100",
            "ACAD_ISO03W100",
            "ACAD_ISO04W100",
            "ACAD_ISO05W100",
            "ACAD_ISO06W100",
            "ACAD_ISO07W100",
            "ACAD_ISO08W100",
            "ACAD_ISO09W100",
            "ACAD_ISO10W100",
            "ACAD_ISO11W100",
            "ACAD_ISO12W100",
            "ACAD_ISO13W100",
            "ACAD_ISO14W100",
            "ACAD_ISO15W100",
            "BATTING",
            "BORDER",
            "BORDER2",
            "BORDERX2",
            "CENTER",
            "CENTER2",
            "CENTERX2",
            "DASHDOT",
            "DASHDOT2",
            "DASHDOTX2",
            "DASHED",
            "DASHED2",
            "DASHEDX2",
            "DIVIDE",
            "DIVIDE2",
            "DIVIDEX2",
            "DOT",
            "DOT2",
            "DOTX2",
            "FENCELINE1",
            "FENCELINE2",
            "GAS_LINE",
            "HIDDEN",
            "HIDDEN2",
            "HIDDENX2",
            "HOT_WATER_SUPPLY",
            "JIS_02_0.7",
            "JIS_02_1.0",
            "JIS_02_1.2",
            "JIS_02_2.0",
            "JIS_02_4.0",
            "JIS_08_11",
            "JIS_08_15",
            "JIS_08_25",
            "JIS_08_37",
            "JIS_08_50",
            "JIS_09_08",
            "JIS_09_15",
            "JIS_09_29",
            "JIS_09_50",
            "PHANTOM",
            "PHANTOM2",
            "PHANTOMX2",
            "TRACKS",
            "ZIGZAG",
            "Dashed_4",
            "Dashed_KB",
            "DASHDOT1",
            "DASHDOT3",
            "DASHDOT4",
            "DASHED_2",
            "DASHED_3",
            "DASHED_1",
            "Demolish Line1",
            "BD-E",
            "BD-EI",
            "BD-EW",
            "BD-R",
            "BD-RE",
            "BD-REI",
            "BD-E120",
            "BD-E15",
            "BD-E180",
            "BD-E240",
            "BD-E30",
            "BD-E360",
            "BD-E45",
            "BD-E60",
            "BD-E90",
            "BD-EI120",
            "BD-EI15",
            "BD-EI180",
            "BD-EI240",
            "BD-EI30",
            "BD-EI360",
            "BD-EI45",
            "BD-EI60",
            "BD-EI90",
            "BD-EW120",
            "BD-EW15",
            "BD-EW180",
            "BD-EW240",
            "BD-EW30",
            "BD-EW360",
            "BD-EW45",
            "BD-EW60",
            "BD-EW90",
            "BD-R120",
            "BD-R15",
            "BD-R180",
            "BD-R240",
            "BD-R30",
            "BD-R360",
            "BD-R45",
            "BD-R60",
            "BD-R90",
            "BD-RE120",
            "BD-RE15",
            "BD-RE180",
            "BD-RE240",
            "BD-RE30",
            "BD-RE360",
            "BD-RE45",
            "BD-RE60",
            "BD-RE90",
            "BD-REI120",
            "BD-REI15",
            "BD-REI180",
            "BD-REI240",
            "BD-REI30",
            "BD-REI360",
            "BD-REI45",
            "BD-REI60",
            "BD-REI90",
            "CDLadder",
            "CDTray"});
            this.SysLT.Location = new System.Drawing.Point(311, 127);
            this.SysLT.Name = "SysLT";
            this.SysLT.Size = new System.Drawing.Size(121, 21);
            this.SysLT.TabIndex = 5;
            this.SysLT.Tag = "linetype";
            // 
            // LayLT
            // 
            this.LayLT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LayLT.FormattingEnabled = true;
            this.LayLT.Items.AddRange(new object[] {
            "Continuous",
            "ACAD_ISO02W100",
            "ACAD_ISO03W100",
            "ACAD_ISO04W100",
            "ACAD_ISO05W100",
            "ACAD_ISO06W100",
            "ACAD_ISO07W100",
            "ACAD_ISO08W100",
            "ACAD_ISO09W100",
            "ACAD_ISO10W100",
            "ACAD_ISO11W100",
            "ACAD_ISO12W100",
            "ACAD_ISO13W100",
            "ACAD_ISO14W100",
            "ACAD_ISO15W100",
            "BATTING",
            "BORDER",
            "BORDER2",
            "BORDERX2",
            "CENTER",
            "CENTER2",
            "CENTERX2",
            "DASHDOT",
            "DASHDOT2",
            "DASHDOTX2",
            "DASHED",
            "DASHED2",
            "DASHEDX2",
            "DIVIDE",
            "DIVIDE2",
            "DIVIDEX2",
            "DOT",
            "DOT2",
            "DOTX2",
            "FENCELINE1",
            "FENCELINE2",
            "GAS_LINE",
            "HIDDEN",
            "HIDDEN2",
            "HIDDENX2",
            "HOT_WATER_SUPPLY",
            "JIS_02_0.7",
            "JIS_02_1.0",
            "JIS_02_1.2",
            "JIS_02_2.0",
            "JIS_02_4.0",
            "JIS_08_11",
            "JIS_08_15",
            "JIS_08_25",
            "JIS_08_37",
            "JIS_08_50",
            "JIS_09_08",
            "JIS_09_15",
            "JIS_09_29",
            "JIS_09_50",
            "PHANTOM",
            "PHANTOM2",
            "PHANTOMX2",
            "TRACKS",
            "ZIGZAG",
            "Dashed_4",
            "Dashed_KB",
            "DASHDOT1",
            "DASHDOT3",
            "DASHDOT4",
            "DASHED_2",
            "DASHED_3",
            "DASHED_1",
            "Demolish Line1",
            "BD-E",
            "BD-EI",
            "BD-EW",
            "BD-R",
            "BD-RE",
            "BD-REI",
            "BD-E120",
            "BD-E15",
            "BD-E180",
            "BD-E240",
            "BD-E30",
            "BD-E360",
            "BD-E45",
            "BD-E60",
            "BD-E90",
            "BD-EI120",
            "BD-EI15",
            "BD-EI180",
            "BD-EI240",
            "BD-EI30",
            "BD-EI360",
            "BD-EI45",
            "BD-EI60",
            "BD-EI90",
            "BD-EW120",
            "BD-EW15",
            "BD-EW180",
            "BD-EW240",
            "BD-EW30",
            "BD-EW360",
            "BD-EW45",
            "BD-EW60",
            "BD-EW90",
            "BD-R120",
            "BD-R15",
            "BD-R180",
            "BD-R240",
            "BD-R30",
            "BD-R360",
            "BD-R45",
            "BD-R60",
            "BD-R90",
            "BD-RE120",
            "BD-RE15",
            "BD-RE180",
            "BD-RE240",
            "BD-RE30",
            "BD-RE360",
            "BD-RE45",
            "BD-RE60",
            "BD-RE90",
            "BD-REI120",
            "BD-REI15",
            "BD-REI180",
            "BD-REI240",
            "BD-REI30",
            "BD-REI360",
            "BD-REI45",
            "BD-REI60",
            "BD-REI90",
            "CDLadder",
            "CDTray"});
            this.LayLT.Location = new System.Drawing.Point(311, 100);
            this.LayLT.Name = "LayLT";
            this.LayLT.Size = new System.Drawing.Size(121, 21);
            this.LayLT.TabIndex = 4;
            this.LayLT.Tag = "linetype";
            // 
            // SysCol
            // 
            this.SysCol.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SysCol.ColorIndex = 0;
            this.SysCol.DrawMode = DrawMode.OwnerDrawFixed;
            this.SysCol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SysCol.FormattingEnabled = true;
            this.SysCol.Location = new System.Drawing.Point(311, 73);
            this.SysCol.Name = "SysCol";
            this.SysCol.Size = new System.Drawing.Size(121, 21);
            this.SysCol.TabIndex = 3;
            // 
            // LayCol
            // 
            this.LayCol.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LayCol.ColorIndex = 0;
            this.LayCol.DrawMode = DrawMode.OwnerDrawFixed;
            this.LayCol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LayCol.FormattingEnabled = true;
            this.LayCol.Location = new System.Drawing.Point(311, 46);
            this.LayCol.Name = "LayCol";
            this.LayCol.Size = new System.Drawing.Size(121, 21);
            this.LayCol.TabIndex = 2;
            this.LayCol.SelectedIndexChanged += new EventHandler(this.LayCol_SelectedIndexChanged);
            // 
            // lbllinewidth15
            // 
            this.lbllinewidth15.AutoSize = true;
            this.lbllinewidth15.Location = new System.Drawing.Point(16, 185);
            this.lbllinewidth15.Name = "lbllinewidth15";
            this.lbllinewidth15.Size = new System.Drawing.Size(151, 13);
            this.lbllinewidth15.TabIndex = 0;
            this.lbllinewidth15.Text = "Avloppsystem 1 - Rörets bredd";
            // 
            // lbllinetyp15
            // 
            this.lbllinetyp15.AutoSize = true;
            this.lbllinetyp15.Location = new System.Drawing.Point(16, 131);
            this.lbllinetyp15.Name = "lbllinetyp15";
            this.lbllinetyp15.Size = new System.Drawing.Size(156, 13);
            this.lbllinetyp15.TabIndex = 0;
            this.lbllinetyp15.Text = "Avloppsystem 1 - Rörets linjetyp";
            // 
            // lbllagelinetyp15
            // 
            this.lbllagelinetyp15.AutoSize = true;
            this.lbllagelinetyp15.Location = new System.Drawing.Point(16, 104);
            this.lbllagelinetyp15.Name = "lbllagelinetyp15";
            this.lbllagelinetyp15.Size = new System.Drawing.Size(166, 13);
            this.lbllagelinetyp15.TabIndex = 0;
            this.lbllagelinetyp15.Text = "Avloppsystem 1 - Lagerets linjetyp";
            // 
            // lbllinecolor15
            // 
            this.lbllinecolor15.AutoSize = true;
            this.lbllinecolor15.Location = new System.Drawing.Point(16, 77);
            this.lbllinecolor15.Name = "lbllinecolor15";
            this.lbllinecolor15.Size = new System.Drawing.Size(125, 13);
            this.lbllinecolor15.TabIndex = 0;
            this.lbllinecolor15.Text = "Avloppsystem 1 - Rörfärg";
            // 
            // lblstock15
            // 
            this.lblstock15.AutoSize = true;
            this.lblstock15.Location = new System.Drawing.Point(16, 50);
            this.lblstock15.Name = "lblstock15";
            this.lblstock15.Size = new System.Drawing.Size(135, 13);
            this.lblstock15.TabIndex = 0;
            this.lblstock15.Text = "Avloppsystem 1 - Lagerfärg";
            // 
            // lblname15
            // 
            this.lblname15.AutoSize = true;
            this.lblname15.Location = new System.Drawing.Point(16, 23);
            this.lblname15.Name = "lblname15";
            this.lblname15.Size = new System.Drawing.Size(118, 13);
            this.lblname15.TabIndex = 0;
            this.lblname15.Text = "Avloppsystem 1 - Namn";
            // 
            // SystemSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBoxbrand);
            this.Name = "SystemSettings";
            this.Size = new System.Drawing.Size(452, 299);
            this.groupBoxbrand.ResumeLayout(false);
            this.groupBoxbrand.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
