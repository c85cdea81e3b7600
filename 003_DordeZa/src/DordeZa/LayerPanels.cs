/*
 * The class panels of page 0 of the settings dialog, shaped like PUS: one group box holding, for
 * each item of the class, a label and a text box for its layer name. A text box is named by its
 * settings key E_<section><code> and tagged "layer", so DataConverter, OK's validation and SetFocus
 * find it (SetFocus goes from the box through the group box to the panel's name).
 */
using System.Windows.Forms;

namespace DordeZa
{
    public class LayerPanel : UserControl
    {
        private GroupBox groupBox1;

        protected LayerPanel(string title, string section, string[] items)
        {
            groupBox1 = new GroupBox { Name = "groupBox1", Text = title, Location = new System.Drawing.Point(3, 3), Size = new System.Drawing.Size(538, 40 + 26 * items.Length / 2) };
            for (int i = 0; i < items.Length / 2; i++)
            {
                int y = 23 + 26 * i;
                groupBox1.Controls.Add(new Label { Name = "label" + i, Text = items[2 * i + 1], AutoSize = true, Location = new System.Drawing.Point(6, y) });
                groupBox1.Controls.Add(new TextBox { Name = "E_" + section + items[2 * i], Tag = "layer", Location = new System.Drawing.Point(425, y - 4), Size = new System.Drawing.Size(100, 20), TabIndex = i });
            }
            Controls.Add(groupBox1);
            Size = new System.Drawing.Size(547, 431);
        }

        /// <summary>The seven items every class has: code, label text.</summary>
        protected static string[] Items(string name)
        {
            return new[] { "00", "Sammansatt " + name, "00V", "Text " + name, "10", "Centralutrustning " + name, "20", "Ledningar " + name,
                "40", "Apparater " + name, "80", "Märkning, dokumentation " + name, "90", "Övrigt " + name };
        }
    }

    public class kraft : LayerPanel { public kraft() : base("Kraft", "620", Items("kraft")) { } }
    public class Belysning : LayerPanel { public Belysning() : base("Belysning", "631", Items("belysning")) { } }
    public class Elvarmee : LayerPanel { public Elvarmee() : base("Elvärme", "632", Items("elvärme")) { } }
    public class Motordrift : LayerPanel { public Motordrift() : base("Motordrift", "633", Items("motordrift")) { } }
    public class Nodbelysning : LayerPanel { public Nodbelysning() : base("Nödbelysning", "634", Items("nödbelysning")) { } }
    public class Tele : LayerPanel { public Tele() : base("Tele", "641", Items("tele")) { } }
    public class LData : LayerPanel { public LData() : base("Data", "643", Items("data")) { } }
    public class Sakerhet : LayerPanel { public Sakerhet() : base("Säkerhet", "644", Items("säkerhet")) { } }
    public class Brand : LayerPanel { public Brand() : base("Brand", "646", Items("brand")) { } }
    public class KNX : LayerPanel { public KNX() : base("KNX", "681", Items("KNX")) { } }
    public class IHC : LayerPanel { public IHC() : base("IHC", "682", Items("IHC")) { } }
}
