/*
 * Dialog that edits one flag, HTMLCreateSubfolder. The caller sets the property before showing the
 * form, OnLoad copies it into the check box, and OK copies the check box back. Cancel leaves the
 * property unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dialogs
{
	public class HtmlOptionsForm : Form
	{
		private bool createSubfolder;
		private System.ComponentModel.IContainer components;

		public bool HTMLCreateSubfolder
		{
			get { return createSubfolder; }
			set { createSubfolder = value; }
		}

		public HtmlOptionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Done in OnLoad, after the caller has set the property, rather than in the
			// constructor.
			createSubfolderCheckBox.Checked = createSubfolder;
		}

		private void okButton_Click(object sender, System.EventArgs e) {
			// Only OK writes the choice back, so closing with Cancel keeps the caller's value.
			createSubfolder = createSubfolderCheckBox.Checked;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox createSubfolderCheckBox;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.createSubfolderCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			//btnOk
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(222, 95);
			this.okButton.Name = "btnOk";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			//btnCancel
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(303, 95);
			this.cancelButton.Name = "btnCancel";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			//cbCreateSubfolder
			// 
			this.createSubfolderCheckBox.AutoSize = true;
			this.createSubfolderCheckBox.Location = new System.Drawing.Point(12, 12);
			this.createSubfolderCheckBox.Name = "cbCreateSubfolder";
			this.createSubfolderCheckBox.Size = new System.Drawing.Size(348, 17);
			this.createSubfolderCheckBox.TabIndex = 4;
			this.createSubfolderCheckBox.Text = "Create sub-folders for spreadsheets containing 2 or more worksheets";
			this.createSubfolderCheckBox.UseVisualStyleBackColor = true;
			// 
			//HTMLOptions
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(390, 130);
			this.Controls.Add(this.createSubfolderCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Name = "HTMLOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "HTML Options";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
