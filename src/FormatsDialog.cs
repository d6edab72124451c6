/*
 * Modal dialog that picks which spreadsheet file extensions to load. The "all formats" box and the
 * five format boxes stay consistent with each other. Clicking "all" clears the format boxes, and
 * any change to a format box re-checks "all" exactly when no format box is left checked. OK turns
 * that state into the Extensions array. Cancel leaves Extensions as it was: empty, or the result
 * of an earlier OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dialogs
{
	public class FormatsDialog : Form
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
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

		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox allFormatsCheckBox;
		private System.Windows.Forms.GroupBox formatsGroupBox;
		private System.Windows.Forms.CheckBox xlsCheckBox;
		private System.Windows.Forms.CheckBox xlsxCheckBox;
		private System.Windows.Forms.CheckBox odsCheckBox;
		private System.Windows.Forms.CheckBox txtCheckBox;
		private System.Windows.Forms.CheckBox csvCheckBox;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
      okButton = new System.Windows.Forms.Button();
      cancelButton = new System.Windows.Forms.Button();
      allFormatsCheckBox = new System.Windows.Forms.CheckBox();
      formatsGroupBox = new System.Windows.Forms.GroupBox();
      txtCheckBox = new System.Windows.Forms.CheckBox();
      csvCheckBox = new System.Windows.Forms.CheckBox();
      odsCheckBox = new System.Windows.Forms.CheckBox();
      xlsxCheckBox = new System.Windows.Forms.CheckBox();
      xlsCheckBox = new System.Windows.Forms.CheckBox();
      formatsGroupBox.SuspendLayout();
      SuspendLayout();
      // 
      //btnOk
      // 
      okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      okButton.Location = new System.Drawing.Point(193, 181);
      okButton.Name = "btnOk";
      okButton.Size = new System.Drawing.Size(75, 23);
      okButton.TabIndex = 0;
      okButton.Text = "OK";
      okButton.UseVisualStyleBackColor = true;
      okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      //btnCancel
      // 
      cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      cancelButton.Location = new System.Drawing.Point(274, 181);
      cancelButton.Name = "btnCancel";
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 1;
      cancelButton.Text = "Cancel";
      cancelButton.UseVisualStyleBackColor = true;
      // 
      //cbAll
      // 
      allFormatsCheckBox.AutoSize = true;
      allFormatsCheckBox.Location = new System.Drawing.Point(6, 19);
      allFormatsCheckBox.Name = "cbAll";
      allFormatsCheckBox.Size = new System.Drawing.Size(297, 17);
      allFormatsCheckBox.TabIndex = 0;
      allFormatsCheckBox.Text = "All Supported Formats (*.XLS;*.XLSX;*.ODS;*.CSV;*.TXT)";
      allFormatsCheckBox.UseVisualStyleBackColor = true;
      allFormatsCheckBox.Click += new System.EventHandler(this.allFormatsCheckBox_Click);
      // 
      //groupBox1
      // 
      formatsGroupBox.Controls.Add(txtCheckBox);
      formatsGroupBox.Controls.Add(csvCheckBox);
      formatsGroupBox.Controls.Add(odsCheckBox);
      formatsGroupBox.Controls.Add(xlsxCheckBox);
      formatsGroupBox.Controls.Add(xlsCheckBox);
      formatsGroupBox.Controls.Add(allFormatsCheckBox);
      formatsGroupBox.Location = new System.Drawing.Point(13, 7);
      formatsGroupBox.Name = "groupBox1";
      formatsGroupBox.Size = new System.Drawing.Size(336, 162);
      formatsGroupBox.TabIndex = 5;
      formatsGroupBox.TabStop = false;
      // 
      //cbTXT
      // 
      txtCheckBox.AutoSize = true;
      txtCheckBox.Location = new System.Drawing.Point(6, 135);
      txtCheckBox.Name = "cbTXT";
      txtCheckBox.Size = new System.Drawing.Size(105, 17);
      txtCheckBox.TabIndex = 5;
      txtCheckBox.Text = "Text files (*.TXT)";
      txtCheckBox.UseVisualStyleBackColor = true;
      txtCheckBox.CheckedChanged += new System.EventHandler(txtCheckBox_CheckedChanged);
      // 
      //cbCSV
      // 
      csvCheckBox.AutoSize = true;
      csvCheckBox.Location = new System.Drawing.Point(6, 112);
      csvCheckBox.Name = "cbCSV";
      csvCheckBox.Size = new System.Drawing.Size(172, 17);
      csvCheckBox.TabIndex = 4;
      csvCheckBox.Text = "Comma-separated data (*.CSV)";
      csvCheckBox.UseVisualStyleBackColor = true;
      csvCheckBox.CheckedChanged += new System.EventHandler(csvCheckBox_CheckedChanged);
      // 
      //cbODS
      // 
      odsCheckBox.AutoSize = true;
      odsCheckBox.Location = new System.Drawing.Point(6, 89);
      odsCheckBox.Name = "cbODS";
      odsCheckBox.Size = new System.Drawing.Size(234, 17);
      odsCheckBox.TabIndex = 3;
      odsCheckBox.Text = "OpenOffice/StarOffice Spreadsheet (*.ODS)";
      odsCheckBox.UseVisualStyleBackColor = true;
      odsCheckBox.CheckedChanged += new System.EventHandler(this.odsCheckBox_CheckedChanged);
      // 
      //cbXLSX
      // 
      xlsxCheckBox.AutoSize = true;
      xlsxCheckBox.Location = new System.Drawing.Point(6, 66);
      xlsxCheckBox.Name = "cbXLSX";
      xlsxCheckBox.Size = new System.Drawing.Size(122, 17);
      xlsxCheckBox.TabIndex = 2;
      xlsxCheckBox.Text = "Excel 2007 (*.XLSX)";
      xlsxCheckBox.UseVisualStyleBackColor = true;
      xlsxCheckBox.CheckedChanged += new System.EventHandler(this.xlsxCheckBox_CheckedChanged);
      // 
      //cbXLS
      // 
      xlsCheckBox.AutoSize = true;
      xlsCheckBox.Location = new System.Drawing.Point(6, 43);
      xlsCheckBox.Name = "cbXLS";
      xlsCheckBox.Size = new System.Drawing.Size(130, 17);
      xlsCheckBox.TabIndex = 1;
      xlsCheckBox.Text = "Excel 97-2003 (*.XLS)";
      xlsCheckBox.UseVisualStyleBackColor = true;
      xlsCheckBox.CheckedChanged += new System.EventHandler(this.xlsCheckBox_CheckedChanged);
      // 
      //FormatsDialog
      // 
      AcceptButton = okButton;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = cancelButton;
      ClientSize = new System.Drawing.Size(361, 216);
      Controls.Add(formatsGroupBox);
      Controls.Add(okButton);
      Controls.Add(cancelButton);
      Name = "FormatsDialog";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "Select formats to load";
      formatsGroupBox.ResumeLayout(false);
      formatsGroupBox.PerformLayout();
      ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Empty until OK is clicked, so callers should read Extensions only after ShowDialog returns
    /// OK.
    /// </summary>
    private string[] extensions = new string[0];
    public string[] Extensions
    {
      get { return extensions; }
    }


    public FormatsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Starts every showing with all formats selected.
			allFormatsCheckBox.Checked = true;
		}

		/// <summary>
		/// Handled on Click rather than CheckedChanged. Clicking an already checked box would
		/// uncheck it, so it is forced back to true. Clearing the format boxes fires their
		/// CheckedChanged handlers, which recompute "all" as true as well.
		/// </summary>
		private void allFormatsCheckBox_Click(object sender, System.EventArgs e)
		{
			allFormatsCheckBox.Checked = true;
			xlsCheckBox.Checked = false;
			xlsxCheckBox.Checked = false;
			odsCheckBox.Checked = false;
			csvCheckBox.Checked = false;
			txtCheckBox.Checked = false;
		}

		private void xlsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// For example, checking XLS sets "all" to false, and unchecking it again, with no
			// other box checked, sets "all" back to true. The same expression is repeated in each
			// format handler.
			allFormatsCheckBox.Checked = !xlsCheckBox.Checked && !xlsxCheckBox.Checked && !odsCheckBox.Checked && !csvCheckBox.Checked && !txtCheckBox.Checked;
		}

		private void xlsxCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			allFormatsCheckBox.Checked = !xlsCheckBox.Checked && !xlsxCheckBox.Checked && !odsCheckBox.Checked && !csvCheckBox.Checked && !txtCheckBox.Checked;
		}

		private void odsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			allFormatsCheckBox.Checked = !xlsCheckBox.Checked && !xlsxCheckBox.Checked && !odsCheckBox.Checked && !csvCheckBox.Checked && !txtCheckBox.Checked;
		}

		private void csvCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			allFormatsCheckBox.Checked = !xlsCheckBox.Checked && !xlsxCheckBox.Checked && !odsCheckBox.Checked && !csvCheckBox.Checked && !txtCheckBox.Checked;
		}

		private void txtCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			allFormatsCheckBox.Checked = !xlsCheckBox.Checked && !xlsxCheckBox.Checked && !odsCheckBox.Checked && !csvCheckBox.Checked && !txtCheckBox.Checked;
		}

		/// <summary>
		/// Runs before the dialog closes with DialogResult.OK, so Extensions is ready when
		/// ShowDialog returns.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (allFormatsCheckBox.Checked)
			{
				// This list is in a different order from the one built below; callers should not
				// rely on element order.
				extensions = new string[] {".xls", ".xlsx", ".csv", ".txt", ".ods"};
			}
			else
			{
				List<string> selected = new List<string>();
				if (xlsCheckBox.Checked)
				{
					selected.Add(".xls");
				}
				if (xlsxCheckBox.Checked)
				{
					selected.Add(".xlsx");
				}
				if (odsCheckBox.Checked)
				{
					selected.Add(".ods");
				}
				if (csvCheckBox.Checked)
				{
					selected.Add(".csv");
				}
				if (txtCheckBox.Checked)
				{
					selected.Add(".txt");
				}
				extensions = selected.ToArray();
			}
		}
	}
}
