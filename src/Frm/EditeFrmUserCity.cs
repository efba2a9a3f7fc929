/*
 * A dialog that shows a list of cities, preselects those named in a given id string and, on OK,
 * turns the user's selection back into an id string in result. Callers run LoadCitys, may call
 * SetCheckType, then show the dialog; the Load handler applies the preselection and BeforeOK
 * builds result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using DraneTro.Command;
using System.Collections;
using DraneTro.rConfigs;
using DraneTro.rControls;
using System.Web.Script.Serialization;
namespace DraneTro.Frm
{
    internal class EditeFrmUserCity : aDialog
    {
        public EditeFrmUserCity()
        {
            InitializeComponent();
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            while (true)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                        break;
                    }
                    break;
                }
                break;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditeFrmUserCity));
            this.listObjectBox1 = new DraneTro.rControls.ListObjectBox(components);
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.listObjectBox1.BindObjects = (System.Collections.ArrayList)resources.GetObject("listObjectBox1.BindObjects");
            this.listObjectBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listObjectBox1.FormattingEnabled = true;
            this.listObjectBox1.IsMutixColor = true;
            this.listObjectBox1.ItemHeight = 12;
            this.listObjectBox1.Location = new System.Drawing.Point(3, 31);
            this.listObjectBox1.Name = "listObjectBox1";
            this.listObjectBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listObjectBox1.Size = new System.Drawing.Size(179, 244);
            this.listObjectBox1.TabIndex = 1;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(179, 28);
            this.label2.TabIndex = 2;
            this.label2.Text = "选中哪些城使用武将";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            tableLayoutPanel1.Controls.Add(this.listObjectBox1, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(185, 280);
            tableLayoutPanel1.TabIndex = 3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(185, 317);
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.SetChildIndex(tableLayoutPanel1, 0);
            this.Name = "EditeFrm_UserCity";
            this.Text = "战法养成配置";
            this.Load += new System.EventHandler(this.EditeFrmUserCity_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Must run before the form loads, because EditeFrmUserCity_Load filters citys against
        /// cityStr; it clears the list and rebinds it to vcitys.
        /// </summary>
        public void LoadCitys(List<rControls.rxcityi> vcitys, string selecStr)
        {
            this.citys = vcitys;
            this.cityStr = selecStr;
            this.listObjectBox1.RemoveAll();
            this.listObjectBox1.BindObjects = DraneTro.rControls.ListObjectBox.CreateList(this.citys);

        }

        /// <summary>
        /// Only ever switches to single selection; passing false keeps the current mode, which is
        /// MultiSimple as set in InitializeComponent.
        /// </summary>
        public void SetCheckType(bool isSingleSelect)
        {
            while (true)
            {
                if (isSingleSelect)
                {
                    this.listObjectBox1.SelectionMode = System.Windows.Forms.SelectionMode.One;
                    break;
                }
                break;
            }
        }

        private void EditeFrmUserCity_Load(object sender, EventArgs e)
        {
            // The id list derived from cityStr is rebuilt for each city tested.
            List<DraneTro.rControls.rxcityi> selabels = this.citys.Where(n => AP.getCidStrList(cityStr).Contains(n.cid)).ToList();
            this.listObjectBox1.SetSelects(selabels);
        }
        protected override bool BeforeOK()
        {
            // result is filled from the selected cities' cid values before the base check runs, so
            // it is set whatever base.BeforeOK returns.
            result = AP.getListCidStr(this.listObjectBox1.SelectObjects.ToArray().Select(n => (n as DraneTro.rControls.rxcityi).cid).ToList());
            var recvd = base.BeforeOK();
            return recvd;
        }

        private System.ComponentModel.IContainer components;
        private DraneTro.rControls.ListObjectBox listObjectBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        List<DraneTro.rControls.rxcityi> citys;
        String cityStr;
        public String result;
    }
}
