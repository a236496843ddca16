/*
 * Builds the small sample PDF used by Ez2Sign.CheckSendDocumentForSigning: a centred heading from
 * Header.Business, blank lines, then a two-cell row with a signature label and an underline.
 * Create must run before File or SignaturePositions are read, since it writes the PDF and stores
 * its path. The underline cell carries a SignaturePositionHandler that iTextSharp calls during
 * layout to record where the line landed, so callers get the rendered rectangle and page.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using System.Collections.Generic;

    using iTextSharp.text;
    using iTextSharp.text.pdf;

    using TorteLin.External.Services.SignDoc.ToSign;

    public class EzDummyDocument
    {

        #region Privates

        private DocumentContainer _Container;

        //determine signature position.
        private SignaturePositionsModel _SignaturePosition;

        private string _File;

        /// <summary>
        /// Holds a back-reference to this document so the layout callback can write into
        /// SignaturePosition.
        /// </summary>
        private readonly SignaturePositionHandler _SignatureHandler;

        private readonly EzPdfWriter _EzPdf;

        #endregion


        #region Constructors

        public EzDummyDocument(DocumentContainer Container)
        {
            _Container = Container;
            _EzPdf = new EzPdfWriter();
            // Direction is fixed at construction from Client.Lang, so Container.Client must be set
            // before the document is created.
            _EzPdf.RTL = _Container.Client.Lang == LangKind.Rtl;
            _SignatureHandler = new SignaturePositionHandler(this);
        }

        #endregion

        #region Public functions

        public void Create()
        {
            Header(_EzPdf);

            // Three Margin calls add six Enter lines between the heading and the signature row.
            Margin(_EzPdf);
            Margin(_EzPdf);
            Margin(_EzPdf);

            Signature(_EzPdf);
            // Write returns the output file's path, which Ez2Sign uploads and then deletes.
            _File = _EzPdf.Write();
        }

        #endregion

        #region Private functions

        private void Header(EzPdfWriter Writer)
        {
            // One-column table using the writer's run direction, so right-to-left text lays out in
            // the right order.
            var _Table = new EzPdfTable(1, 15f, _EzPdf.RunDirection);
            Writer.Table = _Table;
            _Table.WidthPercentage = 80f;
            _Table.NextCell(_Container.Header.Business, EzPdfWriter.Middle, false, true, 12);
        }

        private void Margin(EzPdfWriter Writer)
        {
            Writer.Enter(Writer);
            Writer.Enter(Writer);
        }

        private void Signature(EzPdfWriter Writer)
        {
            var _Table = new EzPdfTable(2, 15f, _EzPdf.RunDirection);
            Writer.Table = _Table;
            _Table.WidthPercentage = 80f;

            // The label follows the container language; the underline cell gets the handler that
            // records its rectangle.
            _Table.NextCell(RTL ? "חתימה:" : "Signature:", EzPdfWriter.Right, false, true, 12);
            _Table.NextCell("_________________", EzPdfWriter.Left, false, true, 12, _SignatureHandler);
            // Read before layout, so this is only a first value; the cell event fills the
            // coordinates and the page once layout runs.
            SignaturePosition.Page = Writer.CurrentPageNumber;
        }

        #endregion

        #region Properties

        private bool RTL
        {
            get { return _Container.Client.Lang == LangKind.Rtl; }
        }

        public string File
        {
            get
            {
                return _File;
            }
        }

        public SignaturePositionsModel SignaturePosition
        {
            get
            {
                // Created lazily so Signature and the cell event write into one shared object.
                if (_SignaturePosition == null)
                {
                    _SignaturePosition = new SignaturePositionsModel();
                }
                return _SignaturePosition;
            }
            set
            {
                _SignaturePosition = value;
            }
        }

        public int Pages
        {
            get
            {
                return _EzPdf.CurrentPageNumber;
            }
        }

        public List<SignaturePositionsModel> SignaturePositions
        {
            // Returns a new one-item list on each call, but the item is always the same
            // SignaturePosition object.
            get { return new List<SignaturePositionsModel> { SignaturePosition }; }
        }

        #endregion

        /// <summary>
        /// Layout callback attached to the underline cell; it fills the parent's SignaturePosition.
        /// </summary>
        internal class SignaturePositionHandler : IPdfPCellEvent
        {
            private readonly EzDummyDocument _Parent;

            public SignaturePositionHandler(EzDummyDocument Parent)
            {
                _Parent = Parent;
            }

            #region IPdfPCellEvent Members

            public void CellLayout(PdfPCell cell, Rectangle Position, PdfContentByte[] canvases)
            {
                _Parent.SignaturePosition.X = Position.Left;
                // iTextSharp measures from the bottom of the page; subtracting Top from the A4
                // height gives the distance from the top, e.g. a cell top at 700 on the 842-point
                // page gives Y 142.
                _Parent.SignaturePosition.Y = PageSize.A4.Height - Position.Top;
                _Parent.SignaturePosition.Height = Position.Height;
                _Parent.SignaturePosition.Width = Position.Width;
                // The page comes from the writer rendering the cell, replacing the first value set
                // in Signature.
                _Parent.SignaturePosition.Page = canvases[0].PdfWriter.CurrentPageNumber;
                _Parent.SignaturePosition.SignaturePositionTypeId = 1;
            }

            #endregion
        }
    }
}
