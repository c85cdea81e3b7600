/*
 * Defines a fixed settings panel that pairs each equipotential bonding or lightning protection
 * item with a text box for its layer name. All controls are built in InitializeComponent, and the
 * only cleanup beyond the base control is disposing the components container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DordeZa
{
    public class PUS : UserControl
    {
        private GroupBox groupBox14;
        /// <summary>
        /// Each E_ text box, including E_66000V, is 100×20 at x = 425 and has Tag "layer". Its
        /// matching label sits on the same row at the left edge.
        /// </summary>
        private TextBox E_66042;
        private Label label4;
        private TextBox E_66090;
        private TextBox E_66053;
        private TextBox E_66000V;
        private TextBox E_66052;
        private TextBox E_66091;
        private TextBox E_66051;
        private TextBox E_66050;
        private TextBox E_66041;
        private TextBox E_66040;
        private TextBox E_66022;
        private TextBox E_66021;
        private TextBox E_66020;
        private TextBox E_66001;
        private TextBox E_66000;
        private Label label58;
        private Label label2;
        private Label label59;
        private Label label1;
        private Label label60;
        private Label label61;
        private Label label62;
        private Label label64;
        private Label label65;
        private Label label66;
        private Label label67;
        private Label label68;
        private Label label69;
        private Label label70;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PUS()
        {
            // Creates the group box, the fifteen text boxes and the fourteen labels, then adds
            // them to the panel.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container stays null unless components get added to it. The null
            // check lets disposal skip it in that case, while the base class still disposes the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.E_66042 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.E_66090 = new System.Windows.Forms.TextBox();
            this.E_66053 = new System.Windows.Forms.TextBox();
            this.E_66000V = new System.Windows.Forms.TextBox();
            this.E_66052 = new System.Windows.Forms.TextBox();
            this.E_66091 = new System.Windows.Forms.TextBox();
            this.E_66051 = new System.Windows.Forms.TextBox();
            this.E_66050 = new System.Windows.Forms.TextBox();
            this.E_66041 = new System.Windows.Forms.TextBox();
            this.E_66040 = new System.Windows.Forms.TextBox();
            this.E_66022 = new System.Windows.Forms.TextBox();
            this.E_66021 = new System.Windows.Forms.TextBox();
            this.E_66020 = new System.Windows.Forms.TextBox();
            this.E_66001 = new System.Windows.Forms.TextBox();
            this.E_66000 = new System.Windows.Forms.TextBox();
            this.label58 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.label70 = new System.Windows.Forms.Label();
            this.groupBox14.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.E_66042);
            this.groupBox14.Controls.Add(this.label4);
            this.groupBox14.Controls.Add(this.E_66090);
            this.groupBox14.Controls.Add(this.E_66053);
            this.groupBox14.Controls.Add(this.E_66000V);
            this.groupBox14.Controls.Add(this.E_66052);
            this.groupBox14.Controls.Add(this.E_66091);
            this.groupBox14.Controls.Add(this.E_66051);
            this.groupBox14.Controls.Add(this.E_66050);
            this.groupBox14.Controls.Add(this.E_66041);
            this.groupBox14.Controls.Add(this.E_66040);
            this.groupBox14.Controls.Add(this.E_66022);
            this.groupBox14.Controls.Add(this.E_66021);
            this.groupBox14.Controls.Add(this.E_66020);
            this.groupBox14.Controls.Add(this.E_66001);
            this.groupBox14.Controls.Add(this.E_66000);
            this.groupBox14.Controls.Add(this.label58);
            this.groupBox14.Controls.Add(this.label2);
            this.groupBox14.Controls.Add(this.label59);
            this.groupBox14.Controls.Add(this.label1);
            this.groupBox14.Controls.Add(this.label60);
            this.groupBox14.Controls.Add(this.label61);
            this.groupBox14.Controls.Add(this.label62);
            this.groupBox14.Controls.Add(this.label64);
            this.groupBox14.Controls.Add(this.label65);
            this.groupBox14.Controls.Add(this.label66);
            this.groupBox14.Controls.Add(this.label67);
            this.groupBox14.Controls.Add(this.label68);
            this.groupBox14.Controls.Add(this.label69);
            this.groupBox14.Controls.Add(this.label70);
            this.groupBox14.Location = new System.Drawing.Point(6, 5);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(534, 420);
            this.groupBox14.TabIndex = 12;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Spänningsutjämning / Åskledare";
            // 
            // E_66042
            // 
            this.E_66042.Location = new System.Drawing.Point(425, 197);
            this.E_66042.Name = "E_66042";
            this.E_66042.Size = new System.Drawing.Size(100, 20);
            this.E_66042.TabIndex = 16;
            this.E_66042.Tag = "layer";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 201);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(186, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Fästdon för apparater, ledningar (J2.6)";
            // 
            // E_66090
            // 
            this.E_66090.Location = new System.Drawing.Point(425, 319);
            this.E_66090.Name = "E_66090";
            this.E_66090.Size = new System.Drawing.Size(100, 20);
            this.E_66090.TabIndex = 11;
            this.E_66090.Tag = "layer";
            // 
            // E_66053
            // 
            this.E_66053.Location = new System.Drawing.Point(425, 294);
            this.E_66053.Name = "E_66053";
            this.E_66053.Size = new System.Drawing.Size(100, 20);
            this.E_66053.TabIndex = 10;
            this.E_66053.Tag = "layer";
            // 
            // E_66000V
            // 
            this.E_66000V.Location = new System.Drawing.Point(425, 366);
            this.E_66000V.Name = "E_66000V";
            this.E_66000V.Size = new System.Drawing.Size(100, 20);
            this.E_66000V.TabIndex = 13;
            this.E_66000V.Tag = "layer";
            // 
            // E_66052
            // 
            this.E_66052.Location = new System.Drawing.Point(425, 269);
            this.E_66052.Name = "E_66052";
            this.E_66052.Size = new System.Drawing.Size(100, 20);
            this.E_66052.TabIndex = 9;
            this.E_66052.Tag = "layer";
            // 
            // E_66091
            // 
            this.E_66091.Location = new System.Drawing.Point(425, 342);
            this.E_66091.Name = "E_66091";
            this.E_66091.Size = new System.Drawing.Size(100, 20);
            this.E_66091.TabIndex = 12;
            this.E_66091.Tag = "layer";
            // 
            // E_66051
            // 
            this.E_66051.Location = new System.Drawing.Point(425, 245);
            this.E_66051.Name = "E_66051";
            this.E_66051.Size = new System.Drawing.Size(100, 20);
            this.E_66051.TabIndex = 8;
            this.E_66051.Tag = "layer";
            // 
            // E_66050
            // 
            this.E_66050.Location = new System.Drawing.Point(425, 222);
            this.E_66050.Name = "E_66050";
            this.E_66050.Size = new System.Drawing.Size(100, 20);
            this.E_66050.TabIndex = 7;
            this.E_66050.Tag = "layer";
            // 
            // E_66041
            // 
            this.E_66041.Location = new System.Drawing.Point(425, 172);
            this.E_66041.Name = "E_66041";
            this.E_66041.Size = new System.Drawing.Size(100, 20);
            this.E_66041.TabIndex = 6;
            this.E_66041.Tag = "layer";
            // 
            // E_66040
            // 
            this.E_66040.Location = new System.Drawing.Point(425, 145);
            this.E_66040.Name = "E_66040";
            this.E_66040.Size = new System.Drawing.Size(100, 20);
            this.E_66040.TabIndex = 5;
            this.E_66040.Tag = "layer";
            // 
            // E_66022
            // 
            this.E_66022.Location = new System.Drawing.Point(425, 119);
            this.E_66022.Name = "E_66022";
            this.E_66022.Size = new System.Drawing.Size(100, 20);
            this.E_66022.TabIndex = 4;
            this.E_66022.Tag = "layer";
            // 
            // E_66021
            // 
            this.E_66021.Location = new System.Drawing.Point(425, 93);
            this.E_66021.Name = "E_66021";
            this.E_66021.Size = new System.Drawing.Size(100, 20);
            this.E_66021.TabIndex = 3;
            this.E_66021.Tag = "layer";
            // 
            // E_66020
            // 
            this.E_66020.Location = new System.Drawing.Point(425, 68);
            this.E_66020.Name = "E_66020";
            this.E_66020.Size = new System.Drawing.Size(100, 20);
            this.E_66020.TabIndex = 2;
            this.E_66020.Tag = "layer";
            // 
            // E_66001
            // 
            this.E_66001.Location = new System.Drawing.Point(425, 45);
            this.E_66001.Name = "E_66001";
            this.E_66001.Size = new System.Drawing.Size(100, 20);
            this.E_66001.TabIndex = 1;
            this.E_66001.Tag = "layer";
            // 
            // E_66000
            // 
            this.E_66000.Location = new System.Drawing.Point(425, 19);
            this.E_66000.Name = "E_66000";
            this.E_66000.Size = new System.Drawing.Size(100, 20);
            this.E_66000.TabIndex = 0;
            this.E_66000.Tag = "layer";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(7, 322);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(133, 13);
            this.label58.TabIndex = 0;
            this.label58.Text = "Övrigt Spänningsutjämning";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 369);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Text PUS / Åskledare";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(7, 297);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(139, 13);
            this.label59.TabIndex = 0;
            this.label59.Text = "Åskledarmateriel (J8.2, J8.7)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 345);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Skyddsbeläggningar (P3)";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(6, 272);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(228, 13);
            this.label60.TabIndex = 0;
            this.label60.Text = "Emp-skydd, skyddsanord mot statel (J8.3, J8.4)";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(6, 248);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(171, 13);
            this.label61.TabIndex = 0;
            this.label61.Text = "Jordtag, jordledare m m (J8.1, J8.5)";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(6, 225);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(171, 13);
            this.label62.TabIndex = 0;
            this.label62.Text = "Ledningar Spänningsutj. Åskleadre";
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(6, 175);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(139, 13);
            this.label64.TabIndex = 0;
            this.label64.Text = "Rör, genomföringar m m (J3)\t";
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(6, 148);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(162, 13);
            this.label65.TabIndex = 0;
            this.label65.Text = "Kanalisation Spänningsutjämning";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(6, 122);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(238, 13);
            this.label66.TabIndex = 0;
            this.label66.Text = "Överspännings-, övervakningsskydd (V2.4, V2.6)";
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(6, 96);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(176, 13);
            this.label67.TabIndex = 0;
            this.label67.Text = "Säkringar, jordfelsbrytare m m (V2.3)";
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(6, 69);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(184, 13);
            this.label68.TabIndex = 0;
            this.label68.Text = "Centralutrustning Spänningsutjämning";
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(6, 45);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(196, 13);
            this.label69.TabIndex = 0;
            this.label69.Text = "Märkning, provning, dokumentation (A7)";
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(6, 23);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(163, 13);
            this.label70.TabIndex = 0;
            this.label70.Text = "Sammansatt Spänningsutjämning";
            // 
            // PUS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox14);
            this.Name = "PUS";
            this.Size = new System.Drawing.Size(547, 431);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
