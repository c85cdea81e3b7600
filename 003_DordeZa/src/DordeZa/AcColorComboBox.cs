/*
 * Colour picker holding the CAD colour index list: ByBlock, ByLayer, the seven named colours, then
 * the numbers 8 to 255. Items are drawn with a swatch of the colour. ColorIndex is the CAD colour
 * index of the selected item (ByBlock 0, ByLayer 256).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DordeZa
{
    public class AcColorComboBox : ComboBox
    {
        private static readonly string[] Named = { "ByBlock", "Red", "Yellow", "Green", "Cyan", "Blue", "Magenta", "White" };

        public AcColorComboBox()
        {
            Items.Add("ByBlock");
            Items.Add("ByLayer");
            for (int i = 1; i < 256; i++) Items.Add(i < 8 ? Named[i] : i.ToString());
        }

        public short ColorIndex
        {
            get { return (short)(SelectedIndex == 1 ? 256 : SelectedIndex < 1 ? 0 : SelectedIndex - 1); }
            set { if (Items.Count > 0) SelectedIndex = value == 256 ? 1 : value == 0 ? 0 : value + 1; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 14, e.Bounds.Height - 4);
                using (Brush b = new SolidBrush(ToColor(e.Index < 2 ? 7 : e.Index - 1)))
                    e.Graphics.FillRectangle(b, swatch);
                e.Graphics.DrawRectangle(Pens.Black, swatch);
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(e.Bounds.X + 20, e.Bounds.Y), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>Approximate RGB of a CAD colour index: 1-9 fixed, 10-249 by hue, 250-255 greys.</summary>
        private static Color ToColor(int aci)
        {
            Color[] low = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.Gray, Color.Silver };
            if (aci < 10) return low[aci];
            if (aci >= 250) { int g = 51 + (aci - 250) * 40; return Color.FromArgb(g, g, g); }
            double hue = (aci / 10 - 1) * 15.0, value = 1.0 - (aci % 10 / 2) * 0.2, sat = aci % 2 == 0 ? 1.0 : 0.5;
            double c = value * sat, x = c * (1 - Math.Abs(hue / 60 % 2 - 1)), m = value - c;
            double[] rgb = hue < 60 ? new[] { c, x, 0 } : hue < 120 ? new[] { x, c, 0 } : hue < 180 ? new[] { 0, c, x }
                : hue < 240 ? new[] { 0, x, c } : hue < 300 ? new[] { x, 0, c } : new[] { c, 0, x };
            return Color.FromArgb((int)((rgb[0] + m) * 255), (int)((rgb[1] + m) * 255), (int)((rgb[2] + m) * 255));
        }
    }
}
