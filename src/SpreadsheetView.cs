/*
 * Loads a spreadsheet file and shows each worksheet as a read-only grid on its own tab, with
 * lettered columns and numbered rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bytescout.Spreadsheet;

namespace Dialogs
{
	/// <summary>
	/// Shows every worksheet of a spreadsheet file on a tab of its own, its cells in a grid.
	/// </summary>
	public class SpreadsheetView : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabSheets;

		public SpreadsheetView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A file that cannot be loaded throws and leaves the view empty.
		/// </summary>
		public void LoadFile(string fileName)
		{
			// Cleared first, so a failed load leaves no tabs from the previous file.
			tabSheets.TabPages.Clear();
			Workbook workbook = Workbook.Load(fileName);
			foreach (Worksheet worksheet in workbook.Worksheets)
			{
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Fill;
				grid.ReadOnly = true;
				grid.AllowUserToAddRows = false;
				int columns = 0;
				foreach (List<object> row in worksheet.Rows)
				{
					// The widest row sets the column count, and shorter rows leave their last
					// cells empty.
					columns = Math.Max(columns, row.Count);
				}
				for (int c = 0; c < columns; c++)
				{
					grid.Columns.Add("column" + c, ColumnName(c));
				}
				// Rows can only be added once the grid has columns, so a sheet with no cells gets
				// an empty grid.
				for (int r = 0; columns > 0 && r < worksheet.Rows.Count; r++)
				{
					object[] cells = new object[columns];
					for (int c = 0; c < worksheet.Rows[r].Count; c++)
					{
						cells[c] = Worksheet.ToText(worksheet.Rows[r][c]);
					}
					grid.Rows[grid.Rows.Add(cells)].HeaderCell.Value = (r + 1).ToString();
				}
				TabPage page = new TabPage(worksheet.Name);
				page.Controls.Add(grid);
				tabSheets.TabPages.Add(page);
			}
		}

		/// <summary>
		/// A, B, ... Z, AA, AB, ... as spreadsheets name their columns.
		/// </summary>
		private static string ColumnName(int index)
		{
			string name = "";
			// Bijective base 26: index 0 gives A and 25 gives Z. For 26, the value becomes 27,
			// which gives A with 1 left over, then A again, so AA.
			for (index++; index > 0; index = (index - 1) / 26)
			{
				name = (char) ('A' + (index - 1) % 26) + name;
			}
			return name;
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
			tabSheets = new System.Windows.Forms.TabControl();
			SuspendLayout();
			tabSheets.Dock = System.Windows.Forms.DockStyle.Fill;
			tabSheets.Location = new System.Drawing.Point(0, 0);
			tabSheets.Name = "tabSheets";
			tabSheets.SelectedIndex = 0;
			tabSheets.Size = new System.Drawing.Size(620, 357);
			tabSheets.TabIndex = 0;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(tabSheets);
			Name = "SpreadsheetView";
			Size = new System.Drawing.Size(620, 357);
			ResumeLayout(false);
		}
	}
}
