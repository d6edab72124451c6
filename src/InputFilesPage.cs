/*
 * Builds the ordered list of files to convert and keeps it twice, as rows of lvFiles and as paths
 * in AppState.InputFiles, at the same index. Every add and remove touches both, and View finds the
 * path through the selected row's index, so the two must stay in step. Adding a folder filters and
 * sorts its files before handing them to AddFiles. Remove and Clear ask first through Confirm,
 * which each action can silence in the settings. Column widths and last-used folders go back to
 * the settings as they change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bytescout.SpreadsheetTools;

namespace Dialogs
{
	/// <summary>
	/// First page of the wizard: the list of input files, in the order they are converted.
	/// </summary>
	public class InputFilesPage : UserControl
	{
		private System.ComponentModel.IContainer components;
		private BorderedPanel pnlTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDescription;
		public EmptyHintListView lvFiles;
		private System.Windows.Forms.ColumnHeader colFile;
		private System.Windows.Forms.ColumnHeader colSize;
		private System.Windows.Forms.Button btnAddFiles;
		private System.Windows.Forms.Button btnAddFolder;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		public InputFilesPage()
		{
			InitializeComponent();
			// The widths are set before the handler is attached, so restoring them does not write
			// back to the settings.
			colFile.Width = AppState.Settings.Column1Width;
			colSize.Width = AppState.Settings.Column2Width;
			lvFiles.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(lvFiles_ColumnWidthChanged);
		}

		/// <summary>
		/// Each file is listed and kept in AppState in the order given.
		/// </summary>
		public void AddFiles(string[] fileNames)
		{
			foreach (string fileName in fileNames)
			{
				AppState.InputFiles.Add(fileName);
				// Rounds up to whole kilobytes: 1 byte gives 1 KB, 1024 gives 1 KB, 1025 gives 2
				// KB and an empty file gives 0 KB.
				long size = (new FileInfo(fileName).Length + 1023) / 1024;
				lvFiles.Items.Add(new ListViewItem(new string[] {fileName, size + " KB"}));
			}
		}

		/// <summary>
		/// Adds the folder's files whose extension is one of those given, by name.
		/// </summary>
		public void AddFolder(string folder, string[] extensions)
		{
			List<string> files = new List<string>();
			foreach (string file in Directory.GetFiles(folder))
			{
				// Path.GetExtension keeps the dot and the result is lowered, so the given
				// extensions must be lowercase with a dot, such as ".xls". Only the folder's top
				// level is read.
				if (Array.IndexOf(extensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
				{
					files.Add(file);
				}
			}
			// Sorting by path without regard to case gives a set order to the added files, for
			// example a.xls before B.xls.
			files.Sort(StringComparer.OrdinalIgnoreCase);
			AddFiles(files.ToArray());
		}

		/// <summary>
		/// Empties the list, for "start again".
		/// </summary>
		public void ClearList()
		{
			lvFiles.Items.Clear();
		}

		/// <summary>
		/// Asks first unless the named DoNotAsk setting is on; "Do not ask anymore" with Yes
		/// turns it on.
		/// </summary>
		private bool Confirm(string settingName, string message)
		{
			// The setting defaults to false, so the first time always asks.
			if (AppState.Settings.GetSetting<bool>(settingName, false))
			{
				return true;
			}
			using (ConfirmMessageBox confirmMessageBox = new ConfirmMessageBox("Contoso Spreadsheet Tools", message))
			{
				if (confirmMessageBox.ShowDialog(this) != DialogResult.Yes)
				{
					return false;
				}
				// Stored only after Yes, so ticking the box and answering No changes nothing.
				AppState.Settings.SetSetting(settingName, confirmMessageBox.DoNotAskAgain);
				return true;
			}
		}

		private void btnAddFiles_Click(object sender, System.EventArgs e)
		{
			openFileDialog.InitialDirectory = AppState.Settings.LastInputFilesFolder;
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Remembers the folder of the first selected file for the next Add files.
				AppState.Settings.LastInputFilesFolder = Path.GetDirectoryName(openFileDialog.FileName);
				AddFiles(openFileDialog.FileNames);
			}
		}

		private void btnAddFolder_Click(object sender, System.EventArgs e)
		{
			folderBrowserDialog.SelectedPath = AppState.Settings.LastInputFolder;
			if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			AppState.Settings.LastInputFolder = folderBrowserDialog.SelectedPath;
			using (FormatsDialog formatsDialog = new FormatsDialog())
			{
				// A cancelled dialog gives no extensions, so nothing is added.
				formatsDialog.ShowDialog(this);
				AddFolder(folderBrowserDialog.SelectedPath, formatsDialog.Extensions);
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			if (lvFiles.SelectedIndices.Count == 0 || !Confirm("DoNotAskRemove", "Remove the selected files from the list?"))
			{
				return;
			}
			int[] indices = new int[lvFiles.SelectedIndices.Count];
			lvFiles.SelectedIndices.CopyTo(indices, 0);
			// Removing from the highest index down keeps the lower indices valid; removing 1 first
			// in {1, 3} would shift row 3 to 2.
			Array.Sort(indices);
			for (int i = indices.Length - 1; i >= 0; i--)
			{
				lvFiles.Items.RemoveAt(indices[i]);
				// The same index is removed from both lists, which keeps the view and AppState in
				// step.
				AppState.InputFiles.RemoveAt(indices[i]);
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			if (lvFiles.Items.Count != 0 && Confirm("DoNotAskClear", "Remove all files from the list?"))
			{
				ClearList();
				AppState.ClearInputFiles();
			}
		}

		private void btnView_Click(object sender, System.EventArgs e)
		{
			if (lvFiles.SelectedIndices.Count != 0)
			{
				// Only the first selected file opens, and the row index is used to look up its
				// path in AppState.InputFiles.
				using (ViewerForm viewerForm = new ViewerForm(AppState.InputFiles[lvFiles.SelectedIndices[0]]))
				{
					viewerForm.ShowDialog(this);
				}
			}
		}

		private void lvFiles_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
			// Both widths are saved when any column changes.
			AppState.Settings.Column1Width = colFile.Width;
			AppState.Settings.Column2Width = colSize.Width;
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
			lvFiles = new EmptyHintListView();
			colFile = new System.Windows.Forms.ColumnHeader();
			colSize = new System.Windows.Forms.ColumnHeader();
			btnAddFiles = new System.Windows.Forms.Button();
			btnAddFolder = new System.Windows.Forms.Button();
			btnRemove = new System.Windows.Forms.Button();
			btnClear = new System.Windows.Forms.Button();
			btnView = new System.Windows.Forms.Button();
			openFileDialog = new System.Windows.Forms.OpenFileDialog();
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
			lblTitle.Size = new System.Drawing.Size(67, 13);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "Input files";
			lblDescription.AutoSize = true;
			lblDescription.Location = new System.Drawing.Point(24, 32);
			lblDescription.Name = "lblDescription";
			lblDescription.Size = new System.Drawing.Size(330, 13);
			lblDescription.TabIndex = 1;
			lblDescription.Text = "Add the spreadsheets to convert (XLS, XLSX, ODS, CSV, TXT).";
			lvFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {colFile, colSize});
			lvFiles.FullRowSelect = true;
			lvFiles.HideSelection = false;
			lvFiles.Location = new System.Drawing.Point(12, 70);
			lvFiles.Name = "lvFiles";
			lvFiles.Size = new System.Drawing.Size(594, 363);
			lvFiles.TabIndex = 1;
			lvFiles.UseCompatibleStateImageBehavior = false;
			lvFiles.View = System.Windows.Forms.View.Details;
			lvFiles.DoubleClick += new System.EventHandler(btnView_Click);
			colFile.Text = "File";
			colFile.Width = 360;
			colSize.Text = "Size";
			colSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			colSize.Width = 80;
			btnAddFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnAddFiles.Location = new System.Drawing.Point(612, 70);
			btnAddFiles.Name = "btnAddFiles";
			btnAddFiles.Size = new System.Drawing.Size(100, 23);
			btnAddFiles.TabIndex = 2;
			btnAddFiles.Text = "&Add files...";
			btnAddFiles.UseVisualStyleBackColor = true;
			btnAddFiles.Click += new System.EventHandler(btnAddFiles_Click);
			btnAddFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnAddFolder.Location = new System.Drawing.Point(612, 99);
			btnAddFolder.Name = "btnAddFolder";
			btnAddFolder.Size = new System.Drawing.Size(100, 23);
			btnAddFolder.TabIndex = 3;
			btnAddFolder.Text = "Add &folder...";
			btnAddFolder.UseVisualStyleBackColor = true;
			btnAddFolder.Click += new System.EventHandler(btnAddFolder_Click);
			btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnRemove.Location = new System.Drawing.Point(612, 138);
			btnRemove.Name = "btnRemove";
			btnRemove.Size = new System.Drawing.Size(100, 23);
			btnRemove.TabIndex = 4;
			btnRemove.Text = "&Remove";
			btnRemove.UseVisualStyleBackColor = true;
			btnRemove.Click += new System.EventHandler(btnRemove_Click);
			btnClear.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnClear.Location = new System.Drawing.Point(612, 167);
			btnClear.Name = "btnClear";
			btnClear.Size = new System.Drawing.Size(100, 23);
			btnClear.TabIndex = 5;
			btnClear.Text = "C&lear";
			btnClear.UseVisualStyleBackColor = true;
			btnClear.Click += new System.EventHandler(btnClear_Click);
			btnView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnView.Location = new System.Drawing.Point(612, 206);
			btnView.Name = "btnView";
			btnView.Size = new System.Drawing.Size(100, 23);
			btnView.TabIndex = 6;
			btnView.Text = "&View...";
			btnView.UseVisualStyleBackColor = true;
			btnView.Click += new System.EventHandler(btnView_Click);
			openFileDialog.Filter = "Spreadsheets (*.xls;*.xlsx;*.ods;*.csv;*.txt)|*.xls;*.xlsx;*.ods;*.csv;*.txt|All files (*.*)|*.*";
			openFileDialog.Multiselect = true;
			openFileDialog.Title = "Select files to convert";
			folderBrowserDialog.Description = "Select a folder with files to convert";
			folderBrowserDialog.ShowNewFolderButton = false;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(lvFiles);
			Controls.Add(btnAddFiles);
			Controls.Add(btnAddFolder);
			Controls.Add(btnRemove);
			Controls.Add(btnClear);
			Controls.Add(btnView);
			Controls.Add(pnlTitle);
			Name = "InputFilesPage";
			Size = new System.Drawing.Size(724, 445);
			pnlTitle.ResumeLayout(false);
			pnlTitle.PerformLayout();
			ResumeLayout(false);
		}
	}
}
