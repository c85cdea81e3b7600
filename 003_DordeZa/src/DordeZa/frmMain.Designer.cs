namespace DordeZa
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnCallToolBar = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnok = new System.Windows.Forms.Button();
            this.btncancel = new System.Windows.Forms.Button();
            this.btnhelp = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.attributes = new System.Windows.Forms.GroupBox();
            this.eavstang = new System.Windows.Forms.RadioButton();
            this.edialogruta = new System.Windows.Forms.RadioButton();
            this.ekommandorad = new System.Windows.Forms.RadioButton();
            this.btnPUS = new System.Windows.Forms.Button();
            this.btnText = new System.Windows.Forms.Button();
            this.btnIHC = new System.Windows.Forms.Button();
            this.btnKNX = new System.Windows.Forms.Button();
            this.btnBrand = new System.Windows.Forms.Button();
            this.btnSakerhet = new System.Windows.Forms.Button();
            this.btnStyrsystem = new System.Windows.Forms.Button();
            this.btnVentilationSystem = new System.Windows.Forms.Button();
            this.btnVärmesystem = new System.Windows.Forms.Button();
            this.btnKylsystem = new System.Windows.Forms.Button();
            this.btnGastryckluftSystem = new System.Windows.Forms.Button();
            this.btnSprinklerSystem = new System.Windows.Forms.Button();
            this.btnAvlopp = new System.Windows.Forms.Button();
            this.btnTappvattensystem = new System.Windows.Forms.Button();
            this.klasstabControl = new System.Windows.Forms.TabControl();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.lblLinetypelist = new System.Windows.Forms.Label();
            this.elText1 = new DordeZa.ELText();
            this.kanalisation1 = new DordeZa.Kanalisation();
            this.sakerhet1 = new DordeZa.Sakerhet();
            this.lData1 = new DordeZa.LData();
            this.tele1 = new DordeZa.Tele();
            this.nodbelysning1 = new DordeZa.Nodbelysning();
            this.motordrift1 = new DordeZa.Motordrift();
            this.elvarmee1 = new DordeZa.Elvarmee();
            this.brand1 = new DordeZa.Brand();
            this.belysning1 = new DordeZa.Belysning();
            this.kraft1 = new DordeZa.kraft();
            this.knx1 = new DordeZa.KNX();
            this.ihc1 = new DordeZa.IHC();
            this.pus1 = new DordeZa.PUS();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.systemSettings1 = new DordeZa.SystemSettings();
            this.tabPage16 = new System.Windows.Forms.TabPage();
            this.systemSettings2 = new DordeZa.SystemSettings();
            this.tabPage17 = new System.Windows.Forms.TabPage();
            this.systemSettings3 = new DordeZa.SystemSettings();
            this.tabPage18 = new System.Windows.Forms.TabPage();
            this.systemSettings4 = new DordeZa.SystemSettings();
            this.tabPage19 = new System.Windows.Forms.TabPage();
            this.systemSettings5 = new DordeZa.SystemSettings();
            this.tabPage20 = new System.Windows.Forms.TabPage();
            this.systemSettings6 = new DordeZa.SystemSettings();
            this.tabPage21 = new System.Windows.Forms.TabPage();
            this.systemSettings7 = new DordeZa.SystemSettings();
            this.tabPage22 = new System.Windows.Forms.TabPage();
            this.systemSettings8 = new DordeZa.SystemSettings();
            this.tabPage23 = new System.Windows.Forms.TabPage();
            this.systemSettings9 = new DordeZa.SystemSettings();
            this.tabPage24 = new System.Windows.Forms.TabPage();
            this.systemSettings10 = new DordeZa.SystemSettings();
            this.tabvvsdirekt = new System.Windows.Forms.TabControl();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.attributes.SuspendLayout();
            this.klasstabControl.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.tabPage15.SuspendLayout();
            this.tabPage16.SuspendLayout();
            this.tabPage17.SuspendLayout();
            this.tabPage18.SuspendLayout();
            this.tabPage19.SuspendLayout();
            this.tabPage20.SuspendLayout();
            this.tabPage21.SuspendLayout();
            this.tabPage22.SuspendLayout();
            this.tabPage23.SuspendLayout();
            this.tabPage24.SuspendLayout();
            this.tabvvsdirekt.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCallToolBar
            // 
            this.btnCallToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCallToolBar.Location = new System.Drawing.Point(29, 585);
            this.btnCallToolBar.Name = "btnCallToolBar";
            this.btnCallToolBar.Size = new System.Drawing.Size(193, 26);
            this.btnCallToolBar.TabIndex = 15;
            this.btnCallToolBar.Text = "Ta fram huvudverktygslådan";
            this.btnCallToolBar.UseVisualStyleBackColor = true;
            this.btnCallToolBar.Visible = false;
            this.btnCallToolBar.Click += new System.EventHandler(this.btnCallToolBar_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(359, 585);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(117, 26);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "Spara inställning";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(479, 585);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(145, 26);
            this.btnReset.TabIndex = 18;
            this.btnReset.Text = "Återställ inställning";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnok
            // 
            this.btnok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnok.Location = new System.Drawing.Point(627, 585);
            this.btnok.Name = "btnok";
            this.btnok.Size = new System.Drawing.Size(47, 26);
            this.btnok.TabIndex = 19;
            this.btnok.Text = "OK";
            this.btnok.UseVisualStyleBackColor = true;
            this.btnok.Click += new System.EventHandler(this.btnok_Click);
            // 
            // btncancel
            // 
            this.btncancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btncancel.Location = new System.Drawing.Point(677, 585);
            this.btncancel.Name = "btncancel";
            this.btncancel.Size = new System.Drawing.Size(54, 26);
            this.btncancel.TabIndex = 20;
            this.btncancel.Text = "Avbryt";
            this.btncancel.UseVisualStyleBackColor = true;
            this.btncancel.Click += new System.EventHandler(this.btncancel_Click);
            // 
            // btnhelp
            // 
            this.btnhelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnhelp.Location = new System.Drawing.Point(734, 585);
            this.btnhelp.Name = "btnhelp";
            this.btnhelp.Size = new System.Drawing.Size(54, 26);
            this.btnhelp.TabIndex = 21;
            this.btnhelp.Text = "Hjälp";
            this.btnhelp.UseVisualStyleBackColor = true;
            this.btnhelp.Click += new System.EventHandler(this.btnhelp_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(225, 585);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(131, 26);
            this.btnImport.TabIndex = 16;
            this.btnImport.Text = "Hämta inställning";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.pictureBox1);
            this.tabPage4.Controls.Add(this.richTextBox1);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(783, 537);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Om IxdeRo EL LT";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DordeZa.Properties.Resources.ELLT1;
            this.pictureBox1.Location = new System.Drawing.Point(14, 489);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(220, 43);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(14, 18);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(728, 465);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "IxdeRo EL LT 2013.\n\nFör AutoCAD 2013.\n\nSkapad 2012-01-01.\n\nWelvaDex AB Copyright(C) 1999.";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox3);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(783, 537);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "EL systemsinställningar";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.attributes);
            this.groupBox3.Controls.Add(this.btnPUS);
            this.groupBox3.Controls.Add(this.btnText);
            this.groupBox3.Controls.Add(this.btnIHC);
            this.groupBox3.Controls.Add(this.btnKNX);
            this.groupBox3.Controls.Add(this.btnBrand);
            this.groupBox3.Controls.Add(this.btnSakerhet);
            this.groupBox3.Controls.Add(this.btnStyrsystem);
            this.groupBox3.Controls.Add(this.btnVentilationSystem);
            this.groupBox3.Controls.Add(this.btnVärmesystem);
            this.groupBox3.Controls.Add(this.btnKylsystem);
            this.groupBox3.Controls.Add(this.btnGastryckluftSystem);
            this.groupBox3.Controls.Add(this.btnSprinklerSystem);
            this.groupBox3.Controls.Add(this.btnAvlopp);
            this.groupBox3.Controls.Add(this.btnTappvattensystem);
            this.groupBox3.Controls.Add(this.klasstabControl);
            this.groupBox3.Location = new System.Drawing.Point(6, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(771, 530);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            // 
            // attributes
            // 
            this.attributes.Controls.Add(this.eavstang);
            this.attributes.Controls.Add(this.edialogruta);
            this.attributes.Controls.Add(this.ekommandorad);
            this.attributes.Location = new System.Drawing.Point(6, 422);
            this.attributes.Name = "attributes";
            this.attributes.Size = new System.Drawing.Size(116, 99);
            this.attributes.TabIndex = 20;
            this.attributes.TabStop = false;
            this.attributes.Text = "Attributtext vid symbolinsattning";
            // 
            // eavstang
            // 
            this.eavstang.AutoSize = true;
            this.eavstang.Location = new System.Drawing.Point(6, 30);
            this.eavstang.Name = "eavstang";
            this.eavstang.Size = new System.Drawing.Size(70, 17);
            this.eavstang.TabIndex = 7;
            this.eavstang.Text = "Avstängd";
            this.eavstang.UseVisualStyleBackColor = true;
            // 
            // edialogruta
            // 
            this.edialogruta.AutoSize = true;
            this.edialogruta.Location = new System.Drawing.Point(6, 76);
            this.edialogruta.Name = "edialogruta";
            this.edialogruta.Size = new System.Drawing.Size(73, 17);
            this.edialogruta.TabIndex = 9;
            this.edialogruta.Text = "Dialogruta";
            this.edialogruta.UseVisualStyleBackColor = true;
            // 
            // ekommandorad
            // 
            this.ekommandorad.AutoSize = true;
            this.ekommandorad.Location = new System.Drawing.Point(6, 53);
            this.ekommandorad.Name = "ekommandorad";
            this.ekommandorad.Size = new System.Drawing.Size(93, 17);
            this.ekommandorad.TabIndex = 8;
            this.ekommandorad.Text = "Kommandorad";
            this.ekommandorad.UseVisualStyleBackColor = true;
            // 
            // btnPUS
            // 
            this.btnPUS.Location = new System.Drawing.Point(1, 328);
            this.btnPUS.Name = "btnPUS";
            this.btnPUS.Size = new System.Drawing.Size(124, 26);
            this.btnPUS.TabIndex = 14;
            this.btnPUS.Text = "PUS / Åskledare";
            this.btnPUS.UseVisualStyleBackColor = true;
            this.btnPUS.Click += new System.EventHandler(this.BtnPUS_Click);
            // 
            // btnText
            // 
            this.btnText.Location = new System.Drawing.Point(1, 9);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(124, 26);
            this.btnText.TabIndex = 0;
            this.btnText.Text = "Grundinst. / Text";
            this.btnText.UseVisualStyleBackColor = true;
            this.btnText.Click += new System.EventHandler(this.btnText_Click);
            // 
            // btnIHC
            // 
            this.btnIHC.Location = new System.Drawing.Point(1, 386);
            this.btnIHC.Name = "btnIHC";
            this.btnIHC.Size = new System.Drawing.Size(124, 26);
            this.btnIHC.TabIndex = 12;
            this.btnIHC.Text = "IHC";
            this.btnIHC.UseVisualStyleBackColor = true;
            this.btnIHC.Click += new System.EventHandler(this.btnIHC_Click);
            // 
            // btnKNX
            // 
            this.btnKNX.Location = new System.Drawing.Point(1, 357);
            this.btnKNX.Name = "btnKNX";
            this.btnKNX.Size = new System.Drawing.Size(124, 26);
            this.btnKNX.TabIndex = 11;
            this.btnKNX.Text = "KNX";
            this.btnKNX.UseVisualStyleBackColor = true;
            this.btnKNX.Click += new System.EventHandler(this.btnKNX_Click);
            // 
            // btnBrand
            // 
            this.btnBrand.Location = new System.Drawing.Point(1, 299);
            this.btnBrand.Name = "btnBrand";
            this.btnBrand.Size = new System.Drawing.Size(124, 26);
            this.btnBrand.TabIndex = 10;
            this.btnBrand.Text = "Brand";
            this.btnBrand.UseVisualStyleBackColor = true;
            this.btnBrand.Click += new System.EventHandler(this.btnBrand_Click);
            // 
            // btnSakerhet
            // 
            this.btnSakerhet.Location = new System.Drawing.Point(1, 270);
            this.btnSakerhet.Name = "btnSakerhet";
            this.btnSakerhet.Size = new System.Drawing.Size(124, 26);
            this.btnSakerhet.TabIndex = 9;
            this.btnSakerhet.Text = "Säkerhet";
            this.btnSakerhet.UseVisualStyleBackColor = true;
            this.btnSakerhet.Click += new System.EventHandler(this.btnSakerhet_Click);
            // 
            // btnStyrsystem
            // 
            this.btnStyrsystem.Location = new System.Drawing.Point(1, 241);
            this.btnStyrsystem.Name = "btnStyrsystem";
            this.btnStyrsystem.Size = new System.Drawing.Size(124, 26);
            this.btnStyrsystem.TabIndex = 8;
            this.btnStyrsystem.Text = "Data";
            this.btnStyrsystem.UseVisualStyleBackColor = true;
            this.btnStyrsystem.Click += new System.EventHandler(this.btnStyrsystem_Click);
            // 
            // btnVentilationSystem
            // 
            this.btnVentilationSystem.Location = new System.Drawing.Point(1, 212);
            this.btnVentilationSystem.Name = "btnVentilationSystem";
            this.btnVentilationSystem.Size = new System.Drawing.Size(124, 26);
            this.btnVentilationSystem.TabIndex = 7;
            this.btnVentilationSystem.Text = "Tele";
            this.btnVentilationSystem.UseVisualStyleBackColor = true;
            this.btnVentilationSystem.Click += new System.EventHandler(this.btnVentilationSystem_Click);
            // 
            // btnVärmesystem
            // 
            this.btnVärmesystem.Location = new System.Drawing.Point(1, 183);
            this.btnVärmesystem.Name = "btnVärmesystem";
            this.btnVärmesystem.Size = new System.Drawing.Size(124, 26);
            this.btnVärmesystem.TabIndex = 6;
            this.btnVärmesystem.Text = "Nödbelysning";
            this.btnVärmesystem.UseVisualStyleBackColor = true;
            this.btnVärmesystem.Click += new System.EventHandler(this.btnVärmesystem_Click);
            // 
            // btnKylsystem
            // 
            this.btnKylsystem.Location = new System.Drawing.Point(1, 154);
            this.btnKylsystem.Name = "btnKylsystem";
            this.btnKylsystem.Size = new System.Drawing.Size(124, 26);
            this.btnKylsystem.TabIndex = 5;
            this.btnKylsystem.Text = "Motordrift";
            this.btnKylsystem.UseVisualStyleBackColor = true;
            this.btnKylsystem.Click += new System.EventHandler(this.btnKylsystem_Click);
            // 
            // btnGastryckluftSystem
            // 
            this.btnGastryckluftSystem.Location = new System.Drawing.Point(1, 125);
            this.btnGastryckluftSystem.Name = "btnGastryckluftSystem";
            this.btnGastryckluftSystem.Size = new System.Drawing.Size(124, 26);
            this.btnGastryckluftSystem.TabIndex = 4;
            this.btnGastryckluftSystem.Text = "Elvärme";
            this.btnGastryckluftSystem.UseVisualStyleBackColor = true;
            this.btnGastryckluftSystem.Click += new System.EventHandler(this.btnGastryckluftSystem_Click);
            // 
            // btnSprinklerSystem
            // 
            this.btnSprinklerSystem.Location = new System.Drawing.Point(1, 96);
            this.btnSprinklerSystem.Name = "btnSprinklerSystem";
            this.btnSprinklerSystem.Size = new System.Drawing.Size(124, 26);
            this.btnSprinklerSystem.TabIndex = 3;
            this.btnSprinklerSystem.Text = "Belysning";
            this.btnSprinklerSystem.UseVisualStyleBackColor = true;
            this.btnSprinklerSystem.Click += new System.EventHandler(this.btnSprinklerSystem_Click);
            // 
            // btnAvlopp
            // 
            this.btnAvlopp.Location = new System.Drawing.Point(1, 38);
            this.btnAvlopp.Name = "btnAvlopp";
            this.btnAvlopp.Size = new System.Drawing.Size(124, 26);
            this.btnAvlopp.TabIndex = 1;
            this.btnAvlopp.Text = "Kanalisation";
            this.btnAvlopp.UseVisualStyleBackColor = true;
            this.btnAvlopp.Click += new System.EventHandler(this.btnAvlopp_Click);
            // 
            // btnTappvattensystem
            // 
            this.btnTappvattensystem.Location = new System.Drawing.Point(1, 67);
            this.btnTappvattensystem.Name = "btnTappvattensystem";
            this.btnTappvattensystem.Size = new System.Drawing.Size(124, 26);
            this.btnTappvattensystem.TabIndex = 2;
            this.btnTappvattensystem.Text = "Kraft";
            this.btnTappvattensystem.UseVisualStyleBackColor = true;
            this.btnTappvattensystem.Click += new System.EventHandler(this.btnTappvattensystem_Click);
            // 
            // klasstabControl
            // 
            this.klasstabControl.Controls.Add(this.tabPage14);
            this.klasstabControl.Controls.Add(this.tabPage15);
            this.klasstabControl.Controls.Add(this.tabPage16);
            this.klasstabControl.Controls.Add(this.tabPage17);
            this.klasstabControl.Controls.Add(this.tabPage18);
            this.klasstabControl.Controls.Add(this.tabPage19);
            this.klasstabControl.Controls.Add(this.tabPage20);
            this.klasstabControl.Controls.Add(this.tabPage21);
            this.klasstabControl.Controls.Add(this.tabPage22);
            this.klasstabControl.Controls.Add(this.tabPage23);
            this.klasstabControl.Controls.Add(this.tabPage24);
            this.klasstabControl.Location = new System.Drawing.Point(131, 12);
            this.klasstabControl.Name = "klasstabControl";
            this.klasstabControl.SelectedIndex = 0;
            this.klasstabControl.Size = new System.Drawing.Size(634, 513);
            this.klasstabControl.TabIndex = 13;
            this.klasstabControl.SelectedIndexChanged += new System.EventHandler(this.klasstabControl_SelectedIndexChanged);
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.lblLinetypelist);
            this.tabPage14.Controls.Add(this.elText1);
            this.tabPage14.Controls.Add(this.kanalisation1);
            this.tabPage14.Controls.Add(this.sakerhet1);
            this.tabPage14.Controls.Add(this.lData1);
            this.tabPage14.Controls.Add(this.tele1);
            this.tabPage14.Controls.Add(this.nodbelysning1);
            this.tabPage14.Controls.Add(this.motordrift1);
            this.tabPage14.Controls.Add(this.elvarmee1);
            this.tabPage14.Controls.Add(this.brand1);
            this.tabPage14.Controls.Add(this.belysning1);
            this.tabPage14.Controls.Add(this.kraft1);
            this.tabPage14.Controls.Add(this.knx1);
            this.tabPage14.Controls.Add(this.ihc1);
            this.tabPage14.Controls.Add(this.pus1);
            this.tabPage14.Location = new System.Drawing.Point(4, 22);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage14.Size = new System.Drawing.Size(626, 487);
            this.tabPage14.TabIndex = 0;
            this.tabPage14.Text = "Lagernamn";
            this.tabPage14.UseVisualStyleBackColor = true;
            // 
            // lblLinetypelist
            // 
            this.lblLinetypelist.AutoSize = true;
            this.lblLinetypelist.Location = new System.Drawing.Point(14, 432);
            this.lblLinetypelist.Name = "lblLinetypelist";
            this.lblLinetypelist.Size = new System.Drawing.Size(234, 13);
            this.lblLinetypelist.TabIndex = 1;
            this.lblLinetypelist.Text = "* Lista för linjetyper \"IxdeRoELLTLine.config\"";
            // 
            // elText1
            // 
            this.elText1.AutoSize = true;
            this.elText1.Location = new System.Drawing.Point(9, 7);
            this.elText1.Name = "elText1";
            this.elText1.Size = new System.Drawing.Size(620, 465);
            this.elText1.TabIndex = 0;
            // 
            // kanalisation1
            // 
            this.kanalisation1.AutoSize = true;
            this.kanalisation1.Location = new System.Drawing.Point(9, 7);
            this.kanalisation1.Name = "kanalisation1";
            this.kanalisation1.Size = new System.Drawing.Size(592, 469);
            this.kanalisation1.TabIndex = 0;
            // 
            // sakerhet1
            // 
            this.sakerhet1.AutoSize = true;
            this.sakerhet1.Location = new System.Drawing.Point(9, 7);
            this.sakerhet1.Name = "sakerhet1";
            this.sakerhet1.Size = new System.Drawing.Size(601, 474);
            this.sakerhet1.TabIndex = 0;
            // 
            // lData1
            // 
            this.lData1.AutoSize = true;
            this.lData1.Location = new System.Drawing.Point(9, 7);
            this.lData1.Name = "lData1";
            this.lData1.Size = new System.Drawing.Size(596, 472);
            this.lData1.TabIndex = 0;
            this.lData1.Load += new System.EventHandler(this.lData1_Load);
            // 
            // tele1
            // 
            this.tele1.AutoSize = true;
            this.tele1.Location = new System.Drawing.Point(9, 7);
            this.tele1.Name = "tele1";
            this.tele1.Size = new System.Drawing.Size(598, 462);
            this.tele1.TabIndex = 0;
            // 
            // nodbelysning1
            // 
            this.nodbelysning1.AutoSize = true;
            this.nodbelysning1.Location = new System.Drawing.Point(9, 7);
            this.nodbelysning1.Name = "nodbelysning1";
            this.nodbelysning1.Size = new System.Drawing.Size(598, 462);
            this.nodbelysning1.TabIndex = 0;
            // 
            // motordrift1
            // 
            this.motordrift1.AutoSize = true;
            this.motordrift1.Location = new System.Drawing.Point(9, 7);
            this.motordrift1.Name = "motordrift1";
            this.motordrift1.Size = new System.Drawing.Size(598, 477);
            this.motordrift1.TabIndex = 0;
            // 
            // elvarmee1
            // 
            this.elvarmee1.AutoSize = true;
            this.elvarmee1.Location = new System.Drawing.Point(9, 7);
            this.elvarmee1.Name = "elvarmee1";
            this.elvarmee1.Size = new System.Drawing.Size(599, 477);
            this.elvarmee1.TabIndex = 0;
            // 
            // brand1
            // 
            this.brand1.AutoSize = true;
            this.brand1.Location = new System.Drawing.Point(9, 7);
            this.brand1.Name = "brand1";
            this.brand1.Size = new System.Drawing.Size(600, 476);
            this.brand1.TabIndex = 0;
            this.brand1.Load += new System.EventHandler(this.brand1_Load);
            // 
            // belysning1
            // 
            this.belysning1.AutoSize = true;
            this.belysning1.Location = new System.Drawing.Point(9, 7);
            this.belysning1.Name = "belysning1";
            this.belysning1.Size = new System.Drawing.Size(598, 469);
            this.belysning1.TabIndex = 0;
            // 
            // kraft1
            // 
            this.kraft1.AutoSize = true;
            this.kraft1.Location = new System.Drawing.Point(9, 7);
            this.kraft1.Name = "kraft1";
            this.kraft1.Size = new System.Drawing.Size(600, 470);
            this.kraft1.TabIndex = 0;
            // 
            // knx1
            // 
            this.knx1.AutoSize = true;
            this.knx1.Location = new System.Drawing.Point(9, 7);
            this.knx1.Name = "knx1";
            this.knx1.Size = new System.Drawing.Size(591, 479);
            this.knx1.TabIndex = 0;
            // 
            // ihc1
            // 
            this.ihc1.AutoSize = true;
            this.ihc1.Location = new System.Drawing.Point(9, 7);
            this.ihc1.Name = "ihc1";
            this.ihc1.Size = new System.Drawing.Size(591, 450);
            this.ihc1.TabIndex = 0;
            // 
            // pus1
            // 
            this.pus1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pus1.Location = new System.Drawing.Point(3, 3);
            this.pus1.Name = "pus1";
            this.pus1.Size = new System.Drawing.Size(620, 481);
            this.pus1.TabIndex = 2;
            // 
            // tabPage15
            // 
            this.tabPage15.Controls.Add(this.systemSettings1);
            this.tabPage15.Location = new System.Drawing.Point(4, 22);
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage15.Size = new System.Drawing.Size(626, 487);
            this.tabPage15.TabIndex = 1;
            this.tabPage15.Text = "1";
            this.tabPage15.UseVisualStyleBackColor = true;
            // 
            // systemSettings1
            // 
            this.systemSettings1.AutoSize = true;
            this.systemSettings1.Location = new System.Drawing.Point(9, 7);
            this.systemSettings1.Name = "systemSettings1";
            this.systemSettings1.Size = new System.Drawing.Size(445, 300);
            this.systemSettings1.TabIndex = 0;
            // 
            // tabPage16
            // 
            this.tabPage16.Controls.Add(this.systemSettings2);
            this.tabPage16.Location = new System.Drawing.Point(4, 22);
            this.tabPage16.Name = "tabPage16";
            this.tabPage16.Size = new System.Drawing.Size(626, 487);
            this.tabPage16.TabIndex = 2;
            this.tabPage16.Text = "2";
            this.tabPage16.UseVisualStyleBackColor = true;
            // 
            // systemSettings2
            // 
            this.systemSettings2.AutoSize = true;
            this.systemSettings2.Location = new System.Drawing.Point(9, 7);
            this.systemSettings2.Name = "systemSettings2";
            this.systemSettings2.Size = new System.Drawing.Size(445, 300);
            this.systemSettings2.TabIndex = 1;
            // 
            // tabPage17
            // 
            this.tabPage17.Controls.Add(this.systemSettings3);
            this.tabPage17.Location = new System.Drawing.Point(4, 22);
            this.tabPage17.Name = "tabPage17";
            this.tabPage17.Size = new System.Drawing.Size(626, 487);
            this.tabPage17.TabIndex = 3;
            this.tabPage17.Text = "3";
            this.tabPage17.UseVisualStyleBackColor = true;
            // 
            // systemSettings3
            // 
            this.systemSettings3.AutoSize = true;
            this.systemSettings3.Location = new System.Drawing.Point(9, 7);
            this.systemSettings3.Name = "systemSettings3";
            this.systemSettings3.Size = new System.Drawing.Size(458, 300);
            this.systemSettings3.TabIndex = 1;
            // 
            // tabPage18
            // 
            this.tabPage18.Controls.Add(this.systemSettings4);
            this.tabPage18.Location = new System.Drawing.Point(4, 22);
            this.tabPage18.Name = "tabPage18";
            this.tabPage18.Size = new System.Drawing.Size(626, 487);
            this.tabPage18.TabIndex = 4;
            this.tabPage18.Text = "4";
            this.tabPage18.UseVisualStyleBackColor = true;
            // 
            // systemSettings4
            // 
            this.systemSettings4.AutoSize = true;
            this.systemSettings4.Location = new System.Drawing.Point(9, 7);
            this.systemSettings4.Name = "systemSettings4";
            this.systemSettings4.Size = new System.Drawing.Size(445, 300);
            this.systemSettings4.TabIndex = 1;
            this.systemSettings4.Load += new System.EventHandler(this.systemSettings4_Load);
            // 
            // tabPage19
            // 
            this.tabPage19.Controls.Add(this.systemSettings5);
            this.tabPage19.Location = new System.Drawing.Point(4, 22);
            this.tabPage19.Name = "tabPage19";
            this.tabPage19.Size = new System.Drawing.Size(626, 487);
            this.tabPage19.TabIndex = 5;
            this.tabPage19.Text = "5";
            this.tabPage19.UseVisualStyleBackColor = true;
            // 
            // systemSettings5
            // 
            this.systemSettings5.AutoSize = true;
            this.systemSettings5.Location = new System.Drawing.Point(9, 7);
            this.systemSettings5.Name = "systemSettings5";
            this.systemSettings5.Size = new System.Drawing.Size(445, 300);
            this.systemSettings5.TabIndex = 1;
            // 
            // tabPage20
            // 
            this.tabPage20.Controls.Add(this.systemSettings6);
            this.tabPage20.Location = new System.Drawing.Point(4, 22);
            this.tabPage20.Name = "tabPage20";
            this.tabPage20.Size = new System.Drawing.Size(626, 487);
            this.tabPage20.TabIndex = 6;
            this.tabPage20.Text = "6";
            this.tabPage20.UseVisualStyleBackColor = true;
            // 
            // systemSettings6
            // 
            this.systemSettings6.AutoSize = true;
            this.systemSettings6.Location = new System.Drawing.Point(9, 7);
            this.systemSettings6.Name = "systemSettings6";
            this.systemSettings6.Size = new System.Drawing.Size(445, 300);
            this.systemSettings6.TabIndex = 1;
            // 
            // tabPage21
            // 
            this.tabPage21.Controls.Add(this.systemSettings7);
            this.tabPage21.Location = new System.Drawing.Point(4, 22);
            this.tabPage21.Name = "tabPage21";
            this.tabPage21.Size = new System.Drawing.Size(626, 487);
            this.tabPage21.TabIndex = 7;
            this.tabPage21.Text = "7";
            this.tabPage21.UseVisualStyleBackColor = true;
            // 
            // systemSettings7
            // 
            this.systemSettings7.AutoSize = true;
            this.systemSettings7.Location = new System.Drawing.Point(9, 7);
            this.systemSettings7.Name = "systemSettings7";
            this.systemSettings7.Size = new System.Drawing.Size(447, 300);
            this.systemSettings7.TabIndex = 1;
            // 
            // tabPage22
            // 
            this.tabPage22.Controls.Add(this.systemSettings8);
            this.tabPage22.Location = new System.Drawing.Point(4, 22);
            this.tabPage22.Name = "tabPage22";
            this.tabPage22.Size = new System.Drawing.Size(626, 487);
            this.tabPage22.TabIndex = 8;
            this.tabPage22.Text = "8";
            this.tabPage22.UseVisualStyleBackColor = true;
            // 
            // systemSettings8
            // 
            this.systemSettings8.AutoSize = true;
            this.systemSettings8.Location = new System.Drawing.Point(9, 7);
            this.systemSettings8.Name = "systemSettings8";
            this.systemSettings8.Size = new System.Drawing.Size(446, 300);
            this.systemSettings8.TabIndex = 2;
            // 
            // tabPage23
            // 
            this.tabPage23.Controls.Add(this.systemSettings9);
            this.tabPage23.Location = new System.Drawing.Point(4, 22);
            this.tabPage23.Name = "tabPage23";
            this.tabPage23.Size = new System.Drawing.Size(626, 487);
            this.tabPage23.TabIndex = 9;
            this.tabPage23.Text = "9";
            this.tabPage23.UseVisualStyleBackColor = true;
            // 
            // systemSettings9
            // 
            this.systemSettings9.AutoSize = true;
            this.systemSettings9.Location = new System.Drawing.Point(9, 7);
            this.systemSettings9.Name = "systemSettings9";
            this.systemSettings9.Size = new System.Drawing.Size(445, 300);
            this.systemSettings9.TabIndex = 3;
            // 
            // tabPage24
            // 
            this.tabPage24.Controls.Add(this.systemSettings10);
            this.tabPage24.Location = new System.Drawing.Point(4, 22);
            this.tabPage24.Name = "tabPage24";
            this.tabPage24.Size = new System.Drawing.Size(626, 487);
            this.tabPage24.TabIndex = 10;
            this.tabPage24.Text = "10";
            this.tabPage24.UseVisualStyleBackColor = true;
            // 
            // systemSettings10
            // 
            this.systemSettings10.AutoSize = true;
            this.systemSettings10.Location = new System.Drawing.Point(9, 7);
            this.systemSettings10.Name = "systemSettings10";
            this.systemSettings10.Size = new System.Drawing.Size(445, 300);
            this.systemSettings10.TabIndex = 4;
            // 
            // tabvvsdirekt
            // 
            this.tabvvsdirekt.Controls.Add(this.tabPage5);
            this.tabvvsdirekt.Controls.Add(this.tabPage4);
            this.tabvvsdirekt.Location = new System.Drawing.Point(13, 11);
            this.tabvvsdirekt.Name = "tabvvsdirekt";
            this.tabvvsdirekt.SelectedIndex = 0;
            this.tabvvsdirekt.Size = new System.Drawing.Size(791, 563);
            this.tabvvsdirekt.TabIndex = 0;
            this.tabvvsdirekt.SelectedIndexChanged += new System.EventHandler(this.tabvvsdirekt_SelectedIndexChanged);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(802, 622);
            this.Controls.Add(this.btnCallToolBar);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnok);
            this.Controls.Add(this.btncancel);
            this.Controls.Add(this.btnhelp);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.tabvvsdirekt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IxdeRo EL LT - Standard";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.attributes.ResumeLayout(false);
            this.attributes.PerformLayout();
            this.klasstabControl.ResumeLayout(false);
            this.tabPage14.ResumeLayout(false);
            this.tabPage14.PerformLayout();
            this.tabPage15.ResumeLayout(false);
            this.tabPage15.PerformLayout();
            this.tabPage16.ResumeLayout(false);
            this.tabPage16.PerformLayout();
            this.tabPage17.ResumeLayout(false);
            this.tabPage17.PerformLayout();
            this.tabPage18.ResumeLayout(false);
            this.tabPage18.PerformLayout();
            this.tabPage19.ResumeLayout(false);
            this.tabPage19.PerformLayout();
            this.tabPage20.ResumeLayout(false);
            this.tabPage20.PerformLayout();
            this.tabPage21.ResumeLayout(false);
            this.tabPage21.PerformLayout();
            this.tabPage22.ResumeLayout(false);
            this.tabPage22.PerformLayout();
            this.tabPage23.ResumeLayout(false);
            this.tabPage23.PerformLayout();
            this.tabPage24.ResumeLayout(false);
            this.tabPage24.PerformLayout();
            this.tabvvsdirekt.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCallToolBar;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnok;
        private System.Windows.Forms.Button btncancel;
        private System.Windows.Forms.Button btnhelp;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TabControl klasstabControl;
        private System.Windows.Forms.TabPage tabPage15;
        private System.Windows.Forms.TabPage tabPage16;
        private SystemSettings systemSettings2;
        private System.Windows.Forms.TabPage tabPage17;
        private SystemSettings systemSettings3;
        private System.Windows.Forms.TabPage tabPage18;
        private SystemSettings systemSettings4;
        private System.Windows.Forms.TabPage tabPage19;
        private SystemSettings systemSettings5;
        private System.Windows.Forms.TabPage tabPage20;
        private SystemSettings systemSettings6;
        private System.Windows.Forms.TabPage tabPage21;
        private SystemSettings systemSettings7;
        private System.Windows.Forms.TabPage tabPage22;
        private SystemSettings systemSettings8;
        private System.Windows.Forms.TabPage tabPage23;
        private SystemSettings systemSettings9;
        private System.Windows.Forms.TabPage tabPage24;
        private SystemSettings systemSettings10;
        private System.Windows.Forms.Button btnStyrsystem;
        private System.Windows.Forms.Button btnVentilationSystem;
        private System.Windows.Forms.Button btnVärmesystem;
        private System.Windows.Forms.Button btnKylsystem;
        private System.Windows.Forms.Button btnGastryckluftSystem;
        private System.Windows.Forms.Button btnSprinklerSystem;
        private System.Windows.Forms.Button btnAvlopp;
        private System.Windows.Forms.Button btnTappvattensystem;
        private System.Windows.Forms.TabControl tabvvsdirekt;
        private System.Windows.Forms.Button btnBrand;
        private System.Windows.Forms.Button btnSakerhet;
        private System.Windows.Forms.TabPage tabPage14;
        private SystemSettings systemSettings1;
        private Kanalisation kanalisation1;
        private Brand brand1;
        private Sakerhet sakerhet1;
        private LData lData1;
        private Tele tele1;
        private Nodbelysning nodbelysning1;
        private Motordrift motordrift1;
        private Belysning belysning1;
        private Elvarmee elvarmee1;
        private kraft kraft1;
        private System.Windows.Forms.Button btnIHC;
        private System.Windows.Forms.Button btnKNX;
        private IHC ihc1;
        private KNX knx1;
        private System.Windows.Forms.Button btnText;
        public ELText elText1;
        private System.Windows.Forms.Label lblLinetypelist;
        private System.Windows.Forms.Button btnPUS;
        private PUS pus1;
        private System.Windows.Forms.GroupBox attributes;
        private System.Windows.Forms.RadioButton eavstang;
        private System.Windows.Forms.RadioButton edialogruta;
        private System.Windows.Forms.RadioButton ekommandorad;
    }
}
