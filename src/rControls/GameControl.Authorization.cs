/*
 * Checks whether the user holds a paid status with a remote service, and handles the buttons that
 * open the account dialogs. checkAuth calls remoting.sv and retries every three seconds while the
 * control is online. It then checks the reply's MD5 against a string built from the request
 * fields, and checks the session item against host, passport and server time before it sets isvip.
 * checkjh makes one remoting.jh call for button19. The three dialog buttons take credentials from
 * this control, or from PublicClass when loginmodel is 1.
 */
namespace DraneTro.rControls
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;
	using DraneTro.Command;
	using DraneTro.Frm;
	
	internal partial class GameControl : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkAuth(out string ucaption)
		{
			// isvip is cleared first, so any path that returns false or throws leaves isVipLevel
			// false.
			this.isvip = false;
			// Invoke runs this on the UI thread. button19 stays disabled unless the server answers
			// IsOk 0 with a negative Type.
			this.Invoke(new Action(delegate()
			{
				this.button19.Enabled = false;
			}));
			ucaption = "";
			bool result;
			try
			{
				remoting.ResClass resClass = null;
				remoting remoting = new remoting();
				bool called = false;
				while (!called)
				{
					// When the call fails, the loop sleeps three seconds and tries again for as
					// long as IsOnLine stays true. Going offline ends the loop with false.
					if (!remoting.sv(this.passport, this.machineMark, this.swfPassurl, out resClass))
					{
						ucaption = StringTable.Get(34796);
						this.threadShow(MessageType.Common, StringTable.Get(34808) + resClass.ToString() + StringTable.Get(34820));
						if (!this.IsOnLine)
						{
							return false;
						}
						Thread.Sleep(3000);
						continue;
					}
					called = true;
					// The version notice appears only when p1 is nonempty and CompareToVersion
					// ranks it above curVersion. A nonempty p2 is also stored in
					// BasePub.updateUrl. The notice does not stop the check.
					if (resClass.p1 != "" && remoting.CompareToVersion(resClass.p1, BasePub.curVersion) > 0)
					{
						string text = StringTable.Get(34196) + resClass.p1;
						if (resClass.p2 != "")
						{
							text = text + StringTable.Get(34230) + resClass.p2 + StringTable.Get(34250);
							BasePub.updateUrl = resClass.p2;
						}
						this.threadShow(MessageType.Common, text);
					}
					if (resClass.IsOk == 1)
					{
						string text3 = StringTable.Get(34340);
						// The hashed string fills the table format with six values: a table
						// string, passport, machine mark, swf URL, the fixed "2" and resStr. If
						// the MD5 of that string differs from MD5Str, the reply is rejected.
						object[] array = new object[6];
						array[0] = StringTable.Get(34440);
						array[1] = this.passport;
						array[2] = this.machineMark;
						array[3] = this.swfPassurl;
						int num = 2;
						array[4] = num.ToString();
						array[5] = resClass.resStr;
						string text2 = string.Format(text3, array);
						if (resClass.MD5Str != remoting.Md5(text2))
						{
							this.threadShow(MessageType.Common, StringTable.Get(34580));
							ucaption = StringTable.Get(34612);
							return false;
						}
						// Because || short-circuits, a null sessitem fails before any of its
						// methods run. The mask, passport and time checks must all pass for VIP.
						if (resClass.sessitem == null
							|| !resClass.sessitem.IsRightMask(this.host)
							|| !resClass.sessitem.IsRightPassport(this.passport)
							|| !resClass.sessitem.IsRightTime(AP.getDateTime(this.getServerTime())))
						{
							this.threadShow(MessageType.Common, StringTable.Get(34548));
							ucaption = StringTable.Get(7554);
							return false;
						}
						this.isvip = true;
						// Both branches write Rcontent into lbvaluetime. They differ only in the
						// messages and the caption.
						if (resClass.Type == StringTable.Get(3246))
						{
							this.threadShow(MessageType.Common, StringTable.Get(34448) + resClass.Rcontent);
							this.lbvaluetime.Text = StringTable.Get(34478) + resClass.Rcontent;
							ucaption = StringTable.Get(34494);
						}
						else
						{
							this.threadShow(MessageType.Common, StringTable.Get(34506) + resClass.Rcontent);
							ucaption = StringTable.Get(34536);
							this.lbvaluetime.Text = StringTable.Get(34478) + resClass.Rcontent;
						}
						return true;
					}
					// For IsOk 0, a Type that AP.INT reads as zero or more shows the reply text. A
					// negative Type re-enables button19, so the user can try the activation path.
					if (resClass.IsOk == 0)
					{
						if (AP.INT(resClass.Type) >= 0)
						{
							ucaption = StringTable.Get(7554);
							this.threadShow(MessageType.Common, StringTable.Get(34748) + resClass.ToString());
							this.lbvaluetime.Text = StringTable.Get(34478) + resClass.ToString();
						}
						else
						{
							ucaption = StringTable.Get(34624);
							this.threadShow(MessageType.Common, StringTable.Get(34638));
							this.Invoke(new Action(delegate()
							{
								this.button19.Enabled = true;
							}));
						}
						return false;
					}
				}
				// Reached when IsOk is neither 1 nor 0. At that point called is already true, so
				// the loop has ended.
				result = false;
			}
			catch (Exception ex)
			{
				this.threadShow(MessageType.Common, StringTable.Get(34808) + ex.Message);
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkjh(out string content)
		{
			// content keeps this table string when the jh call itself fails. When the server
			// refuses, content holds the reply text.
			content = StringTable.Get(34860);
			remoting.ResClass resClass = null;
			remoting remoting = new remoting();
			bool result;
			if (!remoting.jh(this.passport, this.machineMark, this.swfPassurl, out resClass))
			{
				result = false;
			}
			else if (resClass.IsOk != 1)
			{
				content = resClass.ToString();
				result = false;
			}
			else
			{
				content = resClass.Rcontent;
				result = true;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button19_Click(object sender, EventArgs e)
		{
			try
			{
				bool isOnLine = this.IsOnLine;
				if (isOnLine)
				{
					// The button is disabled during the call to block repeated clicks. It is
					// re-enabled on failure or on an exception, and stays disabled after success.
					this.button19.Enabled = false;
					string text = "";
					bool flag = this.checkjh(out text);
					if (!flag)
					{
						this.threadShow(MessageType.Common, StringTable.Get(34868) + text);
						this.button19.Enabled = true;
					}
					else
					{
						this.threadShow(MessageType.Common, StringTable.Get(34894) + text + StringTable.Get(34934));
						this.AuthUserUpView();
					}
				}
			}
			catch (Exception)
			{
				this.button19.Enabled = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button45_Click(object sender, EventArgs e)
		{
			// The dialog opens only when the control is online or loginmodel is nonzero.
			bool flag = this.IsOnLine || PublicClass.loginmodel != 0;
			if (!flag)
			{
				MessageBox.Show(StringTable.Get(35046));
				return;
			}
			try
			{
				aDialog_cz aDialog_cz = new aDialog_cz();
				try
				{
					// loginmodel 1 sends PublicClass.passport, with the same table string as both
					// host and mark. Any other nonzero value uses this control's own fields.
					bool flag2 = PublicClass.loginmodel == 1;
					if (!flag2)
					{
						aDialog_cz.tbPassPort = this.passport;
						aDialog_cz.tbPassHost = this.host;
						aDialog_cz.tbPassMark = this.machineMark;
					}
					else
					{
						aDialog_cz.tbPassPort = PublicClass.passport;
						aDialog_cz.tbPassHost = StringTable.Get(3246);
						aDialog_cz.tbPassMark = StringTable.Get(3246);
					}
					aDialog_cz.ShowDialog();
					// The view is refreshed only when the dialog reports isvalueOk.
					if (aDialog_cz.isvalueOk)
					{
						this.AuthUserUpView();
					}
				}
				finally
				{
					// The finally block disposes the dialog even when ShowDialog throws. The outer
					// catch then shows the message.
					if (aDialog_cz != null)
					{
						((IDisposable)aDialog_cz).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button46_Click(object sender, EventArgs e)
		{
			bool flag = this.IsOnLine || PublicClass.loginmodel != 0;
			if (!flag)
			{
				MessageBox.Show(StringTable.Get(35080));
				return;
			}
			try
			{
				aDialog_zy aDialog_zy = new aDialog_zy();
				try
				{
					bool flag5 = PublicClass.loginmodel == 1;
					if (!flag5)
					{
						aDialog_zy.tbPassPort = this.passport;
						aDialog_zy.tbPassHost = this.host;
						aDialog_zy.tbPassMark = this.machineMark;
					}
					else
					{
						aDialog_zy.tbPassPort = PublicClass.passport;
						aDialog_zy.tbPassHost = StringTable.Get(3246);
						aDialog_zy.tbPassMark = StringTable.Get(3246);
					}
					aDialog_zy.ShowDialog();
					if (aDialog_zy.isvalueOk)
					{
						this.AuthUserUpView();
					}
				}
				finally
				{
					if (aDialog_zy != null)
					{
						((IDisposable)aDialog_zy).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button47_Click(object sender, EventArgs e)
		{
			bool flag = this.IsOnLine || PublicClass.loginmodel != 0;
			if (!flag)
			{
				MessageBox.Show(StringTable.Get(35124));
				return;
			}
			try
			{
				aDialog_cw aDialog_cw = new aDialog_cw();
				try
				{
					bool flag4 = PublicClass.loginmodel == 1;
					if (!flag4)
					{
						aDialog_cw.tbPassPort = this.passport;
						aDialog_cw.tbPassHost = this.host;
						aDialog_cw.tbPassMark = this.machineMark;
					}
					else
					{
						aDialog_cw.tbPassPort = PublicClass.passport;
						aDialog_cw.tbPassHost = StringTable.Get(3246);
						aDialog_cw.tbPassMark = StringTable.Get(3246);
					}
					// No view refresh follows this dialog, unlike the other two.
					aDialog_cw.ShowDialog();
				}
				finally
				{
					if (aDialog_cw != null)
					{
						((IDisposable)aDialog_cw).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private bool isVipLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// This returns the value last set by checkAuth. It is false until a check
				// succeeds.
				return this.isvip;
			}
		}
	}
}
