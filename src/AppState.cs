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
		public static readonly AppSettings ij = new AppSettings();

		/// <summary>
		/// The input page fills it in list order; the finish page converts it.
		/// </summary>
		public static readonly List<string> InputFiles = new List<string>();

		/// <summary>
		/// The output folder; the user's documents folder while none is set.
		/// </summary>
		public static string il
		{
			get
			{
				if (ij.OutputDirectory == "")
				{
					return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				}
				return ij.OutputDirectory;
			}
		}

		public static void ja()
		{
			ij.Save();
		}

		public static void jb()
		{
			InputFiles.Clear();
		}
	}
}
