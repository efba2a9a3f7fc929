/*
 * The label-and-box rows the settings dialogs lay their fields out in, as ConfigFrmBuild does with
 * its table panels: one row a field, check boxes across both columns, and list rows with 添加
 * and 删除 buttons; the table scrolls when the rows are taller than the dialog. PickCity fills a city box (and a hero box that follows it) from the
 * dialog's game once the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFields : TableLayoutPanel
    {
        public ConfigFields()
        {
            this.ColumnCount = 2;
            this.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.Dock = DockStyle.Fill;
            this.AutoScroll = true;
            this.RowCount = 0;
        }

        private void add(Control label, Control c, SizeType st, float height)
        {
            int row = this.RowCount++;
            this.RowStyles.Add(new RowStyle(st, height));
            this.AutoScrollMinSize = new Size(0, this.AutoScrollMinSize.Height + (int)height);
            c.Dock = DockStyle.Fill;
            if (label == null)
            {
                this.Controls.Add(c, 0, row);
                this.SetColumnSpan(c, 2);
            }
            else
            {
                this.Controls.Add(label, 0, row);
                this.Controls.Add(c, 1, row);
            }
        }

        /// <summary>
        /// A labelled row; the box is named after the setting it edits.
        /// </summary>
        public T Row<T>(string name, string label, T c) where T : Control
        {
            c.Name = name;
            add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight }, c, SizeType.Absolute, 26F);
            return c;
        }

        public CheckBox Check(string name, string text)
        {
            CheckBox c = new CheckBox { Name = name, Text = text };
            add(null, c, SizeType.Absolute, 24F);
            return c;
        }

        public NumericUpDown Number(string name, string label, int min, int max)
        {
            return Row(name, label, new NumericUpDown { Minimum = min, Maximum = max });
        }

        public TextBox Input(string name, string label)
        {
            return Row(name, label, new TextBox());
        }

        public ComboBox Choice(string name, string label, params string[] items)
        {
            ComboBox c = Row(name, label, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            c.Items.AddRange(items);
            if (items.Length > 0)
                c.SelectedIndex = 0;
            return c;
        }

        /// <summary>
        /// A list of items with 添加 and 删除 below it; 删除 removes the selected rows, 添加 runs
        /// onAdd.
        /// </summary>
        public ListObjectBox List(string name, IContainer components, EventHandler onAdd)
        {
            ListObjectBox lb = new ListObjectBox(components) { Name = name, IntegralHeight = false, HorizontalScrollbar = true, SelectionMode = SelectionMode.MultiExtended };
            add(null, lb, SizeType.Absolute, 150F);
            FlowLayoutPanel p = new FlowLayoutPanel();
            Button btAdd = new Button { Text = "添加", Width = 70 };
            Button btDel = new Button { Text = "删除", Width = 70 };
            btAdd.Click += onAdd;
            btDel.Click += (s, e) => lb.RemoveSelected();
            p.Controls.Add(btAdd);
            p.Controls.Add(btDel);
            add(null, p, SizeType.Absolute, 32F);
            return lb;
        }

        /// <summary>
        /// Sets a box's value, kept inside its range.
        /// </summary>
        public static void SetValue(NumericUpDown n, decimal v)
        {
            n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, v));
        }

        /// <summary>
        /// Once dlg is shown, fills cityBox with the player's cities; choosing a city fills
        /// heroBox (if any) with that city's heroes. A city or hero id in a box's Tag is selected
        /// when it appears.
        /// </summary>
        public static void PickCity(aConfigDialog dlg, ComboBox cityBox, ComboBox heroBox)
        {
            cityBox.DropDownStyle = ComboBoxStyle.DropDownList;
            cityBox.DisplayMember = "name";
            if (heroBox != null)
            {
                heroBox.DropDownStyle = ComboBoxStyle.DropDownList;
                cityBox.SelectedIndexChanged += (s, e) =>
                {
                    heroBox.Items.Clear();
                    rxcityi c = cityBox.SelectedItem as rxcityi;
                    if (c == null)
                        return;
                    foreach (ItemHero h in dlg.GetCityHeros(c.cid))
                    {
                        heroBox.Items.Add(h);
                        if (heroBox.Tag is int && h.hid == (int)heroBox.Tag)
                            heroBox.SelectedItem = h;
                    }
                };
            }
            dlg.Load += (s, e) => ThreadPool.QueueUserWorkItem(x =>
            {
                List<rxcityi> citys = dlg.GetUserCitys();
                if (dlg.IsDisposed)
                    return;
                dlg.Invoke(new Action(() =>
                {
                    cityBox.Items.Clear();
                    foreach (rxcityi c in citys)
                    {
                        cityBox.Items.Add(c);
                        if (cityBox.Tag is int && c.cid == (int)cityBox.Tag)
                            cityBox.SelectedItem = c;
                    }
                }));
            });
        }
    }
}
