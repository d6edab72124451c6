/*
 * Keeps application settings in an in-memory Hashtable that sits in front of a key under the
 * current user's registry hive. Each typed property reads through GetSetting. GetSetting returns a
 * cached value if there is one. Otherwise it parses the registry string with a TypeConverter,
 * using IntArrayConverter for int[], and caches the result. If there is no registry value, it
 * returns the given default without caching it. Setters only write to the table, and nothing
 * reaches the registry until Save converts every table entry to a string and writes it under the
 * key.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.ComponentModel;
using System.Drawing;
using Bytescout.SpreadsheetTools;

namespace Dialogs
{
	public class AppSettings
	{
		private string registryPath;
		/// <summary>
		/// Set to true only by the constructor that takes a sub-key.
		/// </summary>
		public bool usesCustomKey = false;

		/// <summary>
		/// Holds both values loaded from the registry and values assigned since, so Save writes
		/// back every value that was read as well as every value that was changed.
		/// </summary>
		public System.Collections.Hashtable settingsTable = new System.Collections.Hashtable();

		public Rectangle WindowPlacement
		{
			get { return GetSetting<Rectangle>("WindowPlacement", Rectangle.Empty); }
			set { settingsTable["WindowPlacement"] = value; }
		}

		public bool IsMaximized
		{
			get { return GetSetting<bool>("IsMaximized", false); }
			set { settingsTable["IsMaximized"] = value; }
		}

		/// <summary>
		/// The last folders of the four file and folder dialogs keep their registry names,
		/// LastUsedFolder1 to 4, so that values already saved are still read.
		/// </summary>
		public string LastInputFilesFolder
		{
			get { return GetSetting<string>("LastUsedFolder1", ""); }
			set { settingsTable["LastUsedFolder1"] = value; }
		}

		public string LastInputFolder
		{
			get { return GetSetting<string>("LastUsedFolder2", ""); }
			set { settingsTable["LastUsedFolder2"] = value; }
		}

		public string LastOutputFolder
		{
			get { return GetSetting<string>("LastUsedFolder3", ""); }
			set { settingsTable["LastUsedFolder3"] = value; }
		}

		public string LastProfileFolder
		{
			get { return GetSetting<string>("LastUsedFolder4", ""); }
			set { settingsTable["LastUsedFolder4"] = value; }
		}

		public bool DoNotAskRemove
		{
			get { return GetSetting<bool>("DoNotAskRemove", false); }
			set { settingsTable["DoNotAskRemove"] = value; }
		}

		public bool DoNotAskClear
		{
			get { return GetSetting<bool>("DoNotAskClear", false); }
			set { settingsTable["DoNotAskClear"] = value; }
		}

		public string OutputDirectory
		{
			get { return GetSetting<string>("OutputDirectory", ""); }
			set { settingsTable["OutputDirectory"] = value; }
		}

		public OutputFormat OutputFormat
		{
			// The getter and the setter must use the same key string as it stands, or reads will
			// miss values that were saved.
			get { return GetSetting<OutputFormat>("OuputFormat", OutputFormat.XLS); }
			set { settingsTable["OuputFormat"] = value; }
		}

		public Rectangle ViewerPlacement
		{
			get { return GetSetting<Rectangle>("ViewerPlacement", Rectangle.Empty); }
			set { settingsTable["ViewerPlacement"] = value; }
		}

		public bool IsViewerMaximized
		{
			get { return GetSetting<bool>("IsViewerMaximized", false); }
			set { settingsTable["IsViewerMaximized"] = value; }
		}

		public int Column1Width
		{
			get { return GetSetting<int>("Column1Width", 360); }
			set { settingsTable["Column1Width"] = value; }
		}

		public int Column2Width
		{
			get { return GetSetting<int>("Column2Width", 80); }
			set { settingsTable["Column2Width"] = value; }
		}

		public bool ExploreOutputFolder
		{
			get { return GetSetting<bool>("ExploreOutputFolder", true); }
			set { settingsTable["ExploreOutputFolder"] = value; }
		}

		public FinalActions FinalAction
		{
			get { return GetSetting<FinalActions>("FinalAction", FinalActions.Explore); }
			set { settingsTable["FinalAction"] = value; }
		}

		public PDFDocScout.PageSize PDFPageSize
		{
			get { return GetSetting<PDFDocScout.PageSize>("PDFPageSize", PDFDocScout.PageSize.A4); }
			set { settingsTable["PDFPageSize"] = value; }
		}

		public PDFDocScout.PageOrientation PDFPageOrientation
		{
			get { return GetSetting<PDFDocScout.PageOrientation>("PDFPageOrientation", PDFDocScout.PageOrientation.Portrait); }
			set { settingsTable["PDFPageOrientation"] = value; }
		}

		public bool HTMLCreateSubfolder
		{
			get { return GetSetting<bool>("HTMLCreateSubfolder", true); }
			set { settingsTable["HTMLCreateSubfolder"] = value; }
		}

		public bool CSVCreateSubfolder
		{
			get { return GetSetting<bool>("CSVCreateSubfolder", true); }
			set { settingsTable["CSVCreateSubfolder"] = value; }
		}

		public bool TXTCreateSubfolder
		{
			get { return GetSetting<bool>("TXTCreateSubfolder", true); }
			set { settingsTable["TXTCreateSubfolder"] = value; }
		}

		public AppSettings()
		{
			// The path is relative to HKEY_CURRENT_USER: GetSetting prefixes the hive name, and
			// Save opens it through Registry.CurrentUser.
			registryPath = "Software\\SampleVendor\\Spreadsheet Tools";
		}

		public AppSettings(string subKey)
		{
			usesCustomKey = true;
			registryPath = "Software\\SampleVendor\\Spreadsheet Tools\\" + subKey;
		}

		/// <summary>
		/// defaultValue is typed object and cast to T, so it must be a boxed T or the cast throws.
		/// For example, GetSetting&lt;int&gt;("Column1Width", 360) with no registry value returns
		/// 360 and leaves the table untouched, so the next call reads the registry again.
		/// </summary>
		public T GetSetting<T>(string name, object defaultValue)
		{
			if (settingsTable.Contains(name))
			{
				// A cached entry is returned without conversion, so a value stored through
				// SetSetting under the same name with another type throws InvalidCastException
				// here.
				return (T) settingsTable[name];
			}
			// With null as the default, both a missing key and a missing value give null. A
			// registry value that is not a string makes this cast throw.
			string text = (string) Registry.GetValue("HKEY_CURRENT_USER\\" + registryPath, name, null);
			if (text == null)
			{
				return (T) defaultValue;
			}
			TypeConverter converter;
			// int[] gets the custom semicolon-list converter; all other types use their registered
			// TypeConverter.
			if (typeof(T) == typeof(int[]))
			{
				converter = new IntArrayConverter();
			}
			else
			{
				converter = TypeDescriptor.GetConverter(typeof(T));
			}
			// A string the converter cannot parse throws here, and nothing is cached. A successful
			// parse is cached, so later reads skip the registry.
			object value = converter.ConvertFromString(text);
			settingsTable[name] = value;
			return (T) value;
		}

		/// <summary>
		/// Same as the property setters: it only updates the table until Save is called.
		/// </summary>
		public void SetSetting(string name, object value)
		{
			settingsTable[name] = value;
		}

		public void Save()
		{
			// CreateSubKey opens the key or creates it if absent; disposing it closes the handle.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
			{
				foreach (DictionaryEntry entry in settingsTable)
				{
					string text;
					// A null entry is written as an empty string, because every value is stored as
					// text.
					if (entry.Value == null)
					{
						text = "";
					}
					else
					{
						TypeConverter converter;
						if (entry.Value is int[])
						{
							converter = new IntArrayConverter();
						}
						else
						{
							converter = TypeDescriptor.GetConverter(entry.Value);
						}

						text = converter.ConvertToString(entry.Value);
					}
					key.SetValue((string) entry.Key, text);
				}
				// Pushes the written values to the registry before the key is closed.
				key.Flush();
			}
		}
	}

}
