/*
 * Fixed dialog that, on load, reads the trial start date from the current user's registry key
 * (writing today's date on the first run) and shows either the days used or an expiry notice.
 * Enter key opens EnterKeyForm and, when that dialog returns OK, reports the key as not valid.
 * Close is both the accept and the cancel button.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Dialogs
{
	/// <summary>
	/// Trial notice shown on closing: the days used of the 30-day trial, and the way to enter a
	/// registration key.
	/// </summary>
	public class TrialForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnEnterKey;
		private System.Windows.Forms.Button btnClose;

		public TrialForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Whole days since the first call, whose date is kept beside the settings.
		/// </summary>
		public int GetTrialDaysElapsed()
		{
			// CreateSubKey opens the key or creates it, so the first run has a key to write to.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SampleVendor\\Spreadsheet Tools"))
			{
				string text = key.GetValue("TrialStarted") as string;
				if (text == null)
				{
					text = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
					key.SetValue("TrialStarted", text);
				}
				// The date is stored and parsed in invariant yyyy-MM-dd, so the first call returns
				// 0 and a date stored ten days earlier gives 10.
				return (DateTime.Today - DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture)).Days;
			}
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			int days = GetTrialDaysElapsed();
			// Day 30 still shows the count; the expiry text starts at 31.
			if (days > 30)
			{
				lblMessage.Text = "Your 30-day trial period has ended. Please register to go on using the program.";
			}
			else
			{
				lblMessage.Text = string.Format("You have used {0} of the 30 days of your trial period.", days);
			}
		}

		private void btnEnterKey_Click(object sender, System.EventArgs e)
		{
			using (EnterKeyForm enterKeyForm = new EnterKeyForm())
			{
				if (enterKeyForm.ShowDialog(this) == DialogResult.OK)
				{
					// This program holds no key scheme, so every key is refused.
					MessageBox.Show(this, "The registration key is not valid.", "Contoso Spreadsheet Tools");
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lblMessage = new System.Windows.Forms.Label();
			btnEnterKey = new System.Windows.Forms.Button();
			btnClose = new System.Windows.Forms.Button();
			SuspendLayout();
			lblMessage.Location = new System.Drawing.Point(12, 12);
			lblMessage.Name = "lblMessage";
			lblMessage.Size = new System.Drawing.Size(330, 40);
			lblMessage.TabIndex = 0;
			lblMessage.Text = "label1";
			btnEnterKey.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnEnterKey.Location = new System.Drawing.Point(186, 64);
			btnEnterKey.Name = "btnEnterKey";
			btnEnterKey.Size = new System.Drawing.Size(75, 23);
			btnEnterKey.TabIndex = 1;
			btnEnterKey.Text = "&Enter key";
			btnEnterKey.UseVisualStyleBackColor = true;
			btnEnterKey.Click += new System.EventHandler(btnEnterKey_Click);
			btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnClose.Location = new System.Drawing.Point(267, 64);
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size(75, 23);
			btnClose.TabIndex = 2;
			btnClose.Text = "&Close";
			btnClose.UseVisualStyleBackColor = true;
			AcceptButton = btnClose;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnClose;
			ClientSize = new System.Drawing.Size(354, 99);
			Controls.Add(lblMessage);
			Controls.Add(btnEnterKey);
			Controls.Add(btnClose);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "TrialForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Contoso Spreadsheet Tools - trial version";
			ResumeLayout(false);
		}
	}
}
