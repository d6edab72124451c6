/*
 * Tests the first wizard page and the worksheet viewer. It covers adding files and folders to
 * AppState.InputFiles, Remove and Clear with their confirmation and Do not ask check box, and
 * ViewerForm's tabs, cell text, remembered bounds and read errors. A page is hosted either in
 * MainForm or in a bare Form, and dialogs are answered through Ui.Answer before the click that
 * raises them.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bytescout.SpreadsheetTools;
using Dialogs;
using Xunit;

public class InputFilesTests
{
	[Fact]
	public void AddedFilesAreListedAndEnableNext()
	{
		string folder = Ui.Fresh();
		using (MainForm main = new MainForm())
		{
			main.Show();
			InputFilesPage page = Ui.Find<InputFilesPage>(main, "InputFilesPage");
			page.AddFiles(new string[] {Samples.Write(folder, "a.xlsx", "Sheet1"), Samples.Write(folder, "b.csv")});
			Ui.Idle();
			Assert.Equal(2, page.lvFiles.Items.Count);
			Assert.Equal(Path.Combine(folder, "b.csv"), page.lvFiles.Items[1].Text);
			// Files stay in the order they were added.
			Assert.Equal(new string[] {Path.Combine(folder, "a.xlsx"), Path.Combine(folder, "b.csv")}, AppState.InputFiles);
			Assert.True(Ui.Find<Button>(main, "btnNext").Enabled);
		}
	}

	[Fact]
	public void FolderAddsOnlyTheChosenExtensions()
	{
		string folder = Ui.Fresh();
		Samples.Write(folder, "b.CSV");
		Samples.Write(folder, "a.csv");
		Samples.Write(folder, "c.txt");
		File.WriteAllText(Path.Combine(folder, "notes.doc"), "");
		using (InputFilesPage page = new InputFilesPage())
		{
			page.AddFolder(folder, new string[] {".csv"});
			// Matching ignores case, so b.CSV is taken, and the result is sorted by name; c.txt
			// and notes.doc are left out.
			Assert.Equal(new string[] {Path.Combine(folder, "a.csv"), Path.Combine(folder, "b.CSV")}, AppState.InputFiles);
			// A cancelled formats dialog gives no extensions.
			page.AddFolder(folder, new FormatsDialog().Extensions);
			Assert.Equal(2, page.lvFiles.Items.Count);
		}
	}

	[Fact]
	public void RemoveAndClearAskFirstAndRememberDoNotAsk()
	{
		string folder = Ui.Fresh();
		using (Form form = new Form())
		{
			InputFilesPage page = new InputFilesPage();
			form.Controls.Add(page);
			form.Show();
			page.AddFiles(new string[] {Samples.Write(folder, "a.csv"), Samples.Write(folder, "b.csv"), Samples.Write(folder, "c.csv")});
			page.lvFiles.Items[1].Selected = true;
			// No keeps all three files.
			Ui.Answer(Ui.Press("No"));
			Ui.Click(page, "btnRemove");
			Assert.Equal(3, AppState.InputFiles.Count);
			// Checking the box before Yes removes b.csv and stores DoNotAskRemove, so the next
			// Remove raises no dialog and no handler is queued for it.
			Ui.Answer(delegate(Form box)
			{
				Ui.Find<CheckBox>(box, "cbDoNotAsk").Checked = true;
				Ui.Press("Yes")(box);
			});
			Ui.Click(page, "btnRemove");
			Assert.Equal(new string[] {Path.Combine(folder, "a.csv"), Path.Combine(folder, "c.csv")}, AppState.InputFiles);
			Assert.True(AppState.Settings.DoNotAskRemove);
			// Not asked again.
			page.lvFiles.Items[0].Selected = true;
			Ui.Click(page, "btnRemove");
			Assert.Equal("c.csv", Path.GetFileName(page.lvFiles.Items[0].Text));
			Ui.Answer(Ui.Press("No"));
			// Clear still asks, because only the remove choice was stored, and No keeps the one
			// remaining file.
			Ui.Click(page, "btnClear");
			Assert.Single(page.lvFiles.Items);
			Ui.Answer(Ui.Press("Yes"));
			Ui.Click(page, "btnClear");
			Assert.Empty(page.lvFiles.Items);
			Assert.Empty(AppState.InputFiles);
			Assert.False(AppState.Settings.DoNotAskClear);
		}
	}

	[Fact]
	public void ViewerShowsEveryWorksheetAndKeepsItsPlace()
	{
		string folder = Ui.Fresh();
		using (ViewerForm viewer = new ViewerForm(Samples.Write(folder, "two.xls", "First", "Second")))
		{
			viewer.Show();
			TabControl tabs = Ui.Find<TabControl>(viewer, "tabSheets");
			Assert.Equal(2, tabs.TabPages.Count);
			Assert.Equal("Second", tabs.TabPages[1].Text);
			DataGridView grid = (DataGridView) tabs.TabPages[1].Controls[0];
			// Cells come back as text, so the number 42 reads as "42".
			Assert.Equal("Pen", grid.Rows[1].Cells[0].Value);
			Assert.Equal("42", grid.Rows[1].Cells[1].Value);
			viewer.Bounds = new Rectangle(30, 40, 500, 300);
		}
		// A new viewer of the same file opens at the bounds the disposed one last had.
		using (ViewerForm viewer = new ViewerForm(Path.Combine(folder, "two.xls")))
		{
			Assert.Equal(new Rectangle(30, 40, 500, 300), viewer.Bounds);
		}
	}

	[Fact]
	public void ViewerShowsWhyAFileCannotBeRead()
	{
		string folder = Ui.Fresh();
		File.WriteAllText(Path.Combine(folder, "broken.xlsx"), "not a workbook");
		string message = null;
		using (ViewerForm viewer = new ViewerForm(Path.Combine(folder, "broken.xlsx")))
		{
			// The handler is queued before Show because the read error is reported while the form
			// loads.
			Ui.Answer(delegate(Form box)
			{
				message = Ui.MessageOf(box);
				Ui.Press("OK")(box);
			});
			viewer.Show();
			Assert.Contains("broken.xlsx", message);
			Assert.Empty(Ui.Find<TabControl>(viewer, "tabSheets").TabPages);
		}
	}
}
