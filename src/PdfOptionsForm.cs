/*
 * Dialog that chooses a PDF page size and orientation. It holds them as enum properties that the
 * caller sets before showing and reads after OK. OnLoad maps each enum value to a combo box index,
 * and OK maps the selected indexes back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dialogs
{
	public class PdfOptionsForm : Form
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
		private System.Windows.Forms.ComboBox pageSizeComboBox;
		private System.Windows.Forms.Label pageSizeLabel;
		private System.Windows.Forms.Label orientationLabel;
		private System.Windows.Forms.ComboBox orientationComboBox;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
      okButton = new System.Windows.Forms.Button();
      cancelButton = new System.Windows.Forms.Button();
      pageSizeComboBox = new System.Windows.Forms.ComboBox();
      pageSizeLabel = new System.Windows.Forms.Label();
      orientationLabel = new System.Windows.Forms.Label();
      orientationComboBox = new System.Windows.Forms.ComboBox();
      SuspendLayout();
      // 
      //btnOk
      // 
      okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      okButton.Location = new System.Drawing.Point(126, 106);
      okButton.Name = "btnOk";
      okButton.Size = new System.Drawing.Size(75, 23);
      okButton.TabIndex = 2;
      okButton.Text = "OK";
      okButton.UseVisualStyleBackColor = true;
      okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      //btnCancel
      // 
      cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      cancelButton.Location = new System.Drawing.Point(207, 106);
      cancelButton.Name = "btnCancel";
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 3;
      cancelButton.Text = "Cancel";
      cancelButton.UseVisualStyleBackColor = true;
      // 
      //cmbSize
      // 
      pageSizeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
        | System.Windows.Forms.AnchorStyles.Right;
      pageSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      pageSizeComboBox.FormattingEnabled = true;
      pageSizeComboBox.Items.AddRange(new object[] {
            "Letter",
            "A4",
            "A3",
            "Legal",
            "B5",
            "C5",
            "8x11",
            "B4",
            "A5",
            "Folio",
            "Executive",
            "Envelop B4",
            "Envelop B5",
            "Envelop C6",
            "Envelop DL",
            "Envelop Monarch",
            "Envelop 9",
            "Envelop 10",
            "Envelop 11"});
      pageSizeComboBox.Location = new System.Drawing.Point(97, 12);
      pageSizeComboBox.Name = "cmbSize";
      pageSizeComboBox.Size = new System.Drawing.Size(185, 21);
      pageSizeComboBox.TabIndex = 0;
      // 
      //label1
      // 
      pageSizeLabel.AutoSize = true;
      pageSizeLabel.Location = new System.Drawing.Point(12, 15);
      pageSizeLabel.Name = "label1";
      pageSizeLabel.Size = new System.Drawing.Size(55, 13);
      pageSizeLabel.TabIndex = 6;
      pageSizeLabel.Text = "Page Size";
      // 
      //label2
      // 
      orientationLabel.AutoSize = true;
      orientationLabel.Location = new System.Drawing.Point(12, 42);
      orientationLabel.Name = "label2";
      orientationLabel.Size = new System.Drawing.Size(58, 13);
      orientationLabel.TabIndex = 8;
      orientationLabel.Text = "Orientation";
      // 
      //cmbOrientation
      // 
      orientationComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
        | System.Windows.Forms.AnchorStyles.Right;
      orientationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      orientationComboBox.FormattingEnabled = true;
      orientationComboBox.Items.AddRange(new object[] {
            "Portrait",
            "Landscape"});
      orientationComboBox.Location = new System.Drawing.Point(97, 39);
      orientationComboBox.Name = "cmbOrientation";
      orientationComboBox.Size = new System.Drawing.Size(185, 21);
      orientationComboBox.TabIndex = 1;
      // 
      //PDFOptions
      // 
      AcceptButton = okButton;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = cancelButton;
      ClientSize = new System.Drawing.Size(294, 141);
      Controls.Add(orientationLabel);
      Controls.Add(orientationComboBox);
      Controls.Add(pageSizeLabel);
      Controls.Add(pageSizeComboBox);
      Controls.Add(okButton);
      Controls.Add(cancelButton);
      Name = "PDFOptions";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "PDF Options";
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion

    private PDFDocScout.PageSize pageSize = PDFDocScout.PageSize.A4;

		public PDFDocScout.PageSize PDFPageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}

		private PDFDocScout.PageOrientation pageOrientation = PDFDocScout.PageOrientation.Portrait;

		public PDFDocScout.PageOrientation PDFPageOrientation
		{
			get { return pageOrientation; }
			set { pageOrientation = value; }
		}

		public PdfOptionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Assumes the PageSize values start at 1 and follow the order of the combo items. A
			// value of 2 selects index 1, the second item, "A4". A value outside the item range
			// makes this assignment throw.
			pageSizeComboBox.SelectedIndex = (int) pageSize - 1;
			// Orientation maps with no offset: 0 is the first item, "Portrait", and 1 is
			// "Landscape".
			orientationComboBox.SelectedIndex = (int) pageOrientation;
		}


		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The reverse of the OnLoad mapping. Both combo boxes are drop-down lists with an
			// index set at load, so an index is expected here.
			pageSize = (PDFDocScout.PageSize) (pageSizeComboBox.SelectedIndex + 1);
			pageOrientation = (PDFDocScout.PageOrientation) orientationComboBox.SelectedIndex;
		}
	}
}
