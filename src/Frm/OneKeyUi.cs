/*
 * Small helpers the one-key dialogs share: a two-column grid of labelled rows laid over the
 * dialog's content area, number boxes, checked lists kept as comma-separated ids, and reading and
 * writing a dialog's last settings as JSON in savePath (aDialogOneKey.loadConfig/saveConfig under
 * the dialog's name).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.Frm
{
    internal static class OneKeyUi
    {
        /// <summary>
        /// A grid docked over the dialog above its bottom button panel.
        /// </summary>
        public static TableLayoutPanel Grid(aDialog dlg, int width, int height)
        {
            TableLayoutPanel t = new TableLayoutPanel();
            t.ColumnCount = 2;
            t.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            t.Dock = DockStyle.Fill;
            t.Padding = new Padding(5);
            t.Name = "grid";
            dlg.ClientSize = new System.Drawing.Size(width, height);
            dlg.Controls.Add(t);
            dlg.Controls.SetChildIndex(t, 0);
            return t;
        }

        /// <summary>
        /// Adds a row: the label on the left, the control filling the right column.
        /// </summary>
        public static T Row<T>(TableLayoutPanel t, string label, T ctl) where T : Control
        {
            int r = t.RowCount;
            t.RowCount = r + 1;
            t.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Label l = new Label();
            l.Text = label;
            l.AutoSize = true;
            l.Anchor = AnchorStyles.Left;
            t.Controls.Add(l, 0, r);
            ctl.Dock = DockStyle.Fill;
            t.Controls.Add(ctl, 1, r);
            return ctl;
        }

        /// <summary>
        /// Adds a row that takes the rest of the height (lists).
        /// </summary>
        public static T FillRow<T>(TableLayoutPanel t, string label, T ctl) where T : Control
        {
            Row(t, label, ctl);
            t.RowStyles[t.RowStyles.Count - 1] = new RowStyle(SizeType.Percent, 100F);
            return ctl;
        }

        public static NumericUpDown Num(decimal min, decimal max, decimal value)
        {
            NumericUpDown n = new NumericUpDown();
            n.Minimum = min;
            n.Maximum = max;
            n.Value = Math.Max(min, Math.Min(max, value));
            return n;
        }

        public static void SetNum(NumericUpDown n, decimal value)
        {
            n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, value));
        }

        public static ComboBox Choice(params string[] items)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            if (items.Length > 0)
                c.SelectedIndex = 0;
            return c;
        }

        public static void SetChoice(ComboBox c, int index)
        {
            if (index >= 0 && index < c.Items.Count)
                c.SelectedIndex = index;
        }

        public static CheckedListBox CheckList(string displayMember)
        {
            CheckedListBox lb = new CheckedListBox();
            lb.CheckOnClick = true;
            lb.IntegralHeight = false;
            if (displayMember != null)
                lb.DisplayMember = displayMember;
            return lb;
        }

        /// <summary>
        /// Ticks the items whose key is in the comma-separated id list.
        /// </summary>
        public static void CheckIds<T>(CheckedListBox lb, string ids, Func<T, int> key)
        {
            if (string.IsNullOrEmpty(ids))
                return;
            List<int> l = AP.getCids(ids);
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (lb.Items[i] is T && l.Contains(key((T)lb.Items[i])))
                    lb.SetItemChecked(i, true);
            }
        }

        public static List<T> Checked<T>(CheckedListBox lb)
        {
            return lb.CheckedItems.OfType<T>().ToList();
        }

        public static string CheckedIds<T>(CheckedListBox lb, Func<T, int> key)
        {
            return string.Join(",", Checked<T>(lb).Select(n => key(n).ToString()).ToArray());
        }

        /// <summary>
        /// The settings saved by the last OK, or null when there are none or they cannot be read.
        /// </summary>
        public static T Load<T>(aDialogOneKey dlg) where T : class
        {
            if (string.IsNullOrEmpty(dlg.savePath))
                return null;
            try
            {
                dlg.configName = dlg.Name + ".config";
                return dlg.loadConfig<T>();
            }
            catch
            {
                return null;
            }
        }

        public static void Save(aDialogOneKey dlg, object cts)
        {
            if (string.IsNullOrEmpty(dlg.savePath) || cts == null)
                return;
            try
            {
                dlg.configName = dlg.Name + ".config";
                dlg.saveConfig(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(cts));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
