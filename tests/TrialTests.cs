/*
 * Checks the trial window's day count and messages, and checks that a typed key is refused.
 * StartedDaysAgo writes the start date into the registry key that Ui.Fresh deletes, as an
 * invariant yyyy-MM-dd string, so the form reads back a known number of elapsed days.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Dialogs;
using Microsoft.Win32;
using Xunit;

public class TrialTests
{
	private static void StartedDaysAgo(int days)
	{
		using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SampleVendor\\Spreadsheet Tools"))
		{
			key.SetValue("TrialStarted", DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		}
	}

	[Fact]
	public void DaysCountFromTheFirstDateStored()
	{
		Ui.Fresh();
		using (TrialForm trialForm = new TrialForm())
		{
			Assert.Equal(0, trialForm.GetTrialDaysElapsed());
			StartedDaysAgo(12);
			Assert.Equal(12, trialForm.GetTrialDaysElapsed());
			trialForm.Show();
			Assert.Contains("used 12 of the 30 days", Ui.Find<Label>(trialForm, "lblMessage").Text);
		}
		// 31 days is past the 30-day period, so the ended message shows instead.
		StartedDaysAgo(31);
		using (TrialForm trialForm = new TrialForm())
		{
			trialForm.Show();
			Assert.Contains("trial period has ended", Ui.Find<Label>(trialForm, "lblMessage").Text);
		}
	}

	[Fact]
	public void AnEnteredKeyIsRefused()
	{
		Ui.Fresh();
		string message = null;
		using (TrialForm trialForm = new TrialForm())
		{
			trialForm.Show();
			// The first action fills the key dialog, and the second records the message box that
			// follows it.
			Ui.Answer(delegate(Form enterKeyForm)
			{
				Ui.Find<TextBox>(enterKeyForm, "tbKey").Text = "ABCD-EFGH-1234";
				Ui.Press("Ok")(enterKeyForm);
			}, delegate(Form box)
			{
				message = Ui.MessageOf(box);
				Ui.Press("OK")(box);
			});
			Ui.Click(trialForm, "btnEnterKey");
		}
		Assert.Equal("The registration key is not valid.", message);
	}
}
