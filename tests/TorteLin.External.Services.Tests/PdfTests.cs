/*
 * Checks the PDFs made by EzPdfWriter, EzPdf and EzGuestCardDocument by reading page 1's raw
 * content stream with iTextSharp and matching text operators in it. Layout rules are checked
 * through positions: text-matrix coordinates for EzPdf, and the reported signature position for
 * the guest card. That position moves when the content above it grows or shrinks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using TorteLin.External.Services.SignDoc.Sign;
using Xunit;

namespace TorteLin.External.Services.Tests
{
    /// <summary>
    /// Being in the StandIn collection keeps these tests from running in parallel with the other
    /// classes in that collection.
    /// </summary>
    [Collection("StandIn")]
    public class PdfTests
    {
        /// <summary>
        /// Fails unless the file has exactly one page. It then decodes page 1's content bytes as
        /// Latin-1, one char per byte, so operators such as (Text)Tj can be found with Contains or
        /// regexes.
        /// </summary>
        private static string Content(string File)
        {
            var reader = new PdfReader(File);
            Assert.Equal(1, reader.NumberOfPages);
            return Encoding.Latin1.GetString(reader.GetPageContent(1));
        }

        [Fact]
        public void EzPdfWriterComposesTextTablesAndImages()
        {
            var png = Path.Combine(Path.GetTempPath(), "EzPdfWriterDot.png");
            // The image goes to a fixed temp path and is overwritten on each run; it is only
            // needed to give the table a picture cell.
            File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            var writer = new EzPdfWriter { RTL = false };
            // Each read of Text gives a block that is set up afterwards, and the assertions below
            // expect both the plain and the bold chunk on the page.
            var plain = writer.Text;
            plain.BoldFont = false;
            plain.Chunk = "Plain block";
            var bold = writer.Text;
            bold.BoldFont = true;
            bold.Chunk = "Bold block";
            // Two columns hold the four cells in two rows: Header and Cell, then the image and
            // Last.
            var table = new EzPdfTable(2, 20, writer.RunDirection);
            table.NextHeaderCell("Header", EzPdfWriter.Left);
            table.NextCell("Cell", EzPdfWriter.Left);
            table.NextCell(png, EzPdfWriter.Left, false, 20, 20);
            table.NextCell("Last", EzPdfWriter.Left);
            writer.Table = table;

            var content = Content(writer.Write());
            foreach (var text in new[] { "(Plain block)", "(Header)", "(Cell)", "(Last)" })
            {
                Assert.Contains(text, content);
            }
            // Do is the PDF operator that paints an XObject, here the image cell.
            Assert.Contains("Do", content);
            // The built-in font draws bold by stroking the letters (text render mode 2).
            Assert.Matches(@"2 Tr\s+\S+ w\s+\(Bold block\)", content);
            Assert.DoesNotMatch(@"2 Tr\s+\S+ w\s+\(Plain block\)", content);
        }

        [Fact]
        public void EzPdfPutsANewLineBelowTheFirst()
        {
            var pdf = new EzPdf();
            pdf.Open();
            pdf.RTL = true;
            pdf.Text = "First";
            pdf.Space = 10;
            pdf.Text = "Next";
            pdf.NewLine();
            pdf.Text = "Second";
            pdf.Save();

            var content = Content(pdf.File);
            // At returns the x (group 1) or y (group 2) of the text matrix set just before the
            // given string in F1 at 11 points. It parses with the invariant culture because PDF
            // numbers use a dot.
            float At(string Text, int Group) => float.Parse(Regex.Match(content, @"1 0 0 1 (\S+) (\S+) Tm\s+/F1 11 Tf\s+\(" + Text + @"\)Tj").Groups[Group].Value, System.Globalization.CultureInfo.InvariantCulture);
            // NewLine moves down by exactly LineHeight, so Second sits one line below First.
            Assert.Equal(At("First", 2) - pdf.LineHeight, At("Second", 2));
            // The second piece on a line ends left of where the first one starts.
            Assert.Equal(At("First", 2), At("Next", 2));
            // The width is measured with the same document font at the 11-point size matched in
            // At, so the whole drawn run of Next must lie left of First.
            Assert.True(At("Next", 1) + pdf.DocumentFont.GetWidthPoint("Next", 11) < At("First", 1));
        }

        /// <summary>
        /// Create writes the file and fills SignaturePosition, which the rules test reads
        /// afterwards.
        /// </summary>
        private static EzGuestCardDocument Create(DocumentContainer Container)
        {
            var document = new EzGuestCardDocument(Container);
            document.Create();
            return document;
        }

        [Fact]
        public void GuestCardRules()
        {
            // Only the telephone numbers that have a value are joined.
            Assert.Contains("(Tel: 03-1, 03-2)", Content(Create(GuestCards.Sample()).File));

            // A term of 66 characters needs a second 15-point line, one of 65 does not.
            var short65 = Create(GuestCards.Sample(new string('a', 65))).SignaturePosition.Y;
            var long66 = Create(GuestCards.Sample(new string('a', 66))).SignaturePosition.Y;
            // SignaturePosition.Y grows as the content above it grows, so the extra line shows up
            // as exactly +15.
            Assert.Equal(short65 + 15, long66);

            // A reservation with no rows draws no table, not even a header row.
            var headerOnly = Create(GuestCards.Sample(Rows: 0)).SignaturePosition.Y;
            var none = GuestCards.Sample();
            none.Resevation = new List<List<string>>();
            // Rows 0 still has the column-name row, so headerOnly includes one 15-point table row
            // that an empty list leaves out.
            Assert.Equal(headerOnly - 15, Create(none).SignaturePosition.Y);
        }
    }
}
