// Stand-in for the outside spreadsheet library that src/SpreadsheetTools.cs names with its using
// line: a workbook of named worksheets of cells, loaded from and saved to the formats the program
// reads and writes. XLS and XLSX are handed on to NPOI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Xml;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Bytescout.Spreadsheet
{
	public class Workbook
	{
		public readonly List<Worksheet> Worksheets = new List<Worksheet>();

		/// <summary>
		/// Reads the file by its extension; an unknown extension or a broken file throws.
		/// </summary>
		public static Workbook Load(string fileName)
		{
			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			try
			{
				switch (extension)
				{
				case ".xls":
				case ".xlsx":
					return LoadExcel(fileName);
				case ".ods":
					return LoadOds(fileName);
				case ".csv":
					return LoadDelimited(fileName, ',');
				case ".txt":
					return LoadDelimited(fileName, '\t');
				}
			}
			catch (Exception ex)
			{
				throw new InvalidDataException("Cannot read \"" + Path.GetFileName(fileName) + "\": " + ex.Message, ex);
			}
			throw new NotSupportedException("Unsupported file format: \"" + extension + "\".");
		}

		private static Workbook LoadExcel(string fileName)
		{
			Workbook workbook = new Workbook();
			DataFormatter formatter = new DataFormatter(CultureInfo.InvariantCulture);
			using (FileStream stream = File.OpenRead(fileName))
			{
				IWorkbook excel = WorkbookFactory.Create(stream);
				IFormulaEvaluator evaluator = excel.GetCreationHelper().CreateFormulaEvaluator();
				for (int i = 0; i < excel.NumberOfSheets; i++)
				{
					ISheet sheet = excel.GetSheetAt(i);
					Worksheet worksheet = new Worksheet(sheet.SheetName);
					for (int r = 0; r <= sheet.LastRowNum; r++)
					{
						IRow row = sheet.GetRow(r);
						List<object> cells = new List<object>();
						for (int c = 0; row != null && c < row.LastCellNum; c++)
						{
							ICell cell = row.GetCell(c);
							object value = null;
							if (cell != null)
							{
								CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
								// Numbers stay numbers unless shown as a date; everything else is
								// taken as it is shown.
								if (type == CellType.Numeric && !DateUtil.IsCellDateFormatted(cell))
								{
									value = cell.NumericCellValue;
								}
								else if (type != CellType.Blank)
								{
									value = formatter.FormatCellValue(cell, evaluator);
								}
							}
							cells.Add(value);
						}
						worksheet.Rows.Add(cells);
					}
					workbook.Worksheets.Add(worksheet);
				}
			}
			return workbook;
		}

		private static Workbook LoadOds(string fileName)
		{
			const string TableNs = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
			const string OfficeNs = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
			XmlDocument content = new XmlDocument();
			content.XmlResolver = null;
			using (ZipArchive archive = ZipFile.OpenRead(fileName))
			{
				ZipArchiveEntry entry = archive.GetEntry("content.xml");
				if (entry == null)
				{
					throw new InvalidDataException("content.xml is missing.");
				}
				using (Stream stream = entry.Open())
				{
					content.Load(stream);
				}
			}
			XmlNamespaceManager names = new XmlNamespaceManager(content.NameTable);
			names.AddNamespace("table", TableNs);
			Workbook workbook = new Workbook();
			foreach (XmlElement table in content.SelectNodes("//table:table", names))
			{
				Worksheet worksheet = new Worksheet(table.GetAttribute("name", TableNs));
				// Empty rows and cells are added only when something follows them, so the long
				// repeats that pad a sheet to its end are never expanded.
				int emptyRows = 0;
				foreach (XmlElement row in table.SelectNodes(".//table:table-row", names))
				{
					List<object> cells = new List<object>();
					int emptyCells = 0;
					foreach (XmlElement cell in row.SelectNodes("table:table-cell|table:covered-table-cell", names))
					{
						object value = null;
						if (cell.GetAttribute("value-type", OfficeNs) == "float")
						{
							value = double.Parse(cell.GetAttribute("value", OfficeNs), CultureInfo.InvariantCulture);
						}
						else if (cell.HasChildNodes)
						{
							List<string> paragraphs = new List<string>();
							foreach (XmlNode paragraph in cell.ChildNodes)
							{
								paragraphs.Add(paragraph.InnerText);
							}
							value = string.Join("\n", paragraphs.ToArray());
						}
						int repeat = Repeat(cell, "number-columns-repeated");
						if (value == null)
						{
							emptyCells += repeat;
							continue;
						}
						for (; emptyCells > 0; emptyCells--)
						{
							cells.Add(null);
						}
						for (int i = 0; i < repeat; i++)
						{
							cells.Add(value);
						}
					}
					int repeatRows = Repeat(row, "number-rows-repeated");
					if (cells.Count == 0)
					{
						emptyRows += repeatRows;
						continue;
					}
					for (; emptyRows > 0; emptyRows--)
					{
						worksheet.Rows.Add(new List<object>());
					}
					for (int i = 0; i < repeatRows; i++)
					{
						worksheet.Rows.Add(new List<object>(cells));
					}
				}
				workbook.Worksheets.Add(worksheet);
			}
			return workbook;
		}

		private static int Repeat(XmlElement element, string attribute)
		{
			string text = element.GetAttribute(attribute, "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
			return text == "" ? 1 : int.Parse(text, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// One worksheet of fields split by the separator; a field in double quotes may hold the
		/// separator, line breaks and doubled quotes.
		/// </summary>
		private static Workbook LoadDelimited(string fileName, char separator)
		{
			string text = File.ReadAllText(fileName);
			Worksheet worksheet = new Worksheet("Sheet1");
			List<object> cells = new List<object>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c != '"')
					{
						field.Append(c);
					}
					else if (i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else
					{
						quoted = false;
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == separator)
				{
					cells.Add(Field(field));
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					{
						i++;
					}
					cells.Add(Field(field));
					worksheet.Rows.Add(cells);
					cells = new List<object>();
				}
				else
				{
					field.Append(c);
				}
			}
			if (field.Length > 0 || cells.Count > 0)
			{
				cells.Add(Field(field));
				worksheet.Rows.Add(cells);
			}
			Workbook workbook = new Workbook();
			workbook.Worksheets.Add(worksheet);
			return workbook;
		}

		/// <summary>
		/// A field that reads back as the same number becomes that number; any other stays text.
		/// </summary>
		private static object Field(StringBuilder field)
		{
			string text = field.ToString();
			field.Length = 0;
			double number;
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && Worksheet.ToText(number) == text)
			{
				return number;
			}
			return text;
		}

		/// <summary>
		/// Saves every worksheet as an .xls or .xlsx workbook.
		/// </summary>
		public void Save(string fileName)
		{
			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			IWorkbook excel;
			if (extension == ".xls")
			{
				excel = new HSSFWorkbook();
			}
			else if (extension == ".xlsx")
			{
				excel = new XSSFWorkbook();
			}
			else
			{
				throw new NotSupportedException("A workbook cannot be saved as \"" + extension + "\".");
			}
			foreach (Worksheet worksheet in Worksheets)
			{
				ISheet sheet = excel.CreateSheet(worksheet.Name);
				for (int r = 0; r < worksheet.Rows.Count; r++)
				{
					IRow row = sheet.CreateRow(r);
					for (int c = 0; c < worksheet.Rows[r].Count; c++)
					{
						object value = worksheet.Rows[r][c];
						if (value is double)
						{
							row.CreateCell(c).SetCellValue((double) value);
						}
						else if (value != null)
						{
							row.CreateCell(c).SetCellValue((string) value);
						}
					}
				}
			}
			using (FileStream stream = File.Create(fileName))
			{
				excel.Write(stream);
			}
		}
	}

	public class Worksheet
	{
		public readonly string Name;

		/// <summary>
		/// Rows of cells; a cell is a double, a string, or null when empty.
		/// </summary>
		public readonly List<List<object>> Rows = new List<List<object>>();

		public Worksheet(string name)
		{
			Name = name;
		}

		public static string ToText(object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Saves this worksheet alone as .csv, .txt (tab-separated) or .html.
		/// </summary>
		public void Save(string fileName)
		{
			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			StringBuilder text = new StringBuilder();
			if (extension == ".html")
			{
				text.Append("<html>\r\n<head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Name) + "</title></head>\r\n<body>\r\n<table border=\"1\">\r\n");
				foreach (List<object> row in Rows)
				{
					text.Append("<tr>");
					foreach (object value in row)
					{
						text.Append("<td>" + WebUtility.HtmlEncode(ToText(value)) + "</td>");
					}
					text.Append("</tr>\r\n");
				}
				text.Append("</table>\r\n</body>\r\n</html>\r\n");
			}
			else if (extension == ".csv" || extension == ".txt")
			{
				char separator = extension == ".csv" ? ',' : '\t';
				foreach (List<object> row in Rows)
				{
					for (int c = 0; c < row.Count; c++)
					{
						string field = ToText(row[c]);
						if (field.IndexOfAny(new char[] {separator, '"', '\r', '\n'}) >= 0)
						{
							field = "\"" + field.Replace("\"", "\"\"") + "\"";
						}
						text.Append(c > 0 ? separator.ToString() + field : field);
					}
					text.Append("\r\n");
				}
			}
			else
			{
				throw new NotSupportedException("A worksheet cannot be saved as \"" + extension + "\".");
			}
			File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
		}
	}
}
