/*
 * Drives MainForm through the wizard by control name and checks the finish page: the log, the
 * converted files and their cells, sub-folders for workbooks of several sheets, a failing input,
 * Cancel, the prompt for a missing folder, Start again and Finish. AppState is static and shared
 * by every test, so Start clears the input list, and a test sets any setting it depends on.
 * Dialogs are handled by passing Ui.Answer one handler per expected dialog before the click that
 * opens them.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Bytescout.SpreadsheetTools;
using Dialogs;
using NPOI.SS.UserModel;
using PdfSharpCore.Pdf.IO;
using Xunit;

public class FinishTests
{
	/// <summary>
	/// Adds the files, chooses the folder and format and presses Start!; returns the window on
	/// the finish page.
	/// </summary>
	private static MainForm Start(string output, OutputFormat format, params string[] inputs)
	{
		// Without this, files left in AppState by an earlier test would be converted too.
		AppState.InputFiles.Clear();
		MainForm main = new MainForm();
		main.Show();
		Ui.Find<InputFilesPage>(main, "InputFilesPage").AddFiles(inputs);
		Ui.Click(main, "btnNext");
		Ui.Find<TextBox>(main, "tbFolder").Text = output;
		// The cast assumes the combo lists the formats in OutputFormat's order.
		Ui.Find<ComboBox>(main, "cmbFormat").SelectedIndex = (int) format;
		// This second Next is Start!. Callers read the log right after it, so the run is expected
		// to have ended when the click returns.
		Ui.Click(main, "btnNext");
		return main;
	}

	private static string[] Log(MainForm main)
	{
		ListBox log = Ui.Find<ListBox>(main, "lbLog");
		string[] lines = new string[log.Items.Count];
		log.Items.CopyTo(lines, 0);
		return lines;
	}

	[Fact]
	public void EveryInputIsConvertedIntoEachFormatWithItsCells()
	{
		string folder = Ui.Fresh();
		string[] inputs = new string[] {Samples.Write(folder, "x1.xls", "Sheet1"), Samples.Write(folder, "x2.xlsx", "Sheet1"), Samples.Write(folder, "o.ods", "Sheet1"), Samples.Write(folder, "c.csv"), Samples.Write(folder, "t.txt")};
		foreach (OutputFormat format in new OutputFormat[] {OutputFormat.XLS, OutputFormat.XLSX, OutputFormat.CSV, OutputFormat.TXT, OutputFormat.HTML, OutputFormat.PDF})
		{
			string output = Path.Combine(folder, format.ToString());
			Directory.CreateDirectory(output);
			using (MainForm main = Start(output, format, inputs))
			{
				// Five inputs give one log line each, at 0 to 4, then the summary at 5.
				Assert.Equal("5 converted, 0 failed.", Log(main)[5]);
				Assert.Equal("Finish", Ui.Find<Button>(main, "btnNext").Text);
			}
			foreach (string input in inputs)
			{
				// Each format has its own folder, and the inputs differ by base name, so x1.xls
				// converted to XLS gives XLS/x1.xls without clashing with x2.xlsx.
				string file = Path.Combine(output, Path.GetFileNameWithoutExtension(input) + "." + format.ToString().ToLowerInvariant());
				if (format == OutputFormat.XLS || format == OutputFormat.XLSX)
				{
					using (FileStream stream = File.OpenRead(file))
					{
						ICell cell = WorkbookFactory.Create(stream).GetSheetAt(0).GetRow(1).GetCell(1);
						Assert.Equal(42, cell.NumericCellValue);
					}
				}
				else if (format == OutputFormat.PDF)
				{
					Assert.Equal(1, PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount);
				}
				else
				{
					// In HTML the two cells of the Pen row are neighbouring td elements.
					string separator = format == OutputFormat.CSV ? "," : format == OutputFormat.TXT ? "\t" : "</td><td>";
					Assert.Contains("Pen" + separator + "42", File.ReadAllText(file));
				}
			}
		}
	}

	[Fact]
	public void WorkbooksOfSeveralSheetsGoIntoSubFoldersOnlyWhenChosen()
	{
		string folder = Ui.Fresh();
		string input = Samples.Write(folder, "two.xlsx", "First", "Second");
		// Flat output names each file workbook_sheet; with a sub-folder it becomes workbook/sheet.
		AppState.Settings.CSVCreateSubfolder = false;
		Start(folder, OutputFormat.CSV, input).Dispose();
		Assert.True(File.Exists(Path.Combine(folder, "two_First.csv")));
		Assert.True(File.Exists(Path.Combine(folder, "two_Second.csv")));
		AppState.Settings.HTMLCreateSubfolder = true;
		Start(folder, OutputFormat.HTML, input).Dispose();
		Assert.True(File.Exists(Path.Combine(folder, "two", "First.html")));
		Assert.True(File.Exists(Path.Combine(folder, "two", "Second.html")));
	}

	[Fact]
	public void AFileThatFailsIsLoggedAndTheNextIsConverted()
	{
		string folder = Ui.Fresh();
		File.WriteAllText(Path.Combine(folder, "bad.xls"), "not a workbook");
		using (MainForm main = Start(folder, OutputFormat.TXT, Path.Combine(folder, "bad.xls"), Samples.Write(folder, "good.csv")))
		{
			string[] log = Log(main);
			Assert.StartsWith("bad.xls: ", log[0]);
			Assert.NotEqual("bad.xls: done", log[0]);
			Assert.Equal("good.csv: done", log[1]);
			Assert.Equal("1 converted, 1 failed.", log[2]);
		}
		Assert.True(File.Exists(Path.Combine(folder, "good.txt")));
	}

	[Fact]
	public void CancelStopsBeforeTheNextFile()
	{
		string folder = Ui.Fresh();
		string output = Path.Combine(folder, "out");
		Directory.CreateDirectory(output);
		string[] inputs = new string[6];
		for (int i = 0; i < inputs.Length; i++)
		{
			inputs[i] = Samples.Write(folder, i + ".xlsx", "Sheet1");
		}
		MainForm main = new MainForm();
		main.Show();
		Ui.Find<InputFilesPage>(main, "InputFilesPage").AddFiles(inputs);
		Ui.Click(main, "btnNext");
		Ui.Find<TextBox>(main, "tbFolder").Text = output;
		// Cancel is pressed once the first file is being written.
		Thread user = new Thread(delegate()
		{
			// The format is left at its default, which this test takes to be XLS, so 0.xls is the
			// first file written.
			while (!File.Exists(Path.Combine(output, "0.xls")))
			{
				Thread.Sleep(1);
			}
			// The click is queued onto the UI thread, which is busy inside the Start! click, so it
			// only takes effect if the run processes messages between files.
			main.BeginInvoke((MethodInvoker) delegate
			{
				Ui.Click(main, "btnCancel");
			});
		});
		user.Start();
		Ui.Click(main, "btnNext");
		user.Join();
		Assert.Contains("Cancelled.", Log(main));
		// 5.xls is the last of the six inputs.
		Assert.False(File.Exists(Path.Combine(output, "5.xls")));
		main.Dispose();
	}

	[Fact]
	public void AMissingFolderIsCreatedOnlyAfterYes()
	{
		string folder = Path.Combine(Ui.Fresh(), "new");
		MainForm main = new MainForm();
		main.Show();
		Ui.Find<InputFilesPage>(main, "InputFilesPage").AddFiles(new string[] {Samples.Write(Path.GetDirectoryName(folder), "a.csv")});
		Ui.Click(main, "btnNext");
		Ui.Find<TextBox>(main, "tbFolder").Text = folder;
		// No leaves the folder uncreated and the page still on Start!, so the next Next asks
		// again.
		Ui.Answer(Ui.Press("No"));
		Ui.Click(main, "btnNext");
		Assert.False(Directory.Exists(folder));
		Assert.Equal("Start!", Ui.Find<Button>(main, "btnNext").Text);
		Ui.Answer(Ui.Press("Yes"));
		Ui.Click(main, "btnNext");
		Assert.True(File.Exists(Path.Combine(folder, "a.xls")));
		main.Dispose();
	}

	[Fact]
	public void StartAgainLeavesAnEmptyFirstPage()
	{
		string folder = Ui.Fresh();
		using (MainForm main = Start(folder, OutputFormat.CSV, Samples.Write(folder, "a.txt")))
		{
			Ui.Find<CheckBox>(main, "cbExplore").Checked = false;
			Ui.Find<RadioButton>(main, "rbStartAgain").Checked = true;
			Ui.Click(main, "btnNext");
			InputFilesPage page = Ui.Find<InputFilesPage>(main, "InputFilesPage");
			Assert.True(page.Visible);
			Assert.Empty(page.lvFiles.Items);
			Assert.Empty(AppState.InputFiles);
			Assert.Empty(Log(main));
			// Next's enabled state is read only after Ui.Idle, as in the other tests that check
			// it.
			Ui.Idle();
			Assert.False(Ui.Find<Button>(main, "btnNext").Enabled);
		}
	}

	[Fact]
	public void FinishOpensTheFolderOrSaysWhyThenCloses()
	{
		string folder = Ui.Fresh();
		MainForm main = Start(folder, OutputFormat.CSV, Samples.Write(folder, "a.txt"));
		Assert.True(AppState.Settings.ExploreOutputFolder);
		// Explore is on here, so Finish raises two dialogs, answered in turn with OK and Close,
		// after which the window is disposed.
		Ui.Answer(Ui.Press("OK"), Ui.Press("Close"));
		Ui.Click(main, "btnNext");
		Assert.True(main.IsDisposed);
	}
}
