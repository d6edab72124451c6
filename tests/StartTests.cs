/*
 * Starts the main window and its settings store, and checks what a user sees at first launch, what
 * is kept across restarts and what happens when the registration link cannot open. Each test
 * begins with Ui.Fresh, so the registry key, settings table and input file list are empty. The
 * settings tests write through AppSettings.Save and then read back from a new instance or form
 * after the in-memory table is cleared, so only stored values can pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bytescout.SpreadsheetTools;
using Dialogs;
using PDFDocScout;
using Xunit;

public class StartTests
{
	[Fact]
	public void OpensOnInputPageWithNextDisabledAndDemoTitle()
	{
		Ui.Fresh();
		using (MainForm main = new MainForm())
		{
			main.Show();
			Ui.Idle();
			Assert.EndsWith(" DEMO", main.Text);
			// The control under a point inside the client area must be the input page itself, so
			// that page is the one on top.
			Assert.Same(Ui.Find<InputFilesPage>(main, "InputFilesPage"), main.GetChildAtPoint(new Point(300, 200)));
			Assert.False(Ui.Find<Button>(main, "btnNext").Enabled);
		}
	}

	[Fact]
	public void SavedSettingsAreReadBackByANewInstance()
	{
		Ui.Fresh();
		AppSettings settings = new AppSettings();
		settings.WindowPlacement = new Rectangle(10, 20, 800, 600);
		settings.IsMaximized = true;
		settings.OutputFormat = OutputFormat.HTML;
		settings.PDFPageSize = PageSize.Legal;
		settings.Column1Width = 123;
		settings.OutputDirectory = "/tmp/out";
		settings.Save();
		AppSettings again = new AppSettings();
		Assert.Equal(new Rectangle(10, 20, 800, 600), again.WindowPlacement);
		Assert.True(again.IsMaximized);
		Assert.Equal(OutputFormat.HTML, again.OutputFormat);
		Assert.Equal(PageSize.Legal, again.PDFPageSize);
		Assert.Equal(123, again.Column1Width);
		Assert.Equal("/tmp/out", again.OutputDirectory);
	}

	[Fact]
	public void WindowPlaceAndChoicesAreKeptBetweenStarts()
	{
		Ui.Fresh();
		MainForm main = new MainForm();
		main.Show();
		main.Bounds = new Rectangle(40, 50, 760, 540);
		Ui.Find<ComboBox>(main, "cmbFormat").SelectedIndex = (int) OutputFormat.TXT;
		// This is queued before Close because any modal dialog that closing opens blocks this
		// thread until the timer presses its Close button.
		Ui.Answer(Ui.Press("Close"));
		main.Close();
		// A minimized window's bounds, as Windows reports them, are not kept.
		using (MainForm minimized = new MainForm())
		{
			minimized.WindowState = FormWindowState.Minimized;
			minimized.Bounds = new Rectangle(-32000, -32000, 160, 28);
		}
		// Clearing the in-memory table after saving makes the next form load its bounds and format
		// from storage.
		AppState.Settings.Save();
		AppState.Settings.settingsTable.Clear();
		using (MainForm next = new MainForm())
		{
			Assert.Equal(new Rectangle(40, 50, 760, 540), next.Bounds);
			Assert.Equal((int) OutputFormat.TXT, Ui.Find<ComboBox>(next, "cmbFormat").SelectedIndex);
		}
	}

	[Fact]
	public void RegisterLinkOpensThePageOrSaysWhy()
	{
		Ui.Fresh();
		string path = Environment.GetEnvironmentVariable("PATH");
		string message = null;
		using (MainForm main = new MainForm())
		{
			main.Show();
			Ui.Answer(delegate(Form box)
			{
				message = Ui.MessageOf(box);
				Ui.Press("OK")(box);
			});
			// With no program to open it, the reason is shown.
			Environment.SetEnvironmentVariable("PATH", "");
			try
			{
				LinkLabel link = Ui.Find<LinkLabel>(main, "linkLabel1");
				// OnLinkClicked is protected, so reflection raises the click on the first link as
				// a user would.
				typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(link, new object[] {new LinkLabelLinkClickedEventArgs(link.Links[0])});
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}
		Assert.False(string.IsNullOrEmpty(message));
	}
}
