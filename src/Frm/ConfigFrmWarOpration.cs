/*
 * Edits a per-city list of automation entries and serializes it together with an account-binding
 * flag. LoadParameterString builds the working configuration CTS, restores checkBox11, and fills
 * listObjectBox2 with the stored entries. On load, a thread-pool worker fetches the user's cities
 * and marshals them back with Invoke to fill listObjectBox1. Checked action boxes carry their
 * bound account text in Tag, shown by a green background; button10 validates the controls and adds
 * one ItemWoObject per city, while selecting an entry copies it back into the controls.
 * SaveParameterString rebuilds CTS from the list and returns its JSON.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DraneTro.rControls;
using System.Linq;
using DraneTro.rConfigs;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Runtime.CompilerServices;
namespace DraneTro.Frm
{
	/// <summary>
	/// 征战挂机自动设置配置窗口
	/// </summary>
	internal class ConfigFrmWarOpration : aConfigDialog
	{
		public ConfigFrmWarOpration()
		{
			InitializeComponent();
			_at = DraneTro.rObjects.AutoType.战斗指挥;
			WOobjects = new List<rxcityi>();
		}

		/// <summary>
		/// Disposes the designer's components container when disposing is true, then lets the base
		/// dialog release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
        /// <summary>
        /// panel4 is docked to the top and holds the selectors; listObjectBox2 fills the rest.
        /// numericUpDown1 is limited to 1–60 and starts at 30. The action boxes checkBox3, 4, 5, 7,
        /// 9 and 10 all share checkBox10_MouseDown for right-clicks, while checkBox2 and checkBox6
        /// have no handlers. The final SetChildIndex calls leave listObjectBox2 frontmost, then
        /// panel4, then panel1. WinForms docks from the back of the z-order, so the Fill list gets
        /// only the space the other panels leave.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigFrmWarOpration));
            this.components = new System.ComponentModel.Container();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listObjectBox1 = new DraneTro.rControls.ListObjectBox(this.components);
          
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.listObjectBox2 = new DraneTro.rControls.ListObjectBox(this.components);
            this.panel4 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();

            base.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();

            this.panel1.Location = new System.Drawing.Point(0, 450);
            this.panel1.Size = new System.Drawing.Size(426, 41);
            
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.textBox1);
            this.panel3.Controls.Add(this.numericUpDown1);
            this.panel3.Location = new System.Drawing.Point(214, 27);
            this.panel3.Name = RxString.RxGetString(RxS.panel3);
            this.panel3.Size = new System.Drawing.Size(165, 51);
            this.panel3.TabIndex = 8;

            this.textBox1.Location = new System.Drawing.Point(77, 26);
            this.textBox1.Name = RxString.RxGetString(RxS.textBox1);
            this.textBox1.Size = new System.Drawing.Size(77, 21);
            this.textBox1.TabIndex = 6;
            this.textBox1.Text = RxString.RxGetString(RxS.textBox1_Text);

            this.numericUpDown1.Location = new System.Drawing.Point(48, 2);
            this.numericUpDown1.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1.Name = RxString.RxGetString(RxS.numericUpDown1);
            this.numericUpDown1.Size = new System.Drawing.Size(35, 21);
            this.numericUpDown1.TabIndex = 7;
            this.numericUpDown1.Value = new decimal(new int[] { 30, 0, 0, 0 });

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 5);
            this.label3.Name = RxString.RxGetString(RxS.label3);
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = RxString.RxGetString(RxS.label3_Text);

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(84, 7);
            this.label4.Name = RxString.RxGetString(RxS.label4);
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = RxString.RxGetString(RxS.label4_Text);

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 29);
            this.label5.Name = RxString.RxGetString(RxS.label5);
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = RxString.RxGetString(RxS.label5_Text);

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 7);
            this.label2.Name = RxString.RxGetString(RxS.label2);
            this.label2.Size = new System.Drawing.Size(87, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = RxString.RxGetString(RxS.促退后);
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            
            this.listObjectBox1.BindObjects = ((System.Collections.ArrayList)(resources.GetObject("listObjectBox1.BindObjects")));
            this.listObjectBox1.FormattingEnabled = true;
            this.listObjectBox1.ItemHeight = 12;
            this.listObjectBox1.Location = new System.Drawing.Point(12, 26);
            this.listObjectBox1.Name = RxString.RxGetString(RxS.listObjectBox1);
            this.listObjectBox1.Size = new System.Drawing.Size(114, 184);
            this.listObjectBox1.TabIndex = 2;
            this.listObjectBox1.IsMutixColor = true;
            this.listObjectBox1.SelectedValueChanged += new System.EventHandler(this.listObjectBox1_SelectedValueChanged);
            this.groupBox1.Size = new System.Drawing.Size(179, 43);

            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(138, 31);
            this.checkBox1.Name = RxString.RxGetString(RxS.checkBox1);
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = RxString.RxGetString(RxS.checkBox1_Text);
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(138, 59);
            this.checkBox2.Name = RxString.RxGetString(RxS.checkBox2);
            this.checkBox2.Size = new System.Drawing.Size(72, 16);
            this.checkBox2.TabIndex = 5;
            this.checkBox2.Text = RxString.RxGetString(RxS.找回);
            this.checkBox2.UseVisualStyleBackColor = true;

            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(138, 96);
            this.checkBox3.Name = RxString.RxGetString(RxS.checkBox3);
            this.checkBox3.Size = new System.Drawing.Size(48, 16);
            this.checkBox3.TabIndex = 9;
            this.checkBox3.Text = RxString.RxGetString(RxS.治疗);
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            this.checkBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox10_MouseDown);
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(286, 96);
            this.checkBox4.Name = RxString.RxGetString(RxS.checkBox4);
            this.checkBox4.Size = new System.Drawing.Size(48, 16);
            this.checkBox4.TabIndex = 10;
            this.checkBox4.Text = RxString.RxGetString(RxS.盟粮);
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            this.checkBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox10_MouseDown);

            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(138, 122);
            this.checkBox5.Name = RxString.RxGetString(RxS.checkBox5);
            this.checkBox5.Size = new System.Drawing.Size(60, 16);
            this.checkBox5.TabIndex = 11;
            this.checkBox5.Text = RxString.RxGetString(RxS.野地);
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            this.checkBox5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox10_MouseDown);
            
            this.checkBox6.AutoSize = true;
            this.checkBox6.Location = new System.Drawing.Point(138, 151);
            this.checkBox6.Name = RxString.RxGetString(RxS.checkBox6);
            this.checkBox6.Size = new System.Drawing.Size(222, 16);
            this.checkBox6.TabIndex = 20;
            this.checkBox6.Text = RxString.RxGetString(RxS.启用自动征战挂机);
            this.checkBox6.UseVisualStyleBackColor = true;

            this.checkBox7.AutoSize = true;
            this.checkBox7.Location = new System.Drawing.Point(286, 122);
            this.checkBox7.Name = RxString.RxGetString(RxS.checkBox7);
            this.checkBox7.Size = new System.Drawing.Size(60, 16);
            this.checkBox7.TabIndex = 13;
            this.checkBox7.Text = RxString.RxGetString(RxS.乱斗);
            this.checkBox7.UseVisualStyleBackColor = true;
            this.checkBox7.CheckedChanged += new System.EventHandler(this.checkBox7_CheckedChanged);
            this.checkBox7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox10_MouseDown);
            this.checkBox9.AutoSize = true;
            this.checkBox9.Location = new System.Drawing.Point(138, 177);
            this.checkBox9.Name = RxString.RxGetString(RxS.checkBox9);
            this.checkBox9.Size = new System.Drawing.Size(126, 16);
            this.checkBox9.TabIndex = 21;
            this.checkBox9.Text = RxString.RxGetString(RxS.江东六郡);
            this.checkBox9.UseVisualStyleBackColor = true;
            this.checkBox9.CheckedChanged += new System.EventHandler(this.checkBox9_CheckedChanged);
            this.checkBox9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox10_MouseDown);

            this.checkBox10.AutoSize = true;
            this.checkBox10.Location = new System.Drawing.Point(138, 203);
            this.checkBox10.Name = RxString.RxGetString(RxS.checkBox10);
            this.checkBox10.Size = new System.Drawing.Size(138, 16);
            this.checkBox10.TabIndex = 23;
            this.checkBox10.Text = RxString.RxGetString(RxS.湘楚浔南);
            this.checkBox10.UseVisualStyleBackColor = true;
            this.checkBox10.CheckedChanged += new System.EventHandler(this.checkBox10_CheckedChanged);
            this.checkBox10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox10_MouseDown);

            this.button9.Location = new System.Drawing.Point(171, 245);
            this.button9.Name = RxString.RxGetString(RxS.button9);
            this.button9.Size = new System.Drawing.Size(63, 26);
            this.button9.TabIndex = 25;
            this.button9.Text = RxString.RxGetString(RxS.扣除);
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            this.button10.Location = new System.Drawing.Point(94, 245);
            this.button10.Name = RxString.RxGetString(RxS.button10);
            this.button10.Size = new System.Drawing.Size(63, 26);
            this.button10.TabIndex = 26;
            this.button10.Text = RxString.RxGetString(RxS.返还);
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);

            this.groupBox1.Controls.Add(this.checkBox11);
            this.groupBox1.Location = new System.Drawing.Point(240, 228);
            this.groupBox1.Name = RxString.RxGetString(RxS.groupBox1);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = RxString.RxGetString(RxS.屯田状态);
            
            this.checkBox11.AutoSize = true;
            this.checkBox11.Location = new System.Drawing.Point(10, 20);
            this.checkBox11.Name = RxString.RxGetString(RxS.checkBox11);
            this.checkBox11.Size = new System.Drawing.Size(144, 16);
            this.checkBox11.TabIndex = 0;
            this.checkBox11.Text = RxString.RxGetString(RxS.挂机时设置为个人账户默认);
            this.checkBox11.UseVisualStyleBackColor = true;
            this.checkBox11.CheckedChanged += new System.EventHandler(this.checkBox11_CheckedChanged);
            this.checkBox11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox11_MouseDown);
            
            this.listObjectBox2.BindObjects = ((System.Collections.ArrayList)(resources.GetObject("listObjectBox2.BindObjects")));
            this.listObjectBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listObjectBox2.FormattingEnabled = true;
            this.listObjectBox2.HorizontalExtent = 580;
            this.listObjectBox2.ItemHeight = 12;
            this.listObjectBox2.Location = new System.Drawing.Point(0, 282);
            this.listObjectBox2.Name = RxString.RxGetString(RxS.listObjectBox2);
            this.listObjectBox2.Size = new System.Drawing.Size(426, 160);
            this.listObjectBox2.TabIndex = 28;
            this.listObjectBox2.HorizontalScrollbar = true;
            this.listObjectBox2.IsMutixColor = true;
            this.listObjectBox2.BackColor = System.Drawing.Color.Silver;
			this.listObjectBox2.SelectedValueChanged += new System.EventHandler(this.listObjectBox2_SelectedValueChanged);
            
            this.panel4.Controls.Add(this.checkBox1);
            this.panel4.Controls.Add(this.checkBox2);
            this.panel4.Controls.Add(this.panel3);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.listObjectBox1);
            this.panel4.Controls.Add(this.button9);
            this.panel4.Controls.Add(this.button10);
            this.panel4.Controls.Add(this.checkBox3);
            this.panel4.Controls.Add(this.checkBox4);
            this.panel4.Controls.Add(this.checkBox5);
            this.panel4.Controls.Add(this.checkBox6);
            this.panel4.Controls.Add(this.checkBox7);
            this.panel4.Controls.Add(this.groupBox1);
            this.panel4.Controls.Add(this.label6);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Controls.Add(this.checkBox9);
            this.panel4.Controls.Add(this.checkBox10);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = RxString.RxGetString(RxS.panel4);
            this.panel4.Size = new System.Drawing.Size(426, 282);
            this.panel4.TabIndex = 29;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 265);
            this.label6.Name = RxString.RxGetString(RxS.label6);
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 28;
            this.label6.Text = RxString.RxGetString(RxS.失败时);
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label7.Location = new System.Drawing.Point(94, 228);
            this.label7.Name = RxString.RxGetString(RxS.label7);
            this.label7.Size = new System.Drawing.Size(143, 12);
            this.label7.TabIndex = 29;
            this.label7.Text = RxString.RxGetString(RxS.挂机征战自动完成时择机触发屯田屯水城池列表无序即下列城池列表中任一城池为空闲状态即执行);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 491);
            this.Controls.Add(this.listObjectBox2);
            this.Controls.Add(this.panel4);
            this.DelayNumerMax = 30;
            this.DelayNumerTiJian = 1;
            this.DelayNumerValue = 1;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = RxString.RxGetString(RxS.RX);
            this.Text = RxString.RxGetString(RxS.征战挂机自动执行设置);
            this.Load += new System.EventHandler(this.ConfigFrmWarOpration_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            this.Controls.SetChildIndex(this.listObjectBox2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LoadParameterString(string CommandStr)
		{
			// When OkFormat does not report 正常 for LastCommandStr, the dialog starts from a
			// default ConfigWarOpration instead of parsing the stored text.
			if (ConfigWarOpration.OkFormat(LastCommandStr)!=FormatState.正常)
			{
				CTS = new ConfigWarOpration();
			}
			else
			{
				CTS = new ConfigWarOpration(LastCommandStr);
			}
			try
			{
				// With the flag set, checkBox11_CheckedChanged returns at once, so restoring the
				// saved value skips PublicClass.CheckContentZhanSu. The finally block clears the
				// flag even if restoring throws.
				isViewModle = true;
				checkBox11.Checked = CTS.isDefultAuto;
				// The account text is restored into Tag only for a checked box; an unchecked box
				// keeps whatever Tag it already had.
				if (checkBox11.Checked) checkBox11.Tag = CTS.isDefultAutoStr;
				
				CheckZhanCBState(checkBox11);
			}catch(Exception err){
				MessageBox.Show(err.Message);
			}finally{
				isViewModle = false;
			}
            // The list is emptied before rebinding, so loading twice does not leave stale entries
            // from the earlier load.
            listObjectBox2.RemoveAll();
            
             listObjectBox2.BindObjects = DraneTro.rControls.ListObjectBox.CreateList(CTS.items);
           
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string SaveParameterString()
		{
			string returnStr;
			// The account text is saved only while checkBox11 is checked; otherwise an empty
			// string is stored.
			CTS.isDefultAuto = checkBox11.Checked;
			CTS.isDefultAutoStr = checkBox11.Checked ? checkBox11.Tag.STR() : "";
            // Items are taken in the list's display order. This order becomes the order of
            // CTS.items in the JSON.
            CTS.items = listObjectBox2.BindObjects.ToArray().Select(n => n as ConfigWarOpration.ItemWoObject).ToList();
			
			returnStr=CTS.ToJsonString();

			return returnStr;
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool BeforeOK()
		{
			bool ok;
			// OK is refused when the default-account box is checked but no account text is bound;
			// in every other case the base dialog's check decides.
			if (checkBox11.Checked&&checkBox11.Tag.STR()=="")
			{
				MessageBox.Show("尚未绑定账户"); ok=false;
			}else
			{
				ok = base.BeforeOK();
			}

			return ok;
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
		void ConfigFrmWarOpration_Load(object sender, EventArgs e)
		{
			PosationLoad();
			// City loading runs on a pool thread so the form can appear before GetUserCitys
			// returns. ThreadInit marshals all control updates back through Invoke.
			ThreadPool.QueueUserWorkItem(ThreadInit);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetButtonState(string btnName,bool enabledFlag)
        {

            // Only the RxString.cb_1 key is handled, and it toggles listObjectBox1; any other name
            // does nothing.
            switch (btnName)
            {
            
                case RxString.cb_1:
                    listObjectBox1.Enabled = enabledFlag;
                    break;

                default:
                    break;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void listObjectBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            CheckState();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            CheckState();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckState()
        {
            // With no city selected, the method returns and leaves every control's Enabled state
            // as it was.
            rxcityi city=listObjectBox1.SelectObject as rxcityi;
            if(city==null)return;
            // A city counts as usable when its cid is zero or greater, and that decides which
            // options can be used.
            bool state=city.cid>=0;
         
            if(state){
                checkBox1.Enabled=checkBox2.Enabled=panel3.Enabled=true;
            }else{
                checkBox1.Enabled=checkBox2.Enabled=panel3.Enabled=false;
            }
            // panel3 and checkBox2 also need checkBox1 to be checked. For example, with cid 5 and
            // checkBox1 unchecked, checkBox1 is enabled but panel3 and checkBox2 stay disabled.
            panel3.Enabled=checkBox2.Enabled=checkBox1.Checked&&checkBox1.Enabled;

            // checkBox5, checkBox9 and checkBox10 are not touched here, so their Enabled state is
            // left unchanged.
            checkBox3.Enabled=
            checkBox7.Enabled=
            checkBox4.Enabled=
            checkBox6.Enabled=state;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox3_CheckedChanged(object sender, EventArgs e)
		{
            // Each action-box handler follows this pattern: skip while values are being restored,
            // otherwise call PublicClass.CheckContentZhanSu on the box and then recolor it from
            // its Tag.
            if(isViewModle)return;
            PublicClass.CheckContentZhanSu(checkBox3);
            CheckZhanCBState(checkBox3);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox4_CheckedChanged(object sender, EventArgs e)
		{
            if(isViewModle)return;
            PublicClass.CheckContentZhanSu(checkBox4);
            CheckZhanCBState(checkBox4);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox5_CheckedChanged(object sender, EventArgs e)
		{
            if (isViewModle) return;
            PublicClass.CheckContentZhanSu(checkBox5);
            CheckZhanCBState(checkBox5);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox7_CheckedChanged(object sender, EventArgs e)
		{
            if(isViewModle)return;
            PublicClass.CheckContentZhanSu(checkBox7);
            CheckZhanCBState(checkBox7);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox9_CheckedChanged(object sender, EventArgs e)
		{
            if(isViewModle)return;
            PublicClass.CheckContentZhanSu(checkBox9);
            CheckZhanCBState(checkBox9);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox10_CheckedChanged(object sender, EventArgs e)
		{
            if (isViewModle) return;
                PublicClass.CheckContentZhanSu(checkBox10);
            CheckZhanCBState(checkBox10);
		}
        
        /// <summary>
        /// An unchecked box always passes. A checked box passes only when its Tag yields non-empty
        /// text. Otherwise the user is shown a message naming the box, focus moves to it, and the
        /// method returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool CheckZhanShuState(CheckBox ck)
        {
            bool state;

            if (ck.Checked)
            {
                if (AP.STR(ck.Tag) == "")
                {
                    MessageBox.Show("\"" + ck.Text + "\"需要绑定账户"); ck.Focus(); state = false;
                }
                else
                {
                    state = true;
                }
            }
            else
            {
                state = true;
            }


            return state;
        }

        /// <summary>
        /// Recolors the six account-bound action boxes. checkBox11 is recolored separately by
        /// LoadParameterString and by its own handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CheckZhanState()
          {
              CheckZhanCBState(checkBox3);
              CheckZhanCBState(checkBox4);
              CheckZhanCBState(checkBox5);
              CheckZhanCBState(checkBox7);
              CheckZhanCBState(checkBox9);
              CheckZhanCBState(checkBox10);
              
          }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CheckZhanCBState(CheckBox ck)
        {
            // A non-empty Tag turns the box green and an empty one turns it white. The color is
            // the only visible sign of a binding.
            if (AP.STR(ck.Tag) != "")
            {
                ck.BackColor = Color.Green;
            }
            else
            {
                ck.BackColor = Color.White;

            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void button10_Click(object sender, EventArgs e)
        {
            var city = listObjectBox1.SelectObject as rxcityi;
     
            bool state;
            
            // Checks run in a fixed order: a city is selected, at least one option is ticked, each
            // checked account-bound box has a Tag, and the count parses. The first check that
            // fails stops the add with nothing changed.
            if(city==null){
                MessageBox.Show("您尚未选择城池");
                return;
            }
            if(!(checkBox3.Checked||checkBox4.Checked||checkBox5.Checked||checkBox6.Checked||
                 checkBox7.Checked||checkBox9.Checked||checkBox10.Checked||checkBox1.Checked)){
                MessageBox.Show("您尚未启动任何设置");return;
            }

              if (checkBox3.Checked)
              {
                  if (CheckZhanShuState(checkBox3) == false) return;
              }
              if (checkBox4.Checked)
              {
                  if (CheckZhanShuState(checkBox4) == false) return;
              }
              if (checkBox5.Checked)
              {
                  if (CheckZhanShuState(checkBox5) == false) return;
              }
              if (checkBox7.Checked)
              {
                  if (CheckZhanShuState(checkBox7) == false) return;
              }
              if (checkBox9.Checked)
              {
                  if (CheckZhanShuState(checkBox9) == false) return;
              }
              if (checkBox10.Checked)
              {
                  if (CheckZhanShuState(checkBox10) == false) return;
              }

                int count;
              // int.TryParse accepts text such as " 12" or "-3", but it rejects "abc" or "1.5".
              // Only the parsed value is stored in fcount.
              state=int.TryParse(textBox1.Text,out count);
              if(!state){
                   MessageBox.Show("促退后数量需要输入有效数字");textBox1.Focus();return;
              }

              // An anonymous object wraps the new item; the fields are filled one by one below.
              var entry=new{

                  iwo=new ConfigWarOpration.ItemWoObject(),
              };
              entry.iwo.cid=city.cid;
              entry.iwo.name=city.name;
               // Tuntian is recorded only when checkBox1 is both checked and enabled, which means
               // the city's cid is zero or greater.
               entry.iwo.ftunbin = checkBox1.Checked && checkBox1.Enabled;
                entry.iwo.fzhaoya = checkBox2.Checked && checkBox2.Enabled;
                // The spinner allows 1–60, so fbeforeSconds falls within that range.
                entry.iwo.fbeforeSconds = (int)numericUpDown1.Value;
              entry.iwo.fcount = count;

              entry.iwo.fanLd = checkBox7.Checked;
              // Each optional action stores its account text only when its box is checked; an
              // unchecked action stores an empty string.
              entry.iwo.fanLdStr = checkBox7.Checked ? checkBox7.Tag.STR() : "";

              // checkBox6 has no account binding, so only its flag is stored.
              entry.iwo.fanZlAuto = checkBox6.Checked;

              entry.iwo.fanZl1 = checkBox9.Checked;
              entry.iwo.fanZl1Str = checkBox9.Checked ? checkBox9.Tag.STR() : "";
              
              entry.iwo.fanZl2 = checkBox10.Checked;
              entry.iwo.fanZl2Str = checkBox10.Checked ? checkBox10.Tag.STR() : "";
              
              entry.iwo.Ld = checkBox4.Checked;
              entry.iwo.LdStr = checkBox4.Checked ? checkBox4.Tag.STR() : "";
              
              entry.iwo.Yd = checkBox5.Checked;
              entry.iwo.YdStr = checkBox5.Checked ? checkBox5.Tag.STR() : "";
              
              entry.iwo.Zl = checkBox3.Checked;
              entry.iwo.ZlStr = checkBox3.Checked ? checkBox3.Tag.STR() : "";
              
              // Collects every existing entry whose cid matches the new one, so a city is replaced
              // rather than listed twice.
              var items=listObjectBox2.BindObjects.ToArray().Select(n => n as ConfigWarOpration.ItemWoObject).Where(n=>n.cid==entry.iwo.cid).
                  ToList();

            if(items.Count>0){
                // Answering No leaves the list unchanged. Answering Yes removes every match, and
                // the new entry is then appended at the end. For example, with cid 12 already
                // listed, re-adding cid 12 and choosing Yes leaves a single cid 12 entry, now at
                // the end.
                if (MessageBox.Show("该城执行列表中已经该城池，是否重设", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            
                foreach(var i in items){
                    listObjectBox2.RemoveObject(i);
                }
            }
            listObjectBox2.AddObject(entry.iwo);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void button9_Click(object sender, EventArgs e)
        {
            // Removes the highlighted entry from listObjectBox2; the change reaches CTS only when
            // SaveParameterString runs.
            listObjectBox2.RemoveSelected();
        }
        /// <summary>
        /// True while code, not the user, is changing the checkboxes; the action handlers and
        /// checkBox11's handler then return early. checkBox1_CheckedChanged does not check it, so
        /// CheckState still runs.
        /// </summary>
        bool isViewModle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        void listObjectBox2_SelectedValueChanged(object sender, EventArgs e)
        {
            
          
          var entry=new{
                iwo=listObjectBox2.SelectObject as ConfigWarOpration.ItemWoObject,
            };
            // An empty or cleared selection leaves the controls showing their current values.
            if(entry.iwo==null)return;
            //显示
         
                try
                {
                    isViewModle = true;
                  
                    checkBox1.Checked = entry.iwo.ftunbin;
                    checkBox2.Checked = entry.iwo.fzhaoya;
                    numericUpDown1.Value = entry.iwo.fbeforeSconds;
                    textBox1.Text = entry.iwo.fcount.ToString();



                    checkBox7.Checked = entry.iwo.fanLd;
                    // Tags are assigned while handlers are muted, and the colors are refreshed
                    // once at CheckZhanState after every tag is in place.
                    checkBox7.Tag = entry.iwo.fanLdStr;

                    checkBox6.Checked = entry.iwo.fanZlAuto;

                    checkBox9.Checked = entry.iwo.fanZl1;
                    checkBox9.Tag = entry.iwo.fanZl1Str;

                    checkBox10.Checked = entry.iwo.fanZl2;
                    checkBox10.Tag = entry.iwo.fanZl2Str;

                    checkBox4.Checked = entry.iwo.Ld;
                    checkBox4.Tag = entry.iwo.LdStr;

                    checkBox5.Checked = entry.iwo.Yd;
                    checkBox5.Tag = entry.iwo.YdStr;

                    checkBox3.Checked = entry.iwo.Zl;
                    checkBox3.Tag = entry.iwo.ZlStr;

                    CheckZhanState();
                    //显示城池
                    var mycitys = listObjectBox1.BindObjects.ToArray().Select(n => n as rxcityi).
                                Where(m => m.cid == entry.iwo.cid).ToList();


                    var state = mycitys.Count == 0;
                    if (!state)
                    {
                        listObjectBox1.SetSelect(mycitys[0]);
                    }

                }catch{

                }finally{
                    // Cleared in finally, so later user clicks run the CheckedChanged handlers
                    // again even if restoring failed.
                    isViewModle=false;
                }

               
             
        }
         [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox10_MouseDown(object sender, MouseEventArgs e)
        {
            CheckBox ck=null;
            // Only a right-click does anything. The sender is cast so this one handler can serve
            // every action box wired to it.
            if(e.Button!=MouseButtons.Right)return;
           bool  state= (   ck= sender as CheckBox ) == null;
           if(!state){
               PublicClass.CheckContentZhanSuView(ck);
           }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox11_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard-then-bind-then-recolor pattern as the action boxes, applied to the
            // default-account box.
            if(isViewModle)return;
            PublicClass.CheckContentZhanSu(checkBox11);
            CheckZhanCBState(checkBox11);
        }

         [MethodImpl(MethodImplOptions.NoInlining)]
        void checkBox11_MouseDown(object sender, MouseEventArgs e)
        {
            CheckBox ck = null;
            // A right-click on checkBox11 passes it to PublicClass.CheckContentZhanSuView, just as
            // the action boxes do.
            if (e.Button != MouseButtons.Right) return;
            bool state = (ck = sender as CheckBox) == null;
            if (!state)
            {
                PublicClass.CheckContentZhanSuView(ck);
            }
        }

        private IContainer components;
        private ListObjectBox listObjectBox1;
        private Label label2;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private TextBox textBox1;
        private NumericUpDown numericUpDown1;
        private Panel panel3;
        private Label label4;
        private Label label3;
        private Label label5;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox7;
        private CheckBox checkBox6;
        private CheckBox checkBox9;
        private CheckBox checkBox10;

       
        private Button button9;
        private Button button10;
        private GroupBox groupBox1;
        
        private CheckBox checkBox11;
        private ListObjectBox listObjectBox2;
        private Panel panel4;
        private Label label6;
        private Label label7;
        /// <summary>
        /// These cities are placed ahead of the fetched cities when th9_3 builds the selector list.
        /// </summary>
        List<rxcityi> WOobjects;
        /// <summary>
        /// Holds the last result of GetUserCitys, assigned on the worker thread.
        /// </summary>
        List<rxcityi> citys;
        /// <summary>
        /// The configuration being edited. LoadParameterString creates it, and SaveParameterString
        /// writes the controls into it before serializing.
        /// </summary>
        ConfigWarOpration CTS;
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ThreadInit(object x)
        {
            try
            {

                // Each Invoke is guarded by IsDisposed so no update is sent to a closed form; if
                // the form is already gone at the start, the worker simply exits.
                if (!this.IsDisposed)
                    this.Invoke(new Action<string, bool>(SetButtonState), RxString.cb_1, false);
                else return;

                #region business
                citys = GetUserCitys();
                if (!this.IsDisposed)
                {
                    this.Invoke(new Action<List<rxcityi>>(th9_3), citys);

                }

                #endregion
            }
            catch (Exception err)
            {
                // Errors from fetching or binding are passed to ThreadFunction as message text.
                // The finally block still runs and re-enables the city list.
                ThreadFunction(err.Message);
            }
            finally
            {
                if (!this.IsDisposed)
                    this.Invoke(new Action<string, bool>(SetButtonState), RxString.cb_1, true);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void th9_3(List<rxcityi> mycitys)
        {

            // WOobjects come first, then the fetched cities. The selector is then emptied and
            // rebound with the combined list.
            List<rxcityi> list = WOobjects.Concat(mycitys).ToList();
            listObjectBox1.RemoveAll(); listObjectBox1.BindObjects = DraneTro.rControls.ListObjectBox.CreateList(list);

            // Runs on the UI thread through Invoke. With no city selected yet, CheckState returns
            // at once, and the action boxes are recolored from their current Tags.
            CheckState(); CheckZhanState();
        }

    }
}

namespace DraneTro.Frm
{
	internal static class ObjectExtensions
	{
		/// <summary>
		/// Text of a control's Tag; null gives "".
		/// </summary>
		public static string STR(this object o)
		{
			return AP.STR(o);
		}
	}
}
