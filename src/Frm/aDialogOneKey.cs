using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.Frm
{
	// Token: 0x02000238 RID: 568
	internal class aDialogOneKey : aDialog
	{
		public aDialogOneKey()
		{
			this.InitializeComponent();
		}

		// Token: 0x06000E75 RID: 3701 RVA: 0x00318E48 File Offset: 0x00317048
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Token: 0x06000E76 RID: 3702 RVA: 0x00318E64 File Offset: 0x00317064
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			base.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(324, 388);
			base.FormBorderStyle = FormBorderStyle.Sizable;
			this.Name = "aDialogOneKey";
			this.Text = "aDialogOneKey";
			base.ResumeLayout(false);
		}

		// Token: 0x06000E77 RID: 3703 RVA: 0x00318ECC File Offset: 0x003170CC
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void saveCommandToFile(string savePath, string commandStr)
		{
			using (StreamWriter streamWriter = new StreamWriter(savePath, false, Encoding.UTF8))
			{
				streamWriter.WriteLine(commandStr);
				streamWriter.Flush();
			}
		}

		// Token: 0x06000E78 RID: 3704 RVA: 0x00318F24 File Offset: 0x00317124
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getCommandFromFile(string savePath)
		{
			string result;
			try
			{
				string text = "";
				using (StreamReader streamReader = new StreamReader(savePath, Encoding.UTF8))
				{
					text = streamReader.ReadLine();
				}
				if (text == null)
				{
					text = "";
				}
				result = text;
			}
			catch
			{
				result = "";
			}
			return result;
		}

		// Token: 0x06000E79 RID: 3705 RVA: 0x00318F9C File Offset: 0x0031719C
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string loadConfigStr()
		{
			string savePath = Path.Combine(this.savePath, this.configName);
			return this.getCommandFromFile(savePath);
		}

		// Token: 0x06000E7A RID: 3706 RVA: 0x00318FD0 File Offset: 0x003171D0
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void saveConfig(string configStr)
		{
			string savePath = Path.Combine(this.savePath, this.configName);
			this.saveCommandToFile(savePath, configStr);
		}

		// Token: 0x06000E7B RID: 3707 RVA: 0x00319004 File Offset: 0x00317204
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object loadConfig()
		{
			string savePath = Path.Combine(this.savePath, this.configName);
			string configStr = this.getCommandFromFile(savePath);
			return Serial.JsonDeserialize(configStr);
		}

		// Token: 0x06000E7C RID: 3708 RVA: 0x00319034 File Offset: 0x00317234
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T loadConfig<T>()
		{
			string savePath = Path.Combine(this.savePath, this.configName);
			string input = this.getCommandFromFile(savePath);
			JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
			return javaScriptSerializer.Deserialize<T>(input);
		}

		// Token: 0x06000E7D RID: 3709 RVA: 0x00319064 File Offset: 0x00317264
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void saveConfig(object configObject)
		{
			string savePath = Path.Combine(this.savePath, this.configName);
			this.saveCommandToFile(savePath, Serial.JsonSerialize(configObject));
		}

		// Token: 0x0400494E RID: 18766
		private IContainer components;

		// Token: 0x0400494F RID: 18767
		public string savePath;

		// Token: 0x04004950 RID: 18768
		public string configName;
	}
}
