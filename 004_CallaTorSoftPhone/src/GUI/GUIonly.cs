/*
 * Shows an engineering form of checkboxes and text boxes that stand for call, hold, ringing and
 * message states. The fields are public, so outside code reads and sets them directly. The
 * CheckedChanged handlers keep linked rules between the boxes. A recalling box can be used only
 * while its hold box is checked. IC ringing and IC recalling shut each other out. DND locks any
 * ringing box that is not already checked, and On Call locks the lamp box on. Setting Checked on
 * another box fires that box's handler too, so one click can run a chain of rules.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Resources;

namespace CallaTor.SoftPhone.GUI {
	/// <summary>
	/// The GUIonly dialog allows engineering tests by simulating call states.
	/// This demo dialog is not required for the shipping codes.
	/// </summary>
	public class GUIonly : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.GroupBox     groupBox1;
		public System.Windows.Forms.CheckBox		Call1OnHold;
		public System.Windows.Forms.CheckBox		Call3OnHold;
		public System.Windows.Forms.CheckBox		ICOnHold;
		public System.Windows.Forms.CheckBox		Call2OnHold;
		public System.Windows.Forms.CheckBox		Call4OnHold;
		public System.Windows.Forms.CheckBox		CallRinging;
		public System.Windows.Forms.CheckBox		MsgsWaiting;
		public System.Windows.Forms.CheckBox		OnCall;
		public System.Windows.Forms.TextBox		Line1;
		public System.Windows.Forms.TextBox		Line2;
		public System.Windows.Forms.TextBox		Choice3;
		public System.Windows.Forms.TextBox		Choice1;
		public System.Windows.Forms.TextBox		Choice7;
		public System.Windows.Forms.TextBox		Choice5;
		public System.Windows.Forms.TextBox		Choice8;
		public System.Windows.Forms.TextBox		Choice6;
		public System.Windows.Forms.TextBox		Choice4;
		public System.Windows.Forms.TextBox		Choice2;
		private System.Windows.Forms.GroupBox     groupBox2;
		public System.Windows.Forms.CheckBox		ICRinging;
		public System.Windows.Forms.CheckBox		Call1Recalling;
		public System.Windows.Forms.CheckBox		ICRecalling;
		public System.Windows.Forms.CheckBox		SPLampOn;
		public System.Windows.Forms.CheckBox	    DND;

		private System.ComponentModel.Container components = null;
		public GUIonly()
		{
			InitializeComponent();
		}

		#region Dispose - standard Microsoft code

		/// <summary>
		///     Clean up any resources being used
		/// </summary>
		/// <param name="disposing">Set to true if the resources need to be disposed.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Windows Form Designer generated code

		#region InitializeComponent
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Call4OnHold = new System.Windows.Forms.CheckBox();
			this.Call2OnHold = new System.Windows.Forms.CheckBox();
			this.ICOnHold = new System.Windows.Forms.CheckBox();
			this.Call3OnHold = new System.Windows.Forms.CheckBox();
			this.Call1OnHold = new System.Windows.Forms.CheckBox();
			this.CallRinging = new System.Windows.Forms.CheckBox();
			this.OnCall = new System.Windows.Forms.CheckBox();
			this.Line1 = new System.Windows.Forms.TextBox();
			this.Line2 = new System.Windows.Forms.TextBox();
			this.Choice3 = new System.Windows.Forms.TextBox();
			this.Choice1 = new System.Windows.Forms.TextBox();
			this.Choice7 = new System.Windows.Forms.TextBox();
			this.Choice5 = new System.Windows.Forms.TextBox();
			this.Choice8 = new System.Windows.Forms.TextBox();
			this.Choice6 = new System.Windows.Forms.TextBox();
			this.Choice4 = new System.Windows.Forms.TextBox();
			this.Choice2 = new System.Windows.Forms.TextBox();
			this.MsgsWaiting = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.Call1Recalling = new System.Windows.Forms.CheckBox();
			this.ICRinging = new System.Windows.Forms.CheckBox();
			this.ICRecalling = new System.Windows.Forms.CheckBox();
            this.SPLampOn = new System.Windows.Forms.CheckBox();
            this.DND = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Call4OnHold);
            this.groupBox1.Controls.Add(this.Call2OnHold);
            this.groupBox1.Controls.Add(this.ICOnHold);
            this.groupBox1.Controls.Add(this.Call3OnHold);
            this.groupBox1.Controls.Add(this.Call1OnHold);
            this.groupBox1.Location = new System.Drawing.Point(8, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(72, 144);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Holding";
            // 
            // Call4OnHold
            // 
            this.Call4OnHold.Location = new System.Drawing.Point(8, 120);
            this.Call4OnHold.Name = "Call4OnHold";
            this.Call4OnHold.Size = new System.Drawing.Size(56, 16);
            this.Call4OnHold.TabIndex = 4;
            this.Call4OnHold.Text = "Call &4";
            // 
            // Call2OnHold
            // 
            this.Call2OnHold.Location = new System.Drawing.Point(8, 72);
            this.Call2OnHold.Name = "Call2OnHold";
            this.Call2OnHold.Size = new System.Drawing.Size(56, 16);
            this.Call2OnHold.TabIndex = 2;
            this.Call2OnHold.Text = "Call &2";
            // 
            // ICOnHold
            // 
            this.ICOnHold.Location = new System.Drawing.Point(8, 24);
            this.ICOnHold.Name = "ICOnHold";
            this.ICOnHold.Size = new System.Drawing.Size(56, 16);
            this.ICOnHold.TabIndex = 0;
            this.ICOnHold.Text = "&IC";
            this.ICOnHold.CheckedChanged += new System.EventHandler(this.ICOnHold_CheckedChanged);
            // 
            // Call3OnHold
            // 
            this.Call3OnHold.Location = new System.Drawing.Point(8, 96);
            this.Call3OnHold.Name = "Call3OnHold";
            this.Call3OnHold.Size = new System.Drawing.Size(56, 16);
            this.Call3OnHold.TabIndex = 3;
            this.Call3OnHold.Text = "Call &3";
            // 
            // Call1OnHold
            // 
            this.Call1OnHold.Location = new System.Drawing.Point(8, 48);
            this.Call1OnHold.Name = "Call1OnHold";
            this.Call1OnHold.Size = new System.Drawing.Size(56, 16);
            this.Call1OnHold.TabIndex = 1;
            this.Call1OnHold.Text = "Call &1";
            this.Call1OnHold.CheckedChanged += new System.EventHandler(this.Call1OnHold_CheckedChanged);
            // 
            // CallRinging
            // 
            this.CallRinging.Location = new System.Drawing.Point(8, 24);
            this.CallRinging.Name = "CallRinging";
            this.CallRinging.Size = new System.Drawing.Size(64, 16);
            this.CallRinging.TabIndex = 0;
            this.CallRinging.Text = "&Outside";
            this.CallRinging.CheckedChanged += new System.EventHandler(this.CallRinging_CheckedChanged);
            // 
            // OnCall
            // 
            this.OnCall.Location = new System.Drawing.Point(120, 216);
            this.OnCall.Name = "OnCall";
            this.OnCall.Size = new System.Drawing.Size(64, 16);
            this.OnCall.TabIndex = 2;
            this.OnCall.Text = "On &Call";
            this.OnCall.CheckedChanged += new System.EventHandler(this.OnCall_CheckedChanged);
            // 
            // Line1
            // 
            this.Line1.Location = new System.Drawing.Point(152, 64);
            this.Line1.MaxLength = 16;
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(128, 20);
            this.Line1.TabIndex = 4;
            this.Line1.Text = "";
            this.Line1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Line1.WordWrap = false;
            this.Line1.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Line2
            // 
            this.Line2.Location = new System.Drawing.Point(152, 88);
            this.Line2.MaxLength = 16;
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(128, 20);
            this.Line2.TabIndex = 5;
            this.Line2.Text = "";
            this.Line2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Line2.WordWrap = false;
            this.Line2.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice3
            // 
            this.Choice3.Location = new System.Drawing.Point(104, 136);
            this.Choice3.MaxLength = 16;
            this.Choice3.Name = "Choice3";
            this.Choice3.Size = new System.Drawing.Size(112, 20);
            this.Choice3.TabIndex = 8;
            this.Choice3.Text = "";
            this.Choice3.WordWrap = false;
            this.Choice3.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice1
            // 
            this.Choice1.Location = new System.Drawing.Point(104, 112);
            this.Choice1.MaxLength = 16;
            this.Choice1.Name = "Choice1";
            this.Choice1.Size = new System.Drawing.Size(112, 20);
            this.Choice1.TabIndex = 6;
            this.Choice1.Text = "";
            this.Choice1.WordWrap = false;
            this.Choice1.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice7
            // 
            this.Choice7.Location = new System.Drawing.Point(104, 184);
            this.Choice7.MaxLength = 16;
            this.Choice7.Name = "Choice7";
            this.Choice7.Size = new System.Drawing.Size(112, 20);
            this.Choice7.TabIndex = 12;
            this.Choice7.Text = "";
            this.Choice7.WordWrap = false;
            this.Choice7.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice5
            // 
            this.Choice5.Location = new System.Drawing.Point(104, 160);
            this.Choice5.MaxLength = 16;
            this.Choice5.Name = "Choice5";
            this.Choice5.Size = new System.Drawing.Size(112, 20);
            this.Choice5.TabIndex = 10;
            this.Choice5.Text = "";
            this.Choice5.WordWrap = false;
            this.Choice5.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice8
            // 
            this.Choice8.Location = new System.Drawing.Point(216, 184);
            this.Choice8.MaxLength = 14;
            this.Choice8.Name = "Choice8";
            this.Choice8.Size = new System.Drawing.Size(112, 20);
            this.Choice8.TabIndex = 13;
            this.Choice8.Text = "";
            this.Choice8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Choice8.WordWrap = false;
            this.Choice8.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice6
            // 
            this.Choice6.Location = new System.Drawing.Point(216, 160);
            this.Choice6.MaxLength = 14;
            this.Choice6.Name = "Choice6";
            this.Choice6.Size = new System.Drawing.Size(112, 20);
            this.Choice6.TabIndex = 11;
            this.Choice6.Text = "";
            this.Choice6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Choice6.WordWrap = false;
            this.Choice6.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice4
            // 
            this.Choice4.Location = new System.Drawing.Point(216, 136);
            this.Choice4.MaxLength = 14;
            this.Choice4.Name = "Choice4";
            this.Choice4.Size = new System.Drawing.Size(112, 20);
            this.Choice4.TabIndex = 9;
            this.Choice4.Text = "";
            this.Choice4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Choice4.WordWrap = false;
            this.Choice4.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // Choice2
            // 
            this.Choice2.Location = new System.Drawing.Point(216, 112);
            this.Choice2.MaxLength = 14;
            this.Choice2.Name = "Choice2";
            this.Choice2.Size = new System.Drawing.Size(112, 20);
            this.Choice2.TabIndex = 7;
            this.Choice2.Text = "";
            this.Choice2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Choice2.WordWrap = false;
            this.Choice2.Enter += new System.EventHandler(this.Choice_Enter);
            // 
            // MsgsWaiting
            // 
            this.MsgsWaiting.Location = new System.Drawing.Point(192, 216);
            this.MsgsWaiting.Name = "MsgsWaiting";
            this.MsgsWaiting.Size = new System.Drawing.Size(126, 16);
            this.MsgsWaiting.TabIndex = 3;
            this.MsgsWaiting.Text = "&Message(s) Waiting";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Call1Recalling);
            this.groupBox2.Controls.Add(this.ICRinging);
            this.groupBox2.Controls.Add(this.CallRinging);
            this.groupBox2.Controls.Add(this.ICRecalling);
            this.groupBox2.Location = new System.Drawing.Point(8, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(320, 48);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Calls Ringing In";
            // 
            // Call1Recalling
            // 
            this.Call1Recalling.Enabled = false;
            this.Call1Recalling.Location = new System.Drawing.Point(72, 24);
            this.Call1Recalling.Name = "Call1Recalling";
            this.Call1Recalling.Size = new System.Drawing.Size(104, 16);
            this.Call1Recalling.TabIndex = 2;
            this.Call1Recalling.Text = "Call 1 Recalling";
            // 
            // ICRinging
            // 
            this.ICRinging.Location = new System.Drawing.Point(184, 24);
            this.ICRinging.Name = "ICRinging";
            this.ICRinging.Size = new System.Drawing.Size(40, 16);
            this.ICRinging.TabIndex = 1;
            this.ICRinging.Text = "IC";
            this.ICRinging.CheckedChanged += new System.EventHandler(this.ICRinging_CheckedChanged);
            // 
            // ICRecalling
            // 
            this.ICRecalling.Enabled = false;
            this.ICRecalling.Location = new System.Drawing.Point(224, 24);
            this.ICRecalling.Name = "ICRecalling";
            this.ICRecalling.Size = new System.Drawing.Size(88, 16);
            this.ICRecalling.TabIndex = 3;
            this.ICRecalling.Text = "IC Recalling";
            this.ICRecalling.CheckedChanged += new System.EventHandler(this.ICRecalling_CheckedChanged);
            // 
            // SPLampOn
            // 
            this.SPLampOn.Location = new System.Drawing.Point(16, 216);
            this.SPLampOn.Name = "SPLampOn";
            this.SPLampOn.Size = new System.Drawing.Size(96, 16);
            this.SPLampOn.TabIndex = 14;
            this.SPLampOn.Text = "&Engaging CP";
            // 
            // DND
            // 
            this.DND.Location = new System.Drawing.Point(104, 80);
            this.DND.Name = "DND";
            this.DND.Size = new System.Drawing.Size(48, 16);
            this.DND.TabIndex = 15;
            this.DND.Text = "DND";
            this.DND.CheckedChanged += new System.EventHandler(this.DND_CheckedChanged);
            // 
            // GUIonly
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(346, 240);
            this.ControlBox = false;
            this.Controls.Add(this.DND);
            this.Controls.Add(this.SPLampOn);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.MsgsWaiting);
            this.Controls.Add(this.Choice8);
            this.Controls.Add(this.Choice6);
            this.Controls.Add(this.Choice4);
            this.Controls.Add(this.Choice2);
            this.Controls.Add(this.Choice7);
            this.Controls.Add(this.Choice5);
            this.Controls.Add(this.Choice3);
            this.Controls.Add(this.Choice1);
            this.Controls.Add(this.Line2);
            this.Controls.Add(this.Line1);
            this.Controls.Add(this.OnCall);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "GUIonly";
            this.ShowInTaskbar = false;
            this.Text = "Demo Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

		#endregion Designer Generated Code

        #region Event functions
        /// <summary>
        /// Selects the whole text on entry, so typing replaces it. The cast works because only
        /// TextBoxes are wired to this handler.
        /// </summary>
        private void Choice_Enter( object sender, System.EventArgs e)
		{
			((System.Windows.Forms.TextBox)sender).SelectAll();
		}

		private void ICOnHold_CheckedChanged(object sender, System.EventArgs e)
		{
			// Holding the IC call allows IC recalling, but only while IC is not also ringing,
			// because ringing and recalling exclude each other.
			if (ICOnHold.Checked)
			{
				if (!ICRinging.Checked) ICRecalling.Enabled = true;		// IMOL-4171
			}
			else
			{
				// Clearing the check first fires ICRecalling_CheckedChanged, which re-enables
				// ICRinging unless DND is on.
				ICRecalling.Checked = false;
				ICRecalling.Enabled = false;							// IMOL-4171
			}
		}

		private void Call1OnHold_CheckedChanged(object sender, System.EventArgs e)
		{
			if (Call1OnHold.Checked)
			{
				// The recall box starts disabled in the designer and stays usable only while call
				// 1 is held.
				Call1Recalling.Enabled = true;							// IMOL-4188
			}
			else
			{
				// Clearing the check before disabling keeps a recall from staying checked once
				// call 1 is no longer held.
				Call1Recalling.Checked = false;
				Call1Recalling.Enabled = false;							// IMOL-4188
			}
		}

		private void ICRecalling_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ICRecalling.Checked)
			{
				// A recalling IC call cannot also ring.
				ICRinging.Enabled = false;								// IMOL-4139
			}
			else
			{
				// Under DND, IC ringing stays locked even after the recall ends.
				if (!DND.Checked)
				{
					ICRinging.Enabled = true;							// IMOL-4189
				}
			}
		}

		private void ICRinging_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ICRinging.Checked)
			{
				// IC recalling is blocked while IC rings.
				ICRecalling.Enabled = false;
			}
			else
			{
				// Recalling becomes possible again only if IC is still held.
				if (ICOnHold.Checked) ICRecalling.Enabled = true;		// IMOL-4171
				// With DND on, clearing IC ringing locks it, so it cannot be checked again until
				// DND is turned off.
				if (DND.Checked) ICRinging.Enabled = false;			// IMOL-4189
			}
		}

		private void OnCall_CheckedChanged(object sender, System.EventArgs e)
		{
			// IMOL-4214
			if (OnCall.Checked)
			{
				// Being on a call forces the lamp box on and locks it.
				SPLampOn.Checked = true;
				SPLampOn.Enabled = false;
			}
			else
			{
				// Ending the call always clears the lamp box, even if it was checked by hand
				// before the call.
				SPLampOn.Checked = false;
				SPLampOn.Enabled = true;
			}
		}

		private void DND_CheckedChanged(object sender, System.EventArgs e)
		{
			// IMOL-4189
			if (DND.Checked)
			{
				// A box that is already ringing stays enabled, so it can still be cleared.
				// CallRinging_CheckedChanged then locks it.
				if (!CallRinging.Checked)
				{
					CallRinging.Enabled = false;
				}
				if (!ICRinging.Checked)
				{
					ICRinging.Enabled = false;
				}
			}
			else
			{
				CallRinging.Enabled = true;
				// ICRinging stays locked while IC recalling is checked, keeping the two exclusive.
				if (!ICRecalling.Checked) ICRinging.Enabled = true;
			}
		}

		private void CallRinging_CheckedChanged(object sender, System.EventArgs e)
		{
			// IMOL-4189
			if (!CallRinging.Checked)
			{
				// Only an outside call that is cleared while DND is on gets locked here; checking
				// it does nothing.
				if (DND.Checked) CallRinging.Enabled = false;
			}
		}
		#endregion

    }
}
