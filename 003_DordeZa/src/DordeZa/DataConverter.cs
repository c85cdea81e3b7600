/*
 * Moves values between a DataMap and the input controls of one control collection (one group box;
 * nested groups are passed one by one). A control's key is its name; on a slot page (a
 * SystemSettings control on tab "1".."10") the key is the name plus the section code of the class
 * key in GblVal.cklass (loading) or GblVal.pklass (saving) plus the tab text, e.g. SysName + 620 + 3.
 * Every control met is registered under its key in GblVal.ControlsCollection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using iutility;

namespace DordeZa
{
    public static class DataConverter
    {
        public static void DataMapToCtls(DataMap dm, Control.ControlCollection ctls)
        {
            string suffix = SlotSuffix(ctls, GblVal.cklass);
            foreach (Control c in ctls)
            {
                if (!IsSetting(c)) continue;
                string key = c.Name + suffix;
                GblVal.ControlsCollection[key] = c;
                object value = dm[key];
                if (value == null) continue;
                if (c is CheckBox) ((CheckBox)c).Checked = Convert.ToBoolean(value);
                else if (c is RadioButton) ((RadioButton)c).Checked = Convert.ToBoolean(value);
                else if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDownList)
                    ((ComboBox)c).SelectedIndex = ((ComboBox)c).FindStringExact(Convert.ToString(value));
                else c.Text = Convert.ToString(value);
            }
        }

        public static DataMap CtlsToDataMap(Control.ControlCollection ctls)
        {
            DataMap dm = new DataMap();
            string suffix = SlotSuffix(ctls, GblVal.pklass);
            foreach (Control c in ctls)
            {
                if (!IsSetting(c)) continue;
                string key = c.Name + suffix;
                GblVal.ControlsCollection[key] = c;
                if (c is CheckBox) dm[key] = ((CheckBox)c).Checked;
                else if (c is RadioButton) dm[key] = ((RadioButton)c).Checked.ToString().ToLower();
                else dm[key] = c.Text;
            }
            return dm;
        }

        private static bool IsSetting(Control c)
        {
            return !string.IsNullOrEmpty(c.Name) && (c is TextBox || c is ComboBox || c is CheckBox || c is RadioButton);
        }

        /// <summary>Section code + tab text for the controls of a slot page, else "".</summary>
        private static string SlotSuffix(Control.ControlCollection ctls, string klass)
        {
            Control p = ctls.Owner;
            while (p != null && !(p is SystemSettings)) p = p.Parent;
            if (p == null || p.Parent == null || string.IsNullOrEmpty(klass)) return string.Empty;
            return klass.Split(' ').Last() + p.Parent.Text;
        }
    }
}
