/*
 * Window that shows one spreadsheet file in a SpreadsheetView. It restores and records its
 * placement and maximized state through the shared AppState.Settings. The constructor adds the
 * view after the designer layout and applies the saved bounds. The Load handler loads the file,
 * and the size and location handlers keep the settings current.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bytescout.SpreadsheetTools;

namespace Dialogs
{
	public class ViewerForm : Form
	{
		private System.ComponentModel.IContainer components;
		private string fileName;
		private SpreadsheetView spreadsheetView;

		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button closeButton;
		
		public ViewerForm(string fileName)
		{
			this.fileName = fileName;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			spreadsheetView = new SpreadsheetView();
			spreadsheetView.Dock = DockStyle.Fill;
			Controls.Add(spreadsheetView);
			// Docking is applied from the back of the z-order, so the bottom panel takes its strip
			// first and the fill-docked view gets only the remaining area.
			bottomPanel.SendToBack();

			Rectangle r = AppState.Settings.ViewerPlacement;
			// An empty rectangle means no placement has been recorded yet.
			if (r == Rectangle.Empty)
			{
				StartPosition = FormStartPosition.CenterParent;
			}
			else
			{
				Bounds = r;
			}

			if (AppState.Settings.IsViewerMaximized)
			{
				WindowState = FormWindowState.Maximized;
			}

			// Attached after the saved placement is applied, so restoring it does not trigger
			// these handlers.
			SizeChanged += new EventHandler(Viewer_SizeChanged);
			LocationChanged += new EventHandler(Viewer_LocationChanged);
		}


		private void Viewer_Load(object sender, System.EventArgs e) {
      // Processes pending messages so the window can paint before LoadFile runs.
      System.Windows.Forms.Application.DoEvents();
			try
			{
				spreadsheetView.LoadFile(fileName);
			}
			catch (Exception ex)
			{
				// A load failure only shows its message; the form stays open with an empty view.
				MessageBox.Show(ex.Message);
			}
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
      bottomPanel = new System.Windows.Forms.Panel();
      closeButton = new System.Windows.Forms.Button();
      bottomPanel.SuspendLayout();
      SuspendLayout();
      //
      //panel1
      //
      bottomPanel.Controls.Add(closeButton);
      bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      bottomPanel.Location = new System.Drawing.Point(0, 357);
      bottomPanel.Name = "panel1";
      bottomPanel.Size = new System.Drawing.Size(620, 45);
      bottomPanel.TabIndex = 13;
      //
      //btnCancel
      //
      closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      closeButton.Location = new System.Drawing.Point(533, 10);
      closeButton.Name = "btnCancel";
      closeButton.Size = new System.Drawing.Size(75, 23);
      closeButton.TabIndex = 1;
      closeButton.Text = "Close";
      closeButton.UseVisualStyleBackColor = true;
      //
      //Viewer
      //
      AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = closeButton;
      ClientSize = new System.Drawing.Size(620, 402);
      Controls.Add(bottomPanel);
      Name = "Viewer";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      Text = "Viewer";
      Load += new System.EventHandler(Viewer_Load);
      bottomPanel.ResumeLayout(false);
      ResumeLayout(false);
    }
    #endregion



    private void Viewer_SizeChanged(object sender, EventArgs e)
		{
			AppState.Settings.IsViewerMaximized = (WindowState == FormWindowState.Maximized);
			// Bounds are recorded only in the normal state, so a maximized or minimized size never
			// overwrites the placement to restore.
			if (WindowState == FormWindowState.Normal)
			{
				AppState.Settings.ViewerPlacement = Bounds;
			}
		}

		private void Viewer_LocationChanged(object sender, EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				AppState.Settings.ViewerPlacement = Bounds;
			}
		}
	}

}
