/*
 * A Paragraph subclass: each Chunk assignment appends a one-column borderless table holding the
 * text, so the text takes the table's run direction. BoldFont switches the font used by later
 * chunks.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;

    public class EzPdfText: Paragraph
    {
        #region Vars

        private Font _Font;
        private readonly int _RunDirection;

        #endregion

        public EzPdfText(Font Font, int RunDirection)
        {
            _Font = Font;
            _RunDirection = RunDirection;
        }

        #region Properties

        public string Chunk
        {

            set
            {
                var table = new PdfPTable(1);
                table.RunDirection = PdfWriter.RUN_DIRECTION_RTL;
                table.DefaultCell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                table.RunDirection = _RunDirection;
                // Uses the font current at assignment time, so a BoldFont change affects only
                // later chunks.
                table.AddCell(new iTextSharp.text.Paragraph(value, _Font));
                this.Add(table);
            }

        }

        /// <summary>
        /// True switches the font to bold, false back to the writer's TextFont.
        /// </summary>
        public bool BoldFont { set { _Font = value ? new Font(EzPdfWriter.TextBoldFont) : EzPdfWriter.TextFont; } }

       

        #endregion Properties
    }
}
