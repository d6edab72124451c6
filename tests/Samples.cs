/*
 * Writes small input files in each format the program reads, using NPOI for .xls and .xlsx and a
 * hand-built zip for .ods. Write picks the format from the extension, case-sensitively, and
 * returns the full path.
 */
using System.IO;
using System.IO.Compression;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;

/// <summary>
/// Input files made for the tests. Each worksheet holds the rows {Name, Count} and {Pen, 42}.
/// </summary>
public static class Samples
{
	public static string Write(string folder, string name, params string[] sheetNames)
	{
		string path = Path.Combine(folder, name);
		string extension = Path.GetExtension(name);
		// Delimited files hold a single sheet, so sheetNames is not used here.
		if (extension == ".csv" || extension == ".txt")
		{
			string separator = extension == ".csv" ? "," : "\t";
			File.WriteAllText(path, "Name" + separator + "Count\r\nPen" + separator + "42\r\n");
		}
		else if (extension == ".ods")
		{
			string tables = "";
			foreach (string sheetName in sheetNames)
			{
				// The second cell of each Pen row is marked office:value-type float, so
				// Workbook.LoadOds reads 42 as a number from office:value rather than from its
				// text.
				tables += "<table:table table:name=\"" + sheetName + "\"><table:table-row><table:table-cell><text:p>Name</text:p></table:table-cell><table:table-cell><text:p>Count</text:p></table:table-cell></table:table-row>"
					+ "<table:table-row><table:table-cell><text:p>Pen</text:p></table:table-cell><table:table-cell office:value-type=\"float\" office:value=\"42\"><text:p>42</text:p></table:table-cell></table:table-row></table:table>";
			}
			Ods(path, tables);
		}
		else
		{
			// Any other extension, .xlsx included, gets an XSSF workbook.
			IWorkbook workbook = extension == ".xls" ? (IWorkbook) new HSSFWorkbook() : new XSSFWorkbook();
			foreach (string sheetName in sheetNames)
			{
				ISheet sheet = workbook.CreateSheet(sheetName);
				sheet.CreateRow(0).CreateCell(0).SetCellValue("Name");
				sheet.GetRow(0).CreateCell(1).SetCellValue("Count");
				sheet.CreateRow(1).CreateCell(0).SetCellValue("Pen");
				sheet.GetRow(1).CreateCell(1).SetCellValue(42);
			}
			using (FileStream stream = File.Create(path))
			{
				workbook.Write(stream);
			}
		}
		return path;
	}

	/// <summary>
	/// The archive holds only content.xml, the one entry Workbook.LoadOds opens.
	/// </summary>
	public static void Ods(string path, string tables)
	{
		using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Create))
		using (StreamWriter writer = new StreamWriter(archive.CreateEntry("content.xml").Open()))
		{
			// Declares the office, table and text prefixes that the tables passed in use.
			writer.Write("<office:document-content xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:table=\"urn:oasis:names:tc:opendocument:xmlns:table:1.0\" xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\"><office:body><office:spreadsheet>"
				+ tables + "</office:spreadsheet></office:body></office:document-content>");
		}
	}
}
