/*
 * Tests the output page's link to AppState.Settings. The folder box and format combo write
 * straight into the settings. The Options button opens per-format dialogs whose OK stores changes
 * and whose Cancel drops them. A profile saved from this page loads back from the first page, and
 * a malformed profile is reported.
 */
using System.IO;
using System.Windows.Forms;
using Bytescout.SpreadsheetTools;
using Dialogs;
using PDFDocScout;
using Xunit;

public class OutputOptionsTests
{
	[Fact]
	public void ChoicesOnThePageGoToTheSettings()
	{
		string folder = Ui.Fresh();
		using (Form form = new Form())
		{
			OutputOptionsPage page = new OutputOptionsPage();
			form.Controls.Add(page);
			form.Show();
			Assert.Equal(AppState.OutputFolder, Ui.Find<TextBox>(page, "tbFolder").Text);
			Ui.Find<TextBox>(page, "tbFolder").Text = folder;
			Assert.Equal(folder, AppState.OutputFolder);
			ComboBox format = Ui.Find<ComboBox>(page, "cmbFormat");
			// Options is off for the initially selected format and comes on for PDF.
			Assert.False(Ui.Find<Button>(page, "btnOptions").Enabled);
			format.SelectedIndex = (int) OutputFormat.PDF;
			Ui.Answer(delegate(Form dialog)
			{
				// List index 3 gives PageSize.Legal, whose value is 4, since the enum counts from
				// 1.
				Ui.Find<ComboBox>(dialog, "cmbSize").SelectedIndex = 3;
				Ui.Find<ComboBox>(dialog, "cmbOrientation").SelectedIndex = 1;
				Ui.Press("OK")(dialog);
			});
			Ui.Click(page, "btnOptions");
			Assert.Equal(PageSize.Legal, AppState.Settings.PDFPageSize);
			Assert.Equal(PageOrientation.Landscape, AppState.Settings.PDFPageOrientation);
			format.SelectedIndex = (int) OutputFormat.TXT;
			string title = null;
			// Two handlers serve two clicks. The first unticks and cancels, leaving
			// TXTCreateSubfolder true; the second unticks and confirms. CSVCreateSubfolder staying
			// true shows that each format keeps its own flag.
			Ui.Answer(delegate(Form dialog)
			{
				title = dialog.Text;
				Ui.Find<CheckBox>(dialog, "cbCreateSubfolder").Checked = false;
				Ui.Press("Cancel")(dialog);
			}, delegate(Form dialog)
			{
				Ui.Find<CheckBox>(dialog, "cbCreateSubfolder").Checked = false;
				Ui.Press("OK")(dialog);
			});
			Ui.Click(page, "btnOptions");
			Assert.Equal("TXT Options", title);
			Assert.True(AppState.Settings.TXTCreateSubfolder);
			Ui.Click(page, "btnOptions");
			Assert.False(AppState.Settings.TXTCreateSubfolder);
			Assert.True(AppState.Settings.CSVCreateSubfolder);
			Assert.Equal(OutputFormat.TXT, AppState.Settings.OutputFormat);
		}
	}

	[Fact]
	public void ProfileSavedFromTheOutputPageLoadsBackFromTheFirst()
	{
		string folder = Ui.Fresh();
		string profile = Path.Combine(folder, "mine.stprofile");
		using (MainForm main = new MainForm())
		{
			main.Show();
			Ui.Find<InputFilesPage>(main, "InputFilesPage").AddFiles(new string[] {Samples.Write(folder, "a.csv")});
			Ui.Click(main, "btnNext");
			Ui.Find<TextBox>(main, "tbFolder").Text = folder;
			Ui.Find<ComboBox>(main, "cmbFormat").SelectedIndex = (int) OutputFormat.HTML;
			Ui.Answer(Ui.Choose(profile, "Save"));
			Ui.Click(main, "btnProfile");
			Ui.Find<TextBox>(main, "tbFolder").Text = "/tmp";
			Ui.Find<ComboBox>(main, "cmbFormat").SelectedIndex = (int) OutputFormat.XLS;
			// The folder and format are changed after saving so that loading the profile has to
			// restore them; Back returns to the first page.
			Ui.Click(main, "btnBack");
			Ui.Answer(Ui.Choose(profile, "Open"));
			Ui.Click(main, "btnProfile");
			Assert.Equal(folder, AppState.Settings.OutputDirectory);
			Assert.Equal(OutputFormat.HTML, AppState.Settings.OutputFormat);
			Assert.Equal(folder, Ui.Find<TextBox>(main, "tbFolder").Text);
			Assert.Equal((int) OutputFormat.HTML, Ui.Find<ComboBox>(main, "cmbFormat").SelectedIndex);
			// A file that parses as XML but holds no settings is still refused.
			File.WriteAllText(profile, "<settings/>");
			string message = null;
			Ui.Answer(Ui.Choose(profile, "Open"), delegate(Form box)
			{
				message = Ui.MessageOf(box);
				Ui.Press("OK")(box);
			});
			Ui.Click(main, "btnProfile");
			Assert.Equal("Invalid profile.", message);
		}
	}
}
