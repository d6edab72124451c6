using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bytescout.SpreadsheetTools;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's windows as a user would: buttons are clicked and modal dialogs are
/// answered from a timer while they show.
/// </summary>
public static class Ui
{
	/// <summary>
	/// Settings, registry key and input files as on a new machine; returns an empty folder.
	/// </summary>
	public static string Fresh()
	{
		Registry.CurrentUser.DeleteSubKeyTree("Software\\SampleVendor\\Spreadsheet Tools", false);
		AppState.Settings.settingsTable.Clear();
		AppState.InputFiles.Clear();
		string folder = Path.Combine(Path.GetTempPath(), "sst-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	public static T Find<T>(Control root, string name) where T : Control
	{
		return (T) root.Controls.Find(name, true)[0];
	}

	public static void Click(Control root, string name)
	{
		Find<Button>(root, name).PerformClick();
	}

	/// <summary>
	/// Answers each modal dialog that opens from now on with the next of the actions, in turn.
	/// </summary>
	public static void Answer(params Action<Form>[] actions)
	{
		Queue<Action<Form>> queue = new Queue<Action<Form>>(actions);
		HashSet<Form> answered = new HashSet<Form>();
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			Form dialog = null;
			foreach (Form form in Application.OpenForms)
			{
				if (form.Modal && form.Visible && !answered.Contains(form))
				{
					dialog = form;
				}
			}
			if (dialog != null && queue.Count > 0)
			{
				answered.Add(dialog);
				queue.Dequeue()(dialog);
			}
			if (queue.Count == 0)
			{
				timer.Stop();
			}
		};
		timer.Start();
	}

	public static Action<Form> Press(string text)
	{
		return delegate(Form form)
		{
			foreach (Control control in form.Controls)
			{
				if (control is Button && control.Text.Replace("&", "") == text)
				{
					((Button) control).PerformClick();
				}
			}
		};
	}

	/// <summary>
	/// Types the path into a file dialog and confirms it.
	/// </summary>
	public static Action<Form> Choose(string path, string button)
	{
		return delegate(Form form)
		{
			ComboBox fileName = null;
			foreach (Control control in form.Controls)
			{
				if (control.GetType() == typeof(ComboBox))
				{
					fileName = (ComboBox) control;
				}
			}
			fileName.Text = path;
			Press(button)(form);
		};
	}

	/// <summary>
	/// The text of a message box, which draws it rather than holding it in a control.
	/// </summary>
	public static string MessageOf(Form messageBox)
	{
		return (string) messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
	}

	/// <summary>
	/// Lets the windows run their message loop until it has had an idle pass.
	/// </summary>
	public static void Idle()
	{
		bool idle = false;
		EventHandler handler = delegate
		{
			idle = true;
		};
		Application.Idle += handler;
		using (Form form = new Form())
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				if (idle)
				{
					timer.Stop();
					form.Close();
				}
			};
			timer.Start();
			form.ShowDialog();
		}
		Application.Idle -= handler;
	}
}
