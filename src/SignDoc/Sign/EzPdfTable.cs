namespace TorteLin.External.Services.SignDoc.Sign
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;

    /// <summary>
    /// Adds cells in row order: each NextCell or NextHeaderCell fills the next column, and after
    /// Cols cells a new row begins. Every overload vertically centres its content, uses the font
    /// ascender for spacing, and fixes the cell height to the table's row height. Fonts come from
    /// EzPdfWriter's shared static fonts; header cells get the shared light grey background. The
    /// overloads differ in font choice, border handling, nested-table or image content, and an
    /// optional layout callback.
    /// </summary>
    public class EzPdfTable: PdfPTable
    {
        #region Variables

        private readonly Font _Font;
        /// <summary>
        /// Any value above -1, including 0, is applied as FixedHeight to every cell this table
        /// adds.
        /// </summary>
        private readonly float _RowHeight;

        #endregion

        #region Methods

        /// <summary>
        /// RunDirection decides whether the first column sits at the left or the right edge.
        /// </summary>
        public EzPdfTable(int Cols, float RowHeight, int RunDirection) : base( Cols)
        {
            
            _Font = EzPdfWriter.TextFont;
            this.RunDirection = RunDirection;
            _RowHeight = RowHeight;
        }

        /// <summary>
        /// Bold uses TextBoldFont and plain uses TextFont, both 11-point, whatever size the caller
        /// might want.
        /// </summary>
        public void NextCell(string Text, int Alignment, bool Border, bool BoldFont)
        {
            // The bold font is wrapped in a new Font object rather than passing TextBoldFont
            // itself.
            var pdfpcell = new PdfPCell(new Phrase(Text, BoldFont ? new Font(EzPdfWriter.TextBoldFont) : _Font));
            pdfpcell.UseAscender = true;
            pdfpcell.Border = Border ? (int)EzPdfWriter.BorderType.Box : (int)EzPdfWriter.BorderType.Borderless;

            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }


            AddCell(pdfpcell);

        }

        /// <summary>
        /// Always uses the plain 11-point table font.
        /// </summary>
        public void NextCell(string Text, int Alignment, bool Border)
        {
            var pdfpcell = new PdfPCell(new Phrase(Text, _Font));
            pdfpcell.UseAscender = true;
            pdfpcell.Border = Border ? (int)EzPdfWriter.BorderType.Box : (int)EzPdfWriter.BorderType.Borderless;

            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }


            AddCell(pdfpcell);
        }

        /// <summary>
        /// The only overload that takes a font size, and the only one that can attach an
        /// IPdfPCellEvent, which iText calls with the cell's final rectangle during layout.
        /// </summary>
        public void NextCell(string Text, int Alignment, bool Border, bool BoldFont, int FontSize, IPdfPCellEvent Callback = null)
        {
            // This font is built per call from the document font at the given size.
            var CellFont = new Font(EzPdfWriter.DocFont, FontSize, BoldFont ? Font.BOLD : Font.NORMAL);
            var pdfpcell = new PdfPCell(new Phrase(Text, CellFont));
            pdfpcell.UseAscender = true;
            pdfpcell.Border = Border ? (int)EzPdfWriter.BorderType.Box : (int)EzPdfWriter.BorderType.Borderless;

            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }
            if (Callback != null)
            {
                pdfpcell.CellEvent = Callback;
            }


            AddCell(pdfpcell);
        }

        /// <summary>
        /// Border is not set here, so the cell keeps PdfPCell's default border; Client and Terms
        /// rows are drawn this way.
        /// </summary>
        public void NextCell(string Text, int Alignment)
        {
            var pdfpcell = new PdfPCell(new Phrase(Text, _Font));
            pdfpcell.UseAscender = true;


            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }


            AddCell(pdfpcell);
        }


        /// <summary>
        /// Nests a whole table in one cell, still subject to this table's fixed row height.
        /// </summary>
        public void NextCell(EzPdfTable Table, int Alignment)
        {
            var pdfpcell = new PdfPCell(Table);
            pdfpcell.UseAscender = true;


            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }


            AddCell(pdfpcell);
        }

        /// <summary>
        /// Uses bold text on the shared light grey background and keeps PdfPCell's default border.
        /// </summary>
        public void NextHeaderCell(string Text, int Alignment)
        {
            var pdfpcell = new PdfPCell(new Phrase(Text, EzPdfWriter.TextBoldFont)) ;
            pdfpcell.UseAscender = true;
        

            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            pdfpcell.BackgroundColor = EzPdfWriter.TableHeaderBackground;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }


            AddCell(pdfpcell);
        }

        /// <summary>
        /// Same as the overload above, but the border comes from a BorderType flag set.
        /// </summary>
        public void NextHeaderCell(string Text, int Alignment, EzPdfWriter.BorderType Border)
        {
            var pdfpcell = new PdfPCell(new Phrase(Text, EzPdfWriter.TextBoldFont));
            pdfpcell.UseAscender = true;
            pdfpcell.Border = (int)Border;

            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            pdfpcell.BackgroundColor = EzPdfWriter.TableHeaderBackground;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }


            AddCell(pdfpcell);
        }


        public void NextCell(EzPdfTable Table, int Alignment, bool Border)
        {
            var pdfpcell = new PdfPCell(Table);
            pdfpcell.UseAscender = true;
            pdfpcell.Border = Border ? (int)EzPdfWriter.BorderType.Box : (int)EzPdfWriter.BorderType.Borderless;

            pdfpcell.HorizontalAlignment = Alignment;
            pdfpcell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (_RowHeight > -1)
            {
                pdfpcell.FixedHeight = _RowHeight;
            }


            AddCell(pdfpcell);
        }

        /// <summary>
        /// Loads the image from a file path and scales it down or up to fit Width by Height while
        /// keeping its aspect ratio.
        /// </summary>
        public void NextCell(string File, int Alignment, bool Border, float Width, float Height)
        {
            var image = Image.GetInstance(File);
            image.ScaleToFit(Width, Height);
            var cell = new PdfPCell(image);
            cell.UseAscender = true;
            cell.Border = Border ? (int)EzPdfWriter.BorderType.Box : (int)EzPdfWriter.BorderType.Borderless;

            cell.HorizontalAlignment = Alignment;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (_RowHeight > -1)
            {
                cell.FixedHeight = _RowHeight;
            }


            this.AddCell(cell);
        }

        #endregion
    }
}
