/*
 * Round-trips spreadsheet data through the workbook loaders and writers for CSV, ODS, XLS, XLSX
 * and HTML, and checks the page geometry of the PDF text writer. Each test works in its own empty
 * folder from Ui.Fresh, loads or saves a file and compares rows as lists of cell values, where
 * numbers come back as doubles and empty cells as null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bytescout.Spreadsheet;
using PDFDocScout;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using Xunit;

public class StubTests
{
	[Fact]
	public void CsvQuotedFieldsAndNumbersRoundTrip()
	{
		string folder = Ui.Fresh();
		string path = Path.Combine(folder, "q.csv");
		// Covers a quoted comma, doubled quotes and a quoted CRLF; 1.5 must load as a double while
		// 007 stays the string "007", keeping its leading zeros.
		File.WriteAllText(path, "a,\"b,c\",\"say \"\"hi\"\"\"\n1.5,\"two\r\nlines\",007\n");
		List<object> expected = new List<object> {"a", "b,c", "say \"hi\"", 1.5, "two\r\nlines", "007"};
		Worksheet sheet = Workbook.Load(path).Worksheets[0];
		// Both rows are joined so all six cells are compared in one assertion.
		Assert.Equal(expected, new List<object>(sheet.Rows[0].Concat(sheet.Rows[1])));
		sheet.Save(Path.Combine(folder, "again.csv"));
		Worksheet again = Workbook.Load(Path.Combine(folder, "again.csv")).Worksheets[0];
		Assert.Equal(sheet.Rows, again.Rows);
	}

	[Fact]
	public void OdsRepeatsAreHonouredButTrailingEmptyOnesNotExpanded()
	{
		string path = Path.Combine(Ui.Fresh(), "r.ods");
		// The two repeated rows each give x, x, an empty cell and the float's office:value 2.5
		// rather than its shown text 2,5. The 16000 trailing empty cells and the million empty
		// rows must add nothing, so the sheet has two rows of four cells.
		Samples.Ods(path, "<table:table table:name=\"Data\">"
			+ "<table:table-row table:number-rows-repeated=\"2\"><table:table-cell table:number-columns-repeated=\"2\"><text:p>x</text:p></table:table-cell><table:table-cell/><table:table-cell office:value-type=\"float\" office:value=\"2.5\"><text:p>2,5</text:p></table:table-cell><table:table-cell table:number-columns-repeated=\"16000\"/></table:table-row>"
			+ "<table:table-row table:number-rows-repeated=\"1000000\"><table:table-cell table:number-columns-repeated=\"16000\"/></table:table-row></table:table>");
		Worksheet sheet = Workbook.Load(path).Worksheets[0];
		Assert.Equal("Data", sheet.Name);
		Assert.Equal(2, sheet.Rows.Count);
		Assert.Equal(new List<object> {"x", "x", null, 2.5}, sheet.Rows[1]);
	}

	[Theory]
	[InlineData(".xls")]
	[InlineData(".xlsx")]
	public void ExcelWorkbooksKeepSheetsTextAndNumbers(string extension)
	{
		string path = Path.Combine(Ui.Fresh(), "w" + extension);
		Workbook workbook = new Workbook();
		foreach (string name in new string[] {"One", "Two"})
		{
			Worksheet sheet = new Worksheet(name);
			sheet.Rows.Add(new List<object> {"text", 3.25, null, "end"});
			workbook.Worksheets.Add(sheet);
		}
		workbook.Save(path);
		Workbook again = Workbook.Load(path);
		Assert.Equal("Two", again.Worksheets[1].Name);
		Assert.Equal(new List<object> {"text", 3.25, null, "end"}, again.Worksheets[1].Rows[0]);
	}

	[Fact]
	public void UnknownOrBrokenFilesThrowWithTheReason()
	{
		string folder = Ui.Fresh();
		File.WriteAllText(Path.Combine(folder, "a.doc"), "");
		File.WriteAllText(Path.Combine(folder, "a.ods"), "not a zip");
		Assert.Contains(".doc", Assert.Throws<System.NotSupportedException>(() => Workbook.Load(Path.Combine(folder, "a.doc"))).Message);
		Assert.Contains("a.ods", Assert.Throws<InvalidDataException>(() => Workbook.Load(Path.Combine(folder, "a.ods"))).Message);
	}

	[Fact]
	public void HtmlIsEncoded()
	{
		string path = Path.Combine(Ui.Fresh(), "h.html");
		Worksheet sheet = new Worksheet("S");
		sheet.Rows.Add(new List<object> {"<b>&"});
		sheet.Save(path);
		Assert.Contains("<td>&lt;b&gt;&amp;</td>", File.ReadAllText(path));
	}

	[Fact]
	public void PdfPagesHaveTheSizeAndOrientationAskedForAndFlow()
	{
		string path = Path.Combine(Ui.Fresh(), "p.pdf");
		// Legal is 612 by 1008 points, so landscape makes the first page 1008 wide and 612 high; a
		// hundred lines are expected to need more than one such page.
		TextDocument document = new TextDocument(PageSize.Legal, PageOrientation.Landscape);
		for (int i = 0; i < 100; i++)
		{
			document.WriteLine("line " + i);
		}
		document.Save(path);
		PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import);
		Assert.True(pdf.PageCount > 1);
		Assert.Equal(1008, pdf.Pages[0].Width.Point, 0);
		Assert.Equal(612, pdf.Pages[0].Height.Point, 0);
	}
}
