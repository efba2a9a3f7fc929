/*
 * Edits one ConfigQiangHua object held in CTS. LoadParameterString builds it from the saved
 * string, or from defaults when the format check fails, and copies its fields into checkboxes,
 * text boxes, city IDs, hero strings and two list boxes. SaveParameterString copies them back and
 * serializes to JSON. BeforeOK and the job buttons both depend on checkMajiuTCity, so nothing
 * proceeds without two positive city IDs. Each job button also needs a non-empty armor result from
 * rxp_AmrorCheck1 and a passing CheckOpration before it hands that list and this form to a worker
 * on the thread pool.
 */
using DraneTro.rControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DraneTro.rObjects;
using DraneTro.rConfigs;

namespace DraneTro.Frm
{
	internal partial class ConfigFrmQiangHua : aConfigDialog
	{
        /// <summary>
        /// Static, so it is shared by every instance of this form; it is built on the first
        /// SetButtonState call and maps a control key to a switch case index.
        /// </summary>
        private static Dictionary<string, int> buttonIndexes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LoadParameterString(string CommandStr)
        {
            // The check runs on LastCommandStr, not on the CommandStr argument; any state other
            // than 正常 gives a default config, so the assignments below always have a source.
            if (ConfigQiangHua.OkFormat(LastCommandStr) != FormatState.正常)
            {
                this.CTS = new ConfigQiangHua();
            }
            else
            {
                this.CTS = new ConfigQiangHua(LastCommandStr);
            }
            this.checkBox2.Checked = this.CTS.enabledQiang;
            this.checkBox5.Checked = this.CTS.sucessContinue;
            // The city IDs are kept apart from the text boxes, which show only names;
            // checkMajiuTCity tests the IDs, so editing the name text does not count as choosing a
            // city.
            this.MaJiuCid = this.CTS.cityMajiu;
            this.textBox2.Text = this.CTS.cityMajiuName;
            this.TieJianCid = this.CTS.cityTiejiang;
            this.textBox1.Text = this.CTS.cityTiejiangName;
            this.checkBox1.Checked = this.CTS.enabledXiu;
            this.HeroStr = this.CTS.hidStr;
            this.HeroCityStr = this.CTS.cidStr;
            // Clearing before rebinding stops a second load from leaving the old rows in place.
            this.listObjectBox2.RemoveAll();
            this.listObjectBox2.BindObjects = ListObjectBox.CreateList(this.CTS.Items);
            this.listObjectBox5.RemoveAll();
            this.listObjectBox5.BindObjects = ListObjectBox.CreateList(this.CTS.Items1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string SaveParameterString() {
            // Writes into the existing CTS, so this needs CTS to have been set, as
            // LoadParameterString does; config fields not assigned here keep their loaded values.
            this.CTS.sucessContinue = this.checkBox5.Checked;
            this.CTS.cityTiejiangName = this.textBox1.Text;
            this.CTS.cityMajiuName = this.textBox2.Text;
            this.CTS.enabledXiu = this.checkBox1.Checked;
            this.CTS.hidStr = this.HeroStr;
			ConfigQiangHua CTS = this.CTS;
			object[] source = this.listObjectBox5.BindObjects.ToArray();
			// Items1 is replaced wholesale in the list box's current order; an empty list box
			// gives an empty list rather than null.
			CTS.Items1 = source.Select(n => n as ConfigQiangHua.item1Tao).ToList<ConfigQiangHua.item1Tao>();
			ConfigQiangHua CTS2 = this.CTS;
			object[] value = this.listObjectBox2.BindObjects.ToArray();
			CTS2.Items = value.Select(n => n as ConfigQiangHua.ItemQiangHua).ToList<ConfigQiangHua.ItemQiangHua>();
            this.CTS.cidStr = this.HeroCityStr;
            this.CTS.cityMajiu = this.MaJiuCid;
            this.CTS.cityTiejiang = this.TieJianCid;
            this.CTS.enabledQiang = this.checkBox2.Checked;
            return this.CTS.ToJsonString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool BeforeOK() { bool a;
			// The city check comes first, so base.BeforeOK is not called when a city is missing;
			// true needs both checks to pass.
			if (this.checkMajiuTCity()) {
				if (base.BeforeOK())
				{
					a = true;
				}
				else
				{
					a = false;
				}
			}
			else
			{
				a = false;
			}
            return a;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigFrmQiangHua_Load(object sender, EventArgs e)
        {
            PosationLoad();
            // The callback runs on a pool thread, so Load returns without waiting for it.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(vb));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button1_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(vd));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button2_Click(object sender, EventArgs e)
        { 
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(vg));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button3_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(vj));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkFileter(List<Armor> als)
        {
            this.rxp_AmrorCheck1.SetArmor(als);
            // SetArmor comes first so that the filter runs over the new list.
            rxp_AmrorCheck1.CheckFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetButtonState(string btnName, bool enabledFlag) {
			// A null key must stop here because Dictionary.TryGetValue throws
			// ArgumentNullException on null.
			if (btnName == null)
			{
				return;
			}
			if (buttonIndexes == null)
			{
				// The capacity of 13 matches the entries, one for each switch case from 0 to 12.
				buttonIndexes = new Dictionary<string, int>(13)
				{
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(464),
						0
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(490),
						1
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(2868),
						2
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3148),
						3
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(13558),
						4
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(11434),
						5
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(13584),
						6
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(14370),
						7
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(13874),
						8
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(14582),
						9
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(14624),
						10
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(14666),
						11
					},
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(13970),
						12
					}
				};
			}
			// Keys not in the table fall through, and no control changes.
			if (buttonIndexes.TryGetValue(btnName, out int num))
			{
				switch (num)
				{
				case 0:
					this.button1.Enabled = enabledFlag;
					break;
				case 1:
					this.button2.Enabled = enabledFlag;
					break;
				case 2:
					this.button3.Enabled = enabledFlag;
					break;
				case 3:
					this.button7.Enabled = enabledFlag;
					break;
				case 4:
					this.button9.Enabled = enabledFlag;
					break;
				case 5:
					this.button8.Enabled = enabledFlag;
					break;
				case 6:
					this.button10.Enabled = enabledFlag;
					break;
				case 7:
					this.button11.Enabled = enabledFlag;
					break;
				case 8:
					// Disabling the group box also disables every control inside it in WinForms.
					this.groupBox6.Enabled = enabledFlag;
					break;
				case 9:
					this.增加ToolStripMenuItem.Enabled = enabledFlag;
					break;
				case 10:
					this.删除ToolStripMenuItem.Enabled = enabledFlag;
					break;
				case 11:
					this.修改ToolStripMenuItem.Enabled = enabledFlag;
					break;
				case 12:
					this.换装ToolStripMenuItem.Enabled = enabledFlag;
					break;
				}
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigQiangHua.ItemQiangHua CreatedQuanhuaItem()
        {
            var a = new ConfigQiangHua.ItemQiangHua();
            a.daoju1 = this.checkBox3.Checked;
            a.daoju2 = this.checkBox4.Checked;
            // Each numeric value is cast to int, which truncates toward zero (7.9 becomes 7),
            // before the three values are formatted into formtime.
            a.formtime = string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15054), (int)this.numericUpDown1.Value, (int)this.numericUpDown2.Value, (int)this.numericUpDown3.Value);
            a.jianege = (int)this.numericUpDown4.Value;
            a.Totletime = (int)this.numericUpDown5.Value;
            a.maxlevel = (int)this.numericUpDown6.Value;
            return a;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button6_Click(object sender, System.EventArgs e)
        {   
			List<int> HeroCids;
			using (EditeFrmHero editeFrmHero = new EditeFrmHero())
			{
				// The city list is fetched only when empty and then kept in citys for later
				// clicks.
				if (this.citys.Count == 0)
				{
					this.citys = this.GetUserCitys();
				}
				HeroCids = this.citys.Select(c => c.cid).ToList<int>();
				// The editor gets the current hero string and the city IDs; on cancel both HeroStr
				// and HeroCityStr keep their previous values.
				editeFrmHero.LoadHeroStr(this, this.HeroStr, HeroCids);
				if (editeFrmHero.ShowDialog(this) == DialogResult.OK)
				{
					this.HeroStr = editeFrmHero.hidString;
					this.HeroCityStr = editeFrmHero.CityString;
				}
			}
            
        }
         
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkMajiuTCity() { bool a = true;
			// Zero or negative means unset, and TieJianCid is tested first, so when both are unset
			// only the first message appears.
			if (this.TieJianCid <= 0)
			{
				MessageBox.Show(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15092));
				a = false;
			}
			else if (this.MaJiuCid <= 0)
			{
				MessageBox.Show(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15112));
				a = false;
			}
			return a;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button7_Click(object sender, EventArgs e)
        {
            // The steps below return at the first failed check, so the worker is queued only when
            // cities, armor and CheckOpration all pass.
            var job=new TvCountJob();
            #region 准备 MJ TJ 2件
            if (!checkMajiuTCity()) return;
            #endregion

            #region 准备 中装
            // For example, if the filter leaves three armors, q holds those three; if it leaves
            // none, a message is shown and nothing is queued.
            job.q = this.rxp_AmrorCheck1.getResultArmors();
            if (job.q.Count == 0) {
                MessageBox.Show(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15130));return;
            }
            #endregion


            #region 判断要增加的申请 是否为空
            if (!CheckOpration(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15166))) { return; }
            #endregion

            // The form reference is set before queuing because the pool may start the callback at
            // once; the same list also goes in as the callback state.
            job.form=this;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(job.Run),job.q);
       
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button8_Click(object sender, EventArgs e)
        {
            var job = new TvDeleteJob();
            #region 准备 MJ TJ 2件
            // This button follows the same sequence as button7_Click; only the CheckOpration key
            // and the worker type differ.
            if (!checkMajiuTCity())
            {
                return;
            }
            #endregion

            #region 准备 武器
            job.q = this.rxp_AmrorCheck1.getResultArmors();
            if (job.q.Count == 0)
            {
                MessageBox.Show(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15130)); return;
            }
            #endregion


            #region 判断要增加的申请 是否为空
            if (!CheckOpration(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15174)))
            {
                return;
            }
            #endregion
            // The form must be attached before QueueUserWorkItem, since the callback may run
            // immediately.
            job.form=this;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(job.Run), job.q); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button9_Click(object sender, EventArgs e)
        {
            var job = new TvRemoveJob();
            #region 准备 MJ TJ 2件
            // Follows the same sequence as the other job buttons, using its own CheckOpration key.
            if (!checkMajiuTCity())
            {
                return;
            }
            #endregion

            #region 准备 中装
            job.q = this.rxp_AmrorCheck1.getResultArmors();
            if (job.q.Count == 0)
            {
                MessageBox.Show(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15130)); return;
            }
            #endregion


            #region 判断要增加的申请 是否为空
            if (!CheckOpration(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(13576)))
            {
                return;
            }
            #endregion
            // Set before queuing for the same reason as in the other handlers.
            job.form=this;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(job.Run), job.q); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button10_Click(object sender, EventArgs e)
        {
            var job=new ArmorOperationJob();
            #region 准备 MJ TJ 2件
            // Same guard order as above: cities first, then a non-empty armor list, then
            // CheckOpration.
            if (!this.checkMajiuTCity())
            {
                return;
            }
            #endregion

            #region 准备 中装
            job.q = this.rxp_AmrorCheck1.getResultArmors();
            if (job.q.Count == 0)
            {
                MessageBox.Show(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15130));
                return;
            }
            #endregion


            #region 判断要增加的申请 是否为空
            if (!this.CheckOpration(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(15182)))
            {
                return;
            }
            #endregion
            // Attached before the worker is queued with the armor list as its state argument.
            job.form = this;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(job.Run), job.q);
        }
    }
}
