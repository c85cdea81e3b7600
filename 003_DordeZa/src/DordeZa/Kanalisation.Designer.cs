namespace DordeZa
{
    public class Kanalisation : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.TextBox E_61000V;
        private System.Windows.Forms.TextBox E_610411;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.Label label106;
        public System.Windows.Forms.ComboBox SysLTKB610;
        public System.Windows.Forms.Label lbllinetyp16;
        public AcColorComboBox LayCol610;
        public System.Windows.Forms.ComboBox SysLTW610;
        public System.Windows.Forms.ComboBox SysLTR610;
        public System.Windows.Forms.ComboBox SysLT610;
        public System.Windows.Forms.ComboBox LayLT610;
        public AcColorComboBox SysCol610;
        public System.Windows.Forms.Label lbllinewidth15;
        public System.Windows.Forms.Label lbllinetyp15;
        public System.Windows.Forms.Label lbllagelinetyp15;
        public System.Windows.Forms.Label lbllinecolor15;
        public System.Windows.Forms.Label lblstock15;
        public System.Windows.Forms.Label lblname15;
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.GroupBox groupLT;
        public System.Windows.Forms.ComboBox CDTrayLT;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox CDLadderLT;
        public System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components = null;

        public Kanalisation()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.groupLT = new System.Windows.Forms.GroupBox();
            this.CDTrayLT = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CDLadderLT = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SysLTKB610 = new System.Windows.Forms.ComboBox();
            this.lbllinetyp16 = new System.Windows.Forms.Label();
            this.LayCol610 = new AcColorComboBox();
            this.SysLTW610 = new System.Windows.Forms.ComboBox();
            this.SysLTR610 = new System.Windows.Forms.ComboBox();
            this.SysLT610 = new System.Windows.Forms.ComboBox();
            this.LayLT610 = new System.Windows.Forms.ComboBox();
            this.SysCol610 = new AcColorComboBox();
            this.lbllinewidth15 = new System.Windows.Forms.Label();
            this.lbllinetyp15 = new System.Windows.Forms.Label();
            this.lbllagelinetyp15 = new System.Windows.Forms.Label();
            this.lbllinecolor15 = new System.Windows.Forms.Label();
            this.lblstock15 = new System.Windows.Forms.Label();
            this.lblname15 = new System.Windows.Forms.Label();
            this.E_61000V = new System.Windows.Forms.TextBox();
            this.E_610411 = new System.Windows.Forms.TextBox();
            this.label105 = new System.Windows.Forms.Label();
            this.label106 = new System.Windows.Forms.Label();
            this.groupBox18.SuspendLayout();
            this.groupLT.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox18
            //
            this.groupBox18.Controls.Add(this.groupLT);
            this.groupBox18.Controls.Add(this.groupBox1);
            this.groupBox18.Controls.Add(this.E_61000V);
            this.groupBox18.Controls.Add(this.E_610411);
            this.groupBox18.Controls.Add(this.label105);
            this.groupBox18.Controls.Add(this.label106);
            this.groupBox18.Location = new System.Drawing.Point(3, 3);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(538, 399);
            this.groupBox18.TabIndex = 0;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Kanalisation";
            //
            // groupLT
            //
            this.groupLT.Controls.Add(this.CDTrayLT);
            this.groupLT.Controls.Add(this.label1);
            this.groupLT.Controls.Add(this.CDLadderLT);
            this.groupLT.Controls.Add(this.label2);
            this.groupLT.Location = new System.Drawing.Point(11, 300);
            this.groupLT.Name = "groupLT";
            this.groupLT.Size = new System.Drawing.Size(521, 91);
            this.groupLT.TabIndex = 11;
            this.groupLT.TabStop = false;
            //
            // CDTrayLT
            //
            this.CDTrayLT.FormattingEnabled = true;
            this.CDTrayLT.Items.AddRange(new object[] {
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
            this.CDTrayLT.Location = new System.Drawing.Point(305, 55);
            this.CDTrayLT.Name = "CDTrayLT";
            this.CDTrayLT.Size = new System.Drawing.Size(124, 21);
            this.CDTrayLT.TabIndex = 13;
            this.CDTrayLT.Tag = "linetype";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Ränna linjetyp";
            //
            // CDLadderLT
            //
            this.CDLadderLT.FormattingEnabled = true;
            this.CDLadderLT.Items.AddRange(new object[] {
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
            this.CDLadderLT.Location = new System.Drawing.Point(305, 19);
            this.CDLadderLT.Name = "CDLadderLT";
            this.CDLadderLT.Size = new System.Drawing.Size(124, 21);
            this.CDLadderLT.TabIndex = 12;
            this.CDLadderLT.Tag = "linetype";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Stege linjetyp";
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.SysLTKB610);
            this.groupBox1.Controls.Add(this.lbllinetyp16);
            this.groupBox1.Controls.Add(this.LayCol610);
            this.groupBox1.Controls.Add(this.SysLTW610);
            this.groupBox1.Controls.Add(this.SysLTR610);
            this.groupBox1.Controls.Add(this.SysLT610);
            this.groupBox1.Controls.Add(this.LayLT610);
            this.groupBox1.Controls.Add(this.SysCol610);
            this.groupBox1.Controls.Add(this.lbllinewidth15);
            this.groupBox1.Controls.Add(this.lbllinetyp15);
            this.groupBox1.Controls.Add(this.lbllagelinetyp15);
            this.groupBox1.Controls.Add(this.lbllinecolor15);
            this.groupBox1.Controls.Add(this.lblstock15);
            this.groupBox1.Controls.Add(this.lblname15);
            this.groupBox1.Location = new System.Drawing.Point(11, 79);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(521, 219);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kanalisation Systeminställningar";
            //
            // SysLTKB610
            //
            this.SysLTKB610.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SysLTKB610.AutoCompleteCustomSource.AddRange(new string[] {
            "ByLayer",
            "ByBlock",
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
            "Dashed_KB"});
            this.SysLTKB610.FormattingEnabled = true;
            this.SysLTKB610.Items.AddRange(new object[] {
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
            this.SysLTKB610.Location = new System.Drawing.Point(307, 160);
            this.SysLTKB610.Name = "SysLTKB610";
            this.SysLTKB610.Size = new System.Drawing.Size(121, 21);
            this.SysLTKB610.TabIndex = 9;
            this.SysLTKB610.Tag = "linetype";
            //
            // lbllinetyp16
            //
            this.lbllinetyp16.AutoSize = true;
            this.lbllinetyp16.Location = new System.Drawing.Point(14, 163);
            this.lbllinetyp16.Name = "lbllinetyp16";
            this.lbllinetyp16.Size = new System.Drawing.Size(125, 13);
            this.lbllinetyp16.TabIndex = 20;
            this.lbllinetyp16.Text = "Kanalisation - KB linjetyp:";
            //
            // LayCol610
            //
            this.LayCol610.ColorIndex = ((System.Int16)(0));
            this.LayCol610.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LayCol610.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LayCol610.Location = new System.Drawing.Point(307, 25);
            this.LayCol610.Name = "LayCol610";
            this.LayCol610.Size = new System.Drawing.Size(121, 21);
            this.LayCol610.TabIndex = 4;
            //
            // SysLTW610
            //
            this.SysLTW610.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SysLTW610.FormattingEnabled = true;
            this.SysLTW610.Items.AddRange(new object[] {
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
            this.SysLTW610.Location = new System.Drawing.Point(307, 187);
            this.SysLTW610.Name = "SysLTW610";
            this.SysLTW610.Size = new System.Drawing.Size(121, 21);
            this.SysLTW610.TabIndex = 10;
            this.SysLTW610.Tag = "number";
            //
            // SysLTR610
            //
            this.SysLTR610.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SysLTR610.AutoCompleteCustomSource.AddRange(new string[] {
            "ByLayer",
            "ByBlock",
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
            "Dashed_KB"});
            this.SysLTR610.FormattingEnabled = true;
            this.SysLTR610.Items.AddRange(new object[] {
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
            this.SysLTR610.Location = new System.Drawing.Point(307, 133);
            this.SysLTR610.Name = "SysLTR610";
            this.SysLTR610.Size = new System.Drawing.Size(121, 21);
            this.SysLTR610.TabIndex = 8;
            this.SysLTR610.Tag = "linetype";
            //
            // SysLT610
            //
            this.SysLT610.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SysLT610.AutoCompleteCustomSource.AddRange(new string[] {
            "ByLayer",
            "ByBlock",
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
            "Dashed_KB"});
            this.SysLT610.FormattingEnabled = true;
            this.SysLT610.Items.AddRange(new object[] {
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
            this.SysLT610.Location = new System.Drawing.Point(307, 106);
            this.SysLT610.Name = "SysLT610";
            this.SysLT610.Size = new System.Drawing.Size(121, 21);
            this.SysLT610.TabIndex = 7;
            this.SysLT610.Tag = "linetype";
            //
            // LayLT610
            //
            this.LayLT610.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LayLT610.AutoCompleteCustomSource.AddRange(new string[] {
            "ByLayer",
            "ByBlock",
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
            "Dashed_KB"});
            this.LayLT610.FormattingEnabled = true;
            this.LayLT610.Items.AddRange(new object[] {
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
            this.LayLT610.Location = new System.Drawing.Point(307, 79);
            this.LayLT610.Name = "LayLT610";
            this.LayLT610.Size = new System.Drawing.Size(121, 21);
            this.LayLT610.TabIndex = 6;
            this.LayLT610.Tag = "linetype";
            //
            // SysCol610
            //
            this.SysCol610.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SysCol610.ColorIndex = ((System.Int16)(0));
            this.SysCol610.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.SysCol610.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SysCol610.FormattingEnabled = true;
            this.SysCol610.Location = new System.Drawing.Point(307, 52);
            this.SysCol610.Name = "SysCol610";
            this.SysCol610.Size = new System.Drawing.Size(121, 21);
            this.SysCol610.TabIndex = 5;
            //
            // lbllinewidth15
            //
            this.lbllinewidth15.AutoSize = true;
            this.lbllinewidth15.Location = new System.Drawing.Point(15, 190);
            this.lbllinewidth15.Name = "lbllinewidth15";
            this.lbllinewidth15.Size = new System.Drawing.Size(139, 13);
            this.lbllinewidth15.TabIndex = 10;
            this.lbllinewidth15.Text = "Kanalisation - Linjens bredd:";
            //
            // lbllinetyp15
            //
            this.lbllinetyp15.AutoSize = true;
            this.lbllinetyp15.Location = new System.Drawing.Point(15, 136);
            this.lbllinetyp15.Name = "lbllinetyp15";
            this.lbllinetyp15.Size = new System.Drawing.Size(157, 13);
            this.lbllinetyp15.TabIndex = 9;
            this.lbllinetyp15.Text = "Kanalisation - Rörlinjens linjetyp:";
            //
            // lbllagelinetyp15
            //
            this.lbllagelinetyp15.AutoSize = true;
            this.lbllagelinetyp15.Location = new System.Drawing.Point(15, 109);
            this.lbllagelinetyp15.Name = "lbllagelinetyp15";
            this.lbllagelinetyp15.Size = new System.Drawing.Size(173, 13);
            this.lbllagelinetyp15.TabIndex = 8;
            this.lbllagelinetyp15.Text = "Kanalisation - Kanalisations linjetyp:";
            //
            // lbllinecolor15
            //
            this.lbllinecolor15.AutoSize = true;
            this.lbllinecolor15.Location = new System.Drawing.Point(15, 82);
            this.lbllinecolor15.Name = "lbllinecolor15";
            this.lbllinecolor15.Size = new System.Drawing.Size(152, 13);
            this.lbllinecolor15.TabIndex = 13;
            this.lbllinecolor15.Text = "Kanalisation - Lagerets linjetyp:";
            //
            // lblstock15
            //
            this.lblstock15.AutoSize = true;
            this.lblstock15.Location = new System.Drawing.Point(15, 55);
            this.lblstock15.Name = "lblstock15";
            this.lblstock15.Size = new System.Drawing.Size(159, 13);
            this.lblstock15.TabIndex = 12;
            this.lblstock15.Text = "Kanalisation - Kanalisations färg:";
            //
            // lblname15
            //
            this.lblname15.AutoSize = true;
            this.lblname15.Location = new System.Drawing.Point(15, 28);
            this.lblname15.Name = "lblname15";
            this.lblname15.Size = new System.Drawing.Size(121, 13);
            this.lblname15.TabIndex = 11;
            this.lblname15.Text = "Kanalisation - Lagerfärg:";
            //
            // E_61000V
            //
            this.E_61000V.Location = new System.Drawing.Point(318, 51);
            this.E_61000V.Name = "E_61000V";
            this.E_61000V.Size = new System.Drawing.Size(121, 20);
            this.E_61000V.TabIndex = 2;
            this.E_61000V.Tag = "layer";
            //
            // E_610411
            //
            this.E_610411.Location = new System.Drawing.Point(318, 19);
            this.E_610411.Name = "E_610411";
            this.E_610411.Size = new System.Drawing.Size(121, 20);
            this.E_610411.TabIndex = 1;
            this.E_610411.Tag = "layer";
            //
            // label105
            //
            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(6, 51);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(205, 13);
            this.label105.TabIndex = 0;
            this.label105.Text = "Text El och tele kanalisation - Lagernamn:";
            //
            // label106
            //
            this.label106.AutoSize = true;
            this.label106.Location = new System.Drawing.Point(6, 23);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(208, 13);
            this.label106.TabIndex = 0;
            this.label106.Text = "Kabelstegar och kabelrännor - Lagernamn:";
            //
            // Kanalisation
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox18);
            this.Name = "Kanalisation";
            this.Size = new System.Drawing.Size(550, 410);
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupLT.ResumeLayout(false);
            this.groupLT.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
