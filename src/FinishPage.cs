/*
 * Converts the shared input list into the chosen format and folder on the UI thread, and keeps the
 * page's finish choices in the settings. ConvertFiles walks AppState.InputFiles in order, calls
 * Convert for each file and logs one line per file plus a closing count. Cancel only sets a flag
 * that the loop reads before the next file. Reset must run before another pass, because nothing
 * else clears that flag or the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bytescout.Spreadsheet;
using Bytescout.SpreadsheetTools;
using PDFDocScout;

namespace Dialogs
{
	/// <summary>
	/// Last page of the wizard: converts the input files, with a progress bar and a log line
	/// per file, and holds what Finish does afterwards.
	/// </summary>
	public class FinishPage : UserControl
	{
		/// <summary>
		/// Set by Cancel, read by ConvertFiles before each file, and cleared only by Reset.
		/// </summary>
		private bool cancelled;

		private System.ComponentModel.IContainer components;
		private BorderedPanel pnlTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.ListBox lbLog;
		private System.Windows.Forms.CheckBox cbExplore;
		private System.Windows.Forms.RadioButton rbClose;
		private System.Windows.Forms.RadioButton rbStartAgain;

		public FinishPage()
		{
			InitializeComponent();
			// The handlers are wired in InitializeComponent, so these assignments can fire them
			// and write the same values back to the settings.
			cbExplore.Checked = AppState.Settings.ExploreOutputFolder;
			rbStartAgain.Checked = AppState.Settings.FinalAction == FinalActions.StartAgain;
			// Both radio buttons sit on the same parent and act as one group, so the handler on
			// rbStartAgain alone keeps FinalAction in step.
			rbClose.Checked = !rbStartAgain.Checked;
		}

		/// <summary>
		/// Converts every input file in list order. It runs on the UI thread and lets the window
		/// process events between files, so that Cancel stops before the next one.
		/// </summary>
		public void ConvertFiles()
		{
			List<string> files = AppState.InputFiles;
			// One step per file: with 3 files the bar goes 1, 2, 3. An empty list leaves it at 0
			// and logs "0 converted, 0 failed."
			progressBar.Maximum = files.Count;
			progressBar.Value = 0;
			int done = 0;
			int failed = 0;
			for (int i = 0; i < files.Count; i++)
			{
				// Pumps pending messages so that a Cancel click can run and set the flag before
				// the next file starts.
				Application.DoEvents();
				if (cancelled)
				{
					Log("Cancelled.");
					break;
				}
				try
				{
					Convert(files[i], AppState.Settings.OutputFormat, AppState.OutputFolder);
					Log(Path.GetFileName(files[i]) + ": done");
					done++;
				}
				catch (Exception ex)
				{
					// A file that fails is logged and the rest go on.
					Log(Path.GetFileName(files[i]) + ": " + ex.Message);
					failed++;
				}
				// Also reached for failed files, so the bar counts files tried; a cancelled run
				// leaves it where it stopped.
				progressBar.Value = i + 1;
			}
			Log(string.Format("{0} converted, {1} failed.", done, failed));
		}

		/// <summary>
		/// Adds a line to the log and scrolls it into view.
		/// </summary>
		private void Log(string line)
		{
			// Add returns the new item's index, and making that the top index scrolls the list to
			// the latest line.
			lbLog.TopIndex = lbLog.Items.Add(line);
		}

		/// <summary>
		/// Cancel: the run stops before the next file.
		/// </summary>
		public void Cancel()
		{
			cancelled = true;
		}

		/// <summary>
		/// Clears the log, the progress and the cancel state, for "start again".
		/// </summary>
		public void Reset()
		{
			lbLog.Items.Clear();
			progressBar.Value = 0;
			cancelled = false;
		}

		private static void Convert(string fileName, OutputFormat format, string folder)
		{
			Workbook workbook = Workbook.Load(fileName);
			string name = Path.GetFileNameWithoutExtension(fileName);
			// The lowered enum name gives the extension: XLSX gives ".xlsx" and HTML gives
			// ".html".
			string extension = "." + format.ToString().ToLowerInvariant();
			if (format == OutputFormat.XLS || format == OutputFormat.XLSX)
			{
				workbook.Save(Path.Combine(folder, name + extension));
			}
			else if (format == OutputFormat.PDF)
			{
				// One PDF page per worksheet; each row becomes one text line with its cells joined
				// by three spaces.
				TextDocument document = new TextDocument(AppState.Settings.PDFPageSize, AppState.Settings.PDFPageOrientation);
				foreach (Worksheet worksheet in workbook.Worksheets)
				{
					document.NewPage();
					foreach (List<object> row in worksheet.Rows)
					{
						document.WriteLine(string.Join("   ", row.ConvertAll<string>(Worksheet.ToText).ToArray()));
					}
				}
				document.Save(Path.Combine(folder, name + extension));
			}
			else if (workbook.Worksheets.Count == 1)
			{
				// A single worksheet is saved straight under the input's name, for example
				// "Report.csv".
				workbook.Worksheets[0].Save(Path.Combine(folder, name + extension));
			}
			else
			{
				// XLS, XLSX and PDF were handled above, so the last choice here is HTML.
				bool createSubfolder = format == OutputFormat.CSV ? AppState.Settings.CSVCreateSubfolder : format == OutputFormat.TXT ? AppState.Settings.TXTCreateSubfolder : AppState.Settings.HTMLCreateSubfolder;
				// Each worksheet is a file of its own, in a sub-folder named after the input or
				// named after the input and the worksheet.
				string prefix = name + "_";
				if (createSubfolder)
				{
					// CreateDirectory returns the folder whether or not it already exists. With
					// this option, sheets Jan and Feb of Report.xlsx go to Report\Jan.csv and
					// Report\Feb.csv; without it they go to Report_Jan.csv and Report_Feb.csv.
					folder = Directory.CreateDirectory(Path.Combine(folder, name)).FullName;
					prefix = "";
				}
				foreach (Worksheet worksheet in workbook.Worksheets)
				{
					worksheet.Save(Path.Combine(folder, prefix + worksheet.Name + extension));
				}
			}
		}

		private void cbExplore_CheckedChanged(object sender, System.EventArgs e)
		{
			AppState.Settings.ExploreOutputFolder = cbExplore.Checked;
		}

		private void rbStartAgain_CheckedChanged(object sender, System.EventArgs e)
		{
			AppState.Settings.FinalAction = rbStartAgain.Checked ? FinalActions.StartAgain : FinalActions.Explore;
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
			progressBar = new System.Windows.Forms.ProgressBar();
			lbLog = new System.Windows.Forms.ListBox();
			cbExplore = new System.Windows.Forms.CheckBox();
			rbClose = new System.Windows.Forms.RadioButton();
			rbStartAgain = new System.Windows.Forms.RadioButton();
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
			lblTitle.Size = new System.Drawing.Size(70, 13);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "Conversion";
			lblDescription.AutoSize = true;
			lblDescription.Location = new System.Drawing.Point(24, 32);
			lblDescription.Name = "lblDescription";
			lblDescription.Size = new System.Drawing.Size(330, 13);
			lblDescription.TabIndex = 1;
			lblDescription.Text = "The input files are converted into the output folder.";
			progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			progressBar.Location = new System.Drawing.Point(12, 70);
			progressBar.Name = "progressBar";
			progressBar.Size = new System.Drawing.Size(700, 23);
			progressBar.TabIndex = 1;
			lbLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			lbLog.FormattingEnabled = true;
			lbLog.HorizontalScrollbar = true;
			lbLog.IntegralHeight = false;
			lbLog.Location = new System.Drawing.Point(12, 99);
			lbLog.Name = "lbLog";
			lbLog.Size = new System.Drawing.Size(700, 280);
			lbLog.TabIndex = 2;
			cbExplore.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			cbExplore.AutoSize = true;
			cbExplore.Location = new System.Drawing.Point(12, 389);
			cbExplore.Name = "cbExplore";
			cbExplore.Size = new System.Drawing.Size(205, 17);
			cbExplore.TabIndex = 3;
			cbExplore.Text = "Open the output folder on Finish";
			cbExplore.UseVisualStyleBackColor = true;
			cbExplore.CheckedChanged += new System.EventHandler(cbExplore_CheckedChanged);
			rbClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			rbClose.AutoSize = true;
			rbClose.Location = new System.Drawing.Point(12, 414);
			rbClose.Name = "rbClose";
			rbClose.Size = new System.Drawing.Size(160, 17);
			rbClose.TabIndex = 4;
			rbClose.Text = "Close the program on Finish";
			rbClose.UseVisualStyleBackColor = true;
			rbStartAgain.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			rbStartAgain.AutoSize = true;
			rbStartAgain.Location = new System.Drawing.Point(220, 414);
			rbStartAgain.Name = "rbStartAgain";
			rbStartAgain.Size = new System.Drawing.Size(140, 17);
			rbStartAgain.TabIndex = 5;
			rbStartAgain.Text = "Start again on Finish";
			rbStartAgain.UseVisualStyleBackColor = true;
			rbStartAgain.CheckedChanged += new System.EventHandler(rbStartAgain_CheckedChanged);
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(progressBar);
			Controls.Add(lbLog);
			Controls.Add(cbExplore);
			Controls.Add(rbClose);
			Controls.Add(rbStartAgain);
			Controls.Add(pnlTitle);
			Name = "FinishPage";
			Size = new System.Drawing.Size(724, 445);
			pnlTitle.ResumeLayout(false);
			pnlTitle.PerformLayout();
			ResumeLayout(false);
		}
	}
}
