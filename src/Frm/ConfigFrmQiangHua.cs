/*
 * Holds the settings dialog's controls and its working state, and releases them when the dialog
 * closes. The controls are declared as fields here. Beside them sit the lists of cities and
 * armours, a ConfigQiangHua object, two integer ids and two strings. Dispose frees the shared
 * component container first and then hands over to the base form, which tears down the window and
 * its child controls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
	internal partial class ConfigFrmQiangHua : aConfigDialog
	{
		/// <summary>
		/// Container for components that are not child controls. It can stay null, which Dispose
		/// checks before freeing it.
		/// </summary>
		private IContainer components;

		private Button button1;

		private Button button2;

		private TextBox textBox1;

		private TextBox textBox2;

		private Label label2;

		private Label label3;

		private Panel panel3;

		private Button button3;

		private GroupBox groupBox2;

		private GroupBox groupBox4;

		private Button button6;

		private CheckBox checkBox1;

		private Button button10;

		private Button button7;

		private Button button8;

		private Button button9;

		private ListObjectBox listObjectBox2;

		private GroupBox groupBox3;

		private CheckBox checkBox5;

		private Label label14;

		private NumericUpDown numericUpDown6;

		private Label label12;

		private NumericUpDown numericUpDown5;

		private Label label11;

		private Button button5;

		private Button button4;

		private Label label10;

		private Label label9;

		private NumericUpDown numericUpDown4;

		private CheckBox checkBox4;

		private CheckBox checkBox3;

		private Label label8;

		private Label label7;

		private Label label6;

		private NumericUpDown numericUpDown3;

		private NumericUpDown numericUpDown2;

		private NumericUpDown numericUpDown1;

		private CheckBox checkBox2;

		private Label label15;

		private Label label13;

		private GroupBox AmorManager;
		private GroupBox groupBox6;
		private GroupBox groupBox7;
		private Panel panel4;
		private ListObjectBox listObjectBox3;
		private Button button11;
		private Panel panel5;
		private Button button13;
		private Button button12;
		private ListObjectBox listObjectBox4;
		private ListObjectBox listObjectBox5;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem 换装ToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem 按等级排序ToolStripMenuItem;
		private ToolStripMenuItem 按初内政排序ToolStripMenuItem;
		private ToolStripMenuItem 按初勇武排序ToolStripMenuItem;
		private ToolStripMenuItem 按初智力排序ToolStripMenuItem;
		private ContextMenuStrip contextMenuStrip2;
		private ToolStripMenuItem 增加ToolStripMenuItem;
		private ToolStripMenuItem 删除ToolStripMenuItem;
		private ToolStripMenuItem 修改ToolStripMenuItem;
		private TableLayoutPanel tableLayoutPanel2;
		private Panel panel6;
		private Panel panel7;
		private TableLayoutPanel tableLayoutPanel3;
		private TableLayoutPanel tableLayoutPanel4;
		private Panel panel8;
		private TableLayoutPanel tableLayoutPanel5;
		private rxp_AmrorCheck rxp_AmrorCheck1;
		private Label label4;
		private Label label5;
		private ToolStripMenuItem 将此套装增加到强化表ToolStripMenuItem;

		/// <summary>
		/// Working state for the dialog, kept apart from the controls. Dispose never touches these
		/// fields, so they live as long as the form object does.
		/// </summary>
		private List<rxcityi> citys;
		private List<Armor> armors;
		private ConfigQiangHua CTS;
		private int MaJiuCid;
		private int TieJianCid;
		private string HeroStr;
		private string HeroCityStr;

		/// <summary>
		/// Called with disposing true from an explicit Dispose or Close, and with false from the
		/// finalizer. Only the first case frees managed components, because during finalization
		/// they may already have been collected.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Skipped both on the finalizer path and when no component was ever added to the
			// container.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Runs on every path so the base form still releases its handle and child controls.
			base.Dispose(disposing);
		}
	}
}
