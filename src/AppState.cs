using System;
using System.Collections.Generic;
using Dialogs;

namespace Bytescout.SpreadsheetTools
{
	public enum OutputFormat
	{
		XLS,
		XLSX,
		CSV,
		TXT,
		HTML,
		PDF
	}

	public enum FinalActions
	{
		Explore,
		StartAgain
	}

	/// <summary>
	/// What the pages of the wizard share: the settings and the run's input files.
	/// </summary>
	public static class AppState
	{
		public static readonly AppSettings Settings = new AppSettings();

		/// <summary>
		/// The input page fills it in list order; the finish page converts it.
		/// </summary>
		public static readonly List<string> InputFiles = new List<string>();

		/// <summary>
		/// The output folder; the user's documents folder while none is set.
		/// </summary>
		public static string OutputFolder
		{
			get
			{
				if (Settings.OutputDirectory == "")
				{
					return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				}
				return Settings.OutputDirectory;
			}
		}

		public static void SaveSettings()
		{
			Settings.Save();
		}

		public static void ClearInputFiles()
		{
			InputFiles.Clear();
		}
	}
}
