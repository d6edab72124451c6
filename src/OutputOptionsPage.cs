/*
 * Lets the user set the output folder, the output format and that format's options, and writes
 * each change straight into AppState.Settings. ShowSettings pushes the settings into the controls.
 * The change handlers it fires write them back and decide whether the options button is on. That
 * button opens a dialog for PDF, for HTML, or for CSV and TXT; each dialog copies its setting in
 * and, only on OK, back out.
 */
using System;
using System.Windows.Forms;
using Bytescout.SpreadsheetTools;

namespace Dialogs
{
	/// <summary>
	/// Second page of the wizard: the output folder and format, and the options of that format.
	/// What is chosen goes to the settings at once.
	/// </summary>
	public class OutputOptionsPage : UserControl
	{
		private System.ComponentModel.IContainer components;
		private BorderedPanel pnlTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblFolder;
		private System.Windows.Forms.TextBox tbFolder;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblFormat;
		private System.Windows.Forms.ComboBox cmbFormat;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		public OutputOptionsPage()
		{
			InitializeComponent();
			ShowSettings();
		}

		/// <summary>
		/// Shows the current settings, after they were changed behind the page.
		/// </summary>
		public void ShowSettings()
		{
			// Setting the text fires tbFolder_TextChanged, so the shown folder, even the
			// documents-folder fallback, is stored in OutputDirectory.
			tbFolder.Text = AppState.OutputFolder;
			// The combo's items are in the enum's order, XLS at 0 through PDF at 5, so the index
			// and the enum value match. The change event this fires also sets the Options button.
			cmbFormat.SelectedIndex = (int) AppState.Settings.OutputFormat;
		}

		private void tbFolder_TextChanged(object sender, System.EventArgs e)
		{
			// Runs on every keystroke. An empty box stores "", so AppState.OutputFolder falls back
			// to the documents folder.
			AppState.Settings.OutputDirectory = tbFolder.Text;
		}

		private void cmbFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			AppState.Settings.OutputFormat = (OutputFormat) cmbFormat.SelectedIndex;
			// XLS and XLSX have no options dialog, so the button is off for them.
			btnOptions.Enabled = AppState.Settings.OutputFormat != OutputFormat.XLS && AppState.Settings.OutputFormat != OutputFormat.XLSX;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// Starts from the last browsed folder, not from the text in the box.
			folderBrowserDialog.SelectedPath = AppState.Settings.LastOutputFolder;
			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				AppState.Settings.LastOutputFolder = folderBrowserDialog.SelectedPath;
				tbFolder.Text = folderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// Each dialog gets the setting before it shows and gives it back only on OK.
		/// </summary>
		private void btnOptions_Click(object sender, System.EventArgs e)
		{
			AppSettings settings = AppState.Settings;
			if (settings.OutputFormat == OutputFormat.PDF)
			{
				using (PdfOptionsForm pdfOptionsForm = new PdfOptionsForm())
				{
					pdfOptionsForm.PDFPageSize = settings.PDFPageSize;
					pdfOptionsForm.PDFPageOrientation = settings.PDFPageOrientation;
					if (pdfOptionsForm.ShowDialog(this) == DialogResult.OK)
					{
						settings.PDFPageSize = pdfOptionsForm.PDFPageSize;
						settings.PDFPageOrientation = pdfOptionsForm.PDFPageOrientation;
					}
				}
			}
			else if (settings.OutputFormat == OutputFormat.HTML)
			{
				using (HtmlOptionsForm htmlOptionsForm = new HtmlOptionsForm())
				{
					htmlOptionsForm.HTMLCreateSubfolder = settings.HTMLCreateSubfolder;
					if (htmlOptionsForm.ShowDialog(this) == DialogResult.OK)
					{
						settings.HTMLCreateSubfolder = htmlOptionsForm.HTMLCreateSubfolder;
					}
				}
			}
			else if (settings.OutputFormat == OutputFormat.CSV || settings.OutputFormat == OutputFormat.TXT)
			{
				bool txt = settings.OutputFormat == OutputFormat.TXT;
				using (CsvOptionsForm csvOptionsForm = new CsvOptionsForm())
				{
					// The same dialog serves TXT, under its own title and setting.
					if (txt)
					{
						csvOptionsForm.Text = "TXT Options";
					}
					// The TXT setting is read and written through the dialog's CSV property.
					csvOptionsForm.CSVCreateSubfolder = txt ? settings.TXTCreateSubfolder : settings.CSVCreateSubfolder;
					if (csvOptionsForm.ShowDialog(this) == DialogResult.OK)
					{
						if (txt)
						{
							settings.TXTCreateSubfolder = csvOptionsForm.CSVCreateSubfolder;
						}
						else
						{
							settings.CSVCreateSubfolder = csvOptionsForm.CSVCreateSubfolder;
						}
					}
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
			pnlTitle = new BorderedPanel();
			lblTitle = new System.Windows.Forms.Label();
			lblDescription = new System.Windows.Forms.Label();
			lblFolder = new System.Windows.Forms.Label();
			tbFolder = new System.Windows.Forms.TextBox();
			btnBrowse = new System.Windows.Forms.Button();
			lblFormat = new System.Windows.Forms.Label();
			cmbFormat = new System.Windows.Forms.ComboBox();
			btnOptions = new System.Windows.Forms.Button();
			folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			pnlTitle.SuspendLayout();
			SuspendLayout();
			pnlTitle.BackColor = System.Drawing.Color.White;
			pnlTitle.Controls.Add(lblTitle);
			pnlTitle.Controls.Add(lblDescription);
			pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
			pnlTitle.ExtraBorder = BorderedPanel.NicePanelBorderStyle.Etched;
			pnlTitle.Location = new System.Drawing.Point(0, 0);
			pnlTitle.Name = "pnlTitle";
			pnlTitle.Sides = BorderedPanel.NicePanelBorderSides.Bottom;
			pnlTitle.Size = new System.Drawing.Size(724, 58);
			pnlTitle.TabIndex = 0;
			lblTitle.AutoSize = true;
			lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			lblTitle.Location = new System.Drawing.Point(12, 10);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new System.Drawing.Size(95, 13);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "Output options";
			lblDescription.AutoSize = true;
			lblDescription.Location = new System.Drawing.Point(24, 32);
			lblDescription.Name = "lblDescription";
			lblDescription.Size = new System.Drawing.Size(330, 13);
			lblDescription.TabIndex = 1;
			lblDescription.Text = "Choose the folder and the format of the converted files.";
			lblFolder.AutoSize = true;
			lblFolder.Location = new System.Drawing.Point(12, 76);
			lblFolder.Name = "lblFolder";
			lblFolder.Size = new System.Drawing.Size(71, 13);
			lblFolder.TabIndex = 1;
			lblFolder.Text = "Output folder:";
			tbFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tbFolder.Location = new System.Drawing.Point(110, 73);
			tbFolder.Name = "tbFolder";
			tbFolder.Size = new System.Drawing.Size(510, 20);
			tbFolder.TabIndex = 2;
			tbFolder.TextChanged += new System.EventHandler(tbFolder_TextChanged);
			btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnBrowse.Location = new System.Drawing.Point(626, 71);
			btnBrowse.Name = "btnBrowse";
			btnBrowse.Size = new System.Drawing.Size(86, 23);
			btnBrowse.TabIndex = 3;
			btnBrowse.Text = "B&rowse...";
			btnBrowse.UseVisualStyleBackColor = true;
			btnBrowse.Click += new System.EventHandler(btnBrowse_Click);
			lblFormat.AutoSize = true;
			lblFormat.Location = new System.Drawing.Point(12, 110);
			lblFormat.Name = "lblFormat";
			lblFormat.Size = new System.Drawing.Size(74, 13);
			lblFormat.TabIndex = 4;
			lblFormat.Text = "Output format:";
			cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbFormat.FormattingEnabled = true;
			cmbFormat.Items.AddRange(new object[] {
				"XLS",
				"XLSX",
				"CSV",
				"TXT",
				"HTML",
				"PDF"});
			cmbFormat.Location = new System.Drawing.Point(110, 107);
			cmbFormat.Name = "cmbFormat";
			cmbFormat.Size = new System.Drawing.Size(200, 21);
			cmbFormat.TabIndex = 5;
			cmbFormat.SelectedIndexChanged += new System.EventHandler(cmbFormat_SelectedIndexChanged);
			btnOptions.Location = new System.Drawing.Point(316, 106);
			btnOptions.Name = "btnOptions";
			btnOptions.Size = new System.Drawing.Size(86, 23);
			btnOptions.TabIndex = 6;
			btnOptions.Text = "&Options...";
			btnOptions.UseVisualStyleBackColor = true;
			btnOptions.Click += new System.EventHandler(btnOptions_Click);
			folderBrowserDialog.Description = "Select the output folder";
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(lblFolder);
			Controls.Add(tbFolder);
			Controls.Add(btnBrowse);
			Controls.Add(lblFormat);
			Controls.Add(cmbFormat);
			Controls.Add(btnOptions);
			Controls.Add(pnlTitle);
			Name = "OutputOptionsPage";
			Size = new System.Drawing.Size(724, 445);
			pnlTitle.ResumeLayout(false);
			pnlTitle.PerformLayout();
			ResumeLayout(false);
		}
	}
}
