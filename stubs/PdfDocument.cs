// Stand-in for the outside PDF library whose PageSize and PageOrientation enums src/AppSettings.cs
// and src/PdfOptionsForm.cs use: a document of text lines on pages of a chosen size and
// orientation, drawn and saved through PdfSharpCore in the DejaVu Sans font.
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace PDFDocScout
{
	/// <summary>
	/// In the order of the PDF options' page size list, from 1.
	/// </summary>
	public enum PageSize
	{
		Letter = 1,
		A4,
		A3,
		Legal,
		B5,
		C5,
		Size8x11,
		B4,
		A5,
		Folio,
		Executive,
		EnvelopeB4,
		EnvelopeB5,
		EnvelopeC6,
		EnvelopeDL,
		EnvelopeMonarch,
		Envelope9,
		Envelope10,
		Envelope11
	}

	public enum PageOrientation
	{
		Portrait = 0,
		Landscape = 1
	}

	public class TextDocument
	{
		private const double Margin = 36;

		// Portrait width and height in points of each PageSize, in the enum's order.
		private static readonly double[,] sizes = new double[,] {
			{612, 792}, {595, 842}, {842, 1191}, {612, 1008}, {499, 709}, {459, 649}, {576, 792},
			{709, 1001}, {420, 595}, {612, 936}, {522, 756}, {709, 1001}, {499, 709}, {323, 459},
			{312, 624}, {279, 540}, {279, 639}, {297, 684}, {324, 747}};

		private readonly PdfDocument document = new PdfDocument();
		private readonly XFont font = new XFont("DejaVu Sans", 9);
		private readonly double width;
		private readonly double height;
		private XGraphics graphics;
		private double top;

		public TextDocument(PageSize size, PageOrientation orientation)
		{
			width = sizes[(int) size - 1, 0];
			height = sizes[(int) size - 1, 1];
			if (orientation == PageOrientation.Landscape)
			{
				width = sizes[(int) size - 1, 1];
				height = sizes[(int) size - 1, 0];
			}
		}

		public void NewPage()
		{
			if (graphics != null)
			{
				graphics.Dispose();
			}
			PdfPage page = document.AddPage();
			page.Width = XUnit.FromPoint(width);
			page.Height = XUnit.FromPoint(height);
			graphics = XGraphics.FromPdfPage(page);
			top = Margin;
		}

		/// <summary>
		/// Writes one line below the last, starting a new page when this one is full.
		/// </summary>
		public void WriteLine(string text)
		{
			double lineHeight = font.GetHeight();
			if (graphics == null || top + lineHeight > height - Margin)
			{
				NewPage();
			}
			graphics.DrawString(text, font, XBrushes.Black, new XRect(Margin, top, width - 2 * Margin, lineHeight), XStringFormats.TopLeft);
			top += lineHeight;
		}

		public void Save(string fileName)
		{
			if (graphics == null)
			{
				NewPage();
			}
			graphics.Dispose();
			graphics = null;
			document.Save(fileName);
		}
	}
}
