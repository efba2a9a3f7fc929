/*
 * Shows a fixed list of name/address pairs in a drop-down that only accepts picks from the list.
 * comboBox1Ini fills hostDictionary with StringDecoder.Decode results, wraps it in a
 * BindingSource, and binds the combo box's display and value members to it. InitializeComponent
 * sets the list-only style, and any failure during binding is swallowed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DraneTro.rControls
{
	internal class HostCombox : ComboBox
	{
		/// <summary>
		/// Holds designer components, which Dispose releases only when disposing is true.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Maps each shown name to its address; keys must be unique because Add rejects repeats.
		/// </summary>
		private Dictionary<string, string> hostDictionary;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not on the finalizer
			// path where disposing is false.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			base.SuspendLayout();
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			base.ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void comboBox1Ini()
		{
			// Clearing first lets the method run again without Add throwing on names already
			// present.
			hostDictionary.Clear();
			// Each call adds a name and then its address. A repeated name throws ArgumentException
			// here, outside the try, so the method exits before any binding.
			hostDictionary.Add(StringDecoder.Decode(3246), StringDecoder.Decode(67698));
			hostDictionary.Add(StringDecoder.Decode(67718), StringDecoder.Decode(67742));
			hostDictionary.Add(StringDecoder.Decode(67762), StringDecoder.Decode(67778));
			hostDictionary.Add(StringDecoder.Decode(67794), StringDecoder.Decode(67810));
			hostDictionary.Add(StringDecoder.Decode(67832), StringDecoder.Decode(67842));
			hostDictionary.Add(StringDecoder.Decode(67864), StringDecoder.Decode(67878));
			hostDictionary.Add(StringDecoder.Decode(67902), StringDecoder.Decode(67920));
			hostDictionary.Add(StringDecoder.Decode(67944), StringDecoder.Decode(67966));
			hostDictionary.Add(StringDecoder.Decode(67998), StringDecoder.Decode(68014));
			hostDictionary.Add(StringDecoder.Decode(68036), StringDecoder.Decode(68062));
			hostDictionary.Add(StringDecoder.Decode(68092), StringDecoder.Decode(68112));
			hostDictionary.Add(StringDecoder.Decode(68134), StringDecoder.Decode(68162));
			hostDictionary.Add(StringDecoder.Decode(68206), StringDecoder.Decode(68232));
			hostDictionary.Add(StringDecoder.Decode(68258), StringDecoder.Decode(68278));
			hostDictionary.Add(StringDecoder.Decode(68298), StringDecoder.Decode(68324));
			hostDictionary.Add(StringDecoder.Decode(68348), StringDecoder.Decode(68376));
			hostDictionary.Add(StringDecoder.Decode(68402), StringDecoder.Decode(68422));
			hostDictionary.Add(StringDecoder.Decode(68442), StringDecoder.Decode(68464));
			hostDictionary.Add(StringDecoder.Decode(68486), StringDecoder.Decode(68516));
			hostDictionary.Add(StringDecoder.Decode(68544), StringDecoder.Decode(68566));
			hostDictionary.Add(StringDecoder.Decode(68588), StringDecoder.Decode(68614));
			hostDictionary.Add(StringDecoder.Decode(68638), StringDecoder.Decode(68662));
			hostDictionary.Add(StringDecoder.Decode(68684), StringDecoder.Decode(68708));
			hostDictionary.Add(StringDecoder.Decode(68730), StringDecoder.Decode(68756));
			hostDictionary.Add(StringDecoder.Decode(68784), StringDecoder.Decode(68808));
			hostDictionary.Add(StringDecoder.Decode(68830), StringDecoder.Decode(68856));
			hostDictionary.Add(StringDecoder.Decode(68868), StringDecoder.Decode(68890));
			hostDictionary.Add(StringDecoder.Decode(68910), StringDecoder.Decode(68930));
			hostDictionary.Add(StringDecoder.Decode(68950), StringDecoder.Decode(68974));
			hostDictionary.Add(StringDecoder.Decode(68996), StringDecoder.Decode(69020));
			hostDictionary.Add(StringDecoder.Decode(69042), StringDecoder.Decode(69062));
			hostDictionary.Add(StringDecoder.Decode(69082), StringDecoder.Decode(69110));
			hostDictionary.Add(StringDecoder.Decode(69136), StringDecoder.Decode(69160));
			try
			{
				// The BindingSource presents the dictionary's key/value pairs as list items the
				// combo box can bind to.
				BindingSource bindingSource = new BindingSource(hostDictionary, null);
				this.DataSource = bindingSource;
				// Once DataSource is set, DisplayMember chooses the pair property shown as text
				// and ValueMember the one SelectedValue returns.
				this.DisplayMember = StringDecoder.Decode(12854);
				this.ValueMember = StringDecoder.Decode(12868);
			}
			catch (Exception)
			{
			}
		}
	}
}
