/*
 * Builds a guest registration card PDF from a DocumentContainer. Create calls the section builders
 * in a fixed order, and each one hands its tables to a shared EzPdfWriter through the Table
 * setter, so call order is page order. Write then lays the tables out into a file whose path is
 * kept in File. While that happens, the two nested cell-event handlers record where the date and
 * signature lines land into DatePosition and SignaturePosition. Those positions, and
 * SignaturePositions, hold real layout values only after Create has run. Column widths and label
 * text switch on whether the client language is right-to-left.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
#region NameSpaces

using TorteLin.External.Services.SignDoc.ToSign;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;

#endregion

public class EzGuestCardDocument
{
    #region Variables

    /// <summary>
    /// Source of all section text; every builder reads from it, and the RTL property re-tests its
    /// Client.Lang on each read.
    /// </summary>
    private DocumentContainer _Container = null;
    /// <summary>
    /// Created on first read by SignaturePosition, then filled in by SignaturePositionHandler
    /// during layout.
    /// </summary>
    private SignaturePositionsModel _SignaturePosition = null;
    private SignaturePositionsModel _DatePosition = null;
    /// <summary>
    /// Null until Create finishes; it then holds the path returned by EzPdfWriter.Write.
    /// </summary>
    private string _File = null;


    /// <summary>
    /// Each handler keeps a reference to this document, so its layout callback writes into this
    /// instance's position models.
    /// </summary>
    private readonly SignaturePositionHandler _SignatureHandler;
    private readonly DatePositionHandler _DateHandler;
    private readonly EzPdfWriter _EzPdf;

    #endregion

    #region Ctor

    public EzGuestCardDocument(DocumentContainer Container)
    {
        _Container = Container;
        _EzPdf = new EzPdfWriter();

        // EzPdfWriter's constructor defaults to right-to-left, so this line is what switches a
        // left-to-right client back to LTR.
        _EzPdf.RTL = _Container.Client.Lang == LangKind.Rtl;

        // Passing this from the constructor is fine here because the handlers only touch the
        // parent when iText lays out their cells, which happens later inside Write.
        _SignatureHandler = new SignaturePositionHandler(this);
        _DateHandler = new DatePositionHandler(this);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Each builder appends to the writer's element list, so moving a call here moves that section
    /// on the page. Every Margin call adds two blank rows between sections.
    /// </summary>
    public void Create()
    {


        Header(_EzPdf);

        //Seperator
        Margin(_EzPdf);

        Re(_EzPdf);

        Margin(_EzPdf);

        Client(_EzPdf);

        //Space
        Margin(_EzPdf);

        Terms(_EzPdf);

        Margin(_EzPdf);

        //Reservation title
        Details(_EzPdf);

        //seperator
        Margin(_EzPdf);

        Reservation(_EzPdf);

        //Sign
        Signature(_EzPdf);

        // Layout happens here, and this is when the date and signature handlers fire and overwrite
        // their positions.
        _File = _EzPdf.Write();
    }



    /// <summary>
    /// Stacks business name and address in bold 12-point, then adds phone, fax, e-mail and website
    /// rows only when they have text. Header.Tels must not be null, since the loop enumerates it.
    /// </summary>
    private void Header(EzPdfWriter Writer)
    {

        var BusAddTels = new EzPdfTable(1, 15, _EzPdf.RunDirection);
        // Full width, unlike the 80% tables of the later sections.
        BusAddTels.WidthPercentage = 100;
        BusAddTels.NextCell(_Container.Header.Business, EzPdfWriter.Left, false, true, 12);
        BusAddTels.NextCell(_Container.Header.Address, EzPdfWriter.Left, false, false, 12);

        // Each non-empty phone gets a ", " prefix, and the first two characters are stripped
        // afterwards. For example, {"03-1", "", "05-2"} gives ", 03-1, 05-2", which becomes "03-1,
        // 05-2".
        var JoinedTels = string.Empty;
        foreach (var Tel in _Container.Header.Tels)
        {
            if (string.IsNullOrEmpty(Tel))
                continue;
            JoinedTels += string.Format(", {0}", Tel);
        }

        if (!string.IsNullOrEmpty(JoinedTels))
        {
            JoinedTels = JoinedTels.Substring(2);
            BusAddTels.NextCell(string.Format("{0}: {1}", _Container.Header.TelsDesc, JoinedTels), EzPdfWriter.Left, false);
        }

        if (!string.IsNullOrEmpty(_Container.Header.Fax))
        {
            BusAddTels.NextCell(string.Format("{0}: {1}", _Container.Header.FaxDesc, _Container.Header.Fax), EzPdfWriter.Left, false);
        }

        if (!string.IsNullOrEmpty(_Container.Header.EMail))
        {
            BusAddTels.NextCell(_Container.Header.EMail, EzPdfWriter.Left, false);
        }

        if (!string.IsNullOrEmpty(_Container.Header.WebSite))
        {
            BusAddTels.NextCell(_Container.Header.WebSite, EzPdfWriter.Left, false);
        }

        var HeadTable = new EzPdfTable(2, 15, _EzPdf.RunDirection);
        HeadTable.WidthPercentage = 80;
        HeadTable.SetWidths(new int[] { 30, 70 });
        HeadTable.NextCell(BusAddTels, EzPdfWriter.Left, false);
        Writer.Table = BusAddTels;
    }





    /// <summary>
    /// Each Enter adds a one-row blank table with a 15-point row, so one Margin gives two such rows
    /// of vertical space.
    /// </summary>
    private void Margin(EzPdfWriter Writer)
    {
        Writer.Enter(Writer);
        Writer.Enter(Writer);
    }

    private void Re(EzPdfWriter Writer)
    {
        Title(Writer, _Container.Re);
    }

    /// <summary>
    /// One row per client detail: the name goes in a shaded header cell and the values in a plain
    /// cell. The width pair is mirrored when RTL.
    /// </summary>
    private void Client(EzPdfWriter Writer)
    {
        var Table = new EzPdfTable(2, 15, _EzPdf.RunDirection);
        Writer.Table = Table;
        Table.WidthPercentage = 80;
        Table.SetWidths(RTL ?
                        new int[] { 70, 30 } :
                        new int[] { 30, 70 });
        foreach (var Item in _Container.Client.Details)
        {
            Table.NextHeaderCell(Item.Name, EzPdfWriter.Left);
            // Values are joined the way Header joins phones, but empty entries are kept. So {"A",
            // "B"} gives "A, B", {"A", ""} gives "A, ", and an empty list stays "".
            var Values = string.Empty;
            foreach (var Val in Item.Values)
            {
                Values += string.Format(", {0}", Val);
            }
            Values = Values.Length == 0 ? Values : Values.Substring(2);
            Table.NextCell(Values, EzPdfWriter.Left);
        }
    }

    /// <summary>
    /// Every row gets the height of the tallest term, estimated at 65 characters per 15-point line.
    /// Only Values[0] of each term is read, so each term needs at least one value.
    /// </summary>
    private void Terms(EzPdfWriter Writer)
    {
        var LineCount = 1;
        foreach (var Term in _Container.Terms)
        {
            var CurLineCount = 0;
            // This is a ceiling division. A length of 130 gives 2 lines and 131 gives 3. A length
            // of 0 gives 0, and LineCount's starting value of 1 keeps the height at no less than
            // one line.
            if (Term.Values[0].Length % 65 > 0)
            {
                CurLineCount = (Term.Values[0].Length / 65) + 1;

            }
            else
            {
                CurLineCount = Term.Values[0].Length / 65;
            }

            if (CurLineCount > LineCount)
            {
                LineCount = CurLineCount;
            }

        }

        // For example, first values of 40 and 140 characters give 1 and 3 lines, so LineCount is 3
        // and every row is 45 points high.
        var Table = new EzPdfTable(2, LineCount * 15, _EzPdf.RunDirection);

        Writer.Table = Table;
        Table.WidthPercentage = 80;
        Table.SetWidths(RTL ?
                        new int[] { 70, 30 } :
                        new int[] { 30, 70 });
        foreach (var Item in _Container.Terms)
        {
            Table.NextHeaderCell(Item.Name, EzPdfWriter.Left);
            Table.NextCell(Item.Values[0], EzPdfWriter.Left);
        }
    }

    private void Details(EzPdfWriter Writer)
    {
        Title(Writer, _Container.Details);
    }

    /// <summary>
    /// Adds a one-row, 80% wide table holding the text centred in bold 12-point; Re and Details
    /// both use it.
    /// </summary>
    private void Title(EzPdfWriter Writer, string Text)
    {
        var Table = new EzPdfTable(1, 15, _EzPdf.RunDirection);
        Writer.Table = Table;
        Table.WidthPercentage = 80;

        Table.NextCell(Text, EzPdfWriter.Middle, false, true, 12);
    }

    /// <summary>
    /// Row 0 supplies the six header labels and rows 1 onward are data; every row needs at least
    /// six entries. A null or empty list adds no table, but the Margin before it still leaves its
    /// gap.
    /// </summary>
    private void Reservation(EzPdfWriter Writer)
    {
        if (_Container.Resevation == null || _Container.Resevation.Count == 0)
            return;

        var Table = new EzPdfTable(6, 15, _EzPdf.RunDirection);
        Writer.Table = Table;
        Table.WidthPercentage = 80;

        // The RTL widths are the LTR array reversed, so each column keeps its width when the run
        // direction flips.
        Table.SetWidths(RTL ?
                        new int[] { 20, 14, 8, 14, 14, 30 } :
                        new int[] { 30, 14, 14, 8, 14, 20 });

        Table.NextHeaderCell(_Container.Resevation[0][0], EzPdfWriter.Left);
        Table.NextHeaderCell(_Container.Resevation[0][1], EzPdfWriter.Left);
        Table.NextHeaderCell(_Container.Resevation[0][2], EzPdfWriter.Left);
        Table.NextHeaderCell(_Container.Resevation[0][3], EzPdfWriter.Left);
        Table.NextHeaderCell(_Container.Resevation[0][4], EzPdfWriter.Left);
        Table.NextHeaderCell(_Container.Resevation[0][5], EzPdfWriter.Left);

        for (var i = 1; i < _Container.Resevation.Count; i++)
        {
            Table.NextCell(_Container.Resevation[i][0], EzPdfWriter.Left);
            Table.NextCell(_Container.Resevation[i][1], EzPdfWriter.Left);
            Table.NextCell(_Container.Resevation[i][2], EzPdfWriter.Left);
            Table.NextCell(_Container.Resevation[i][3], EzPdfWriter.Left);
            Table.NextCell(_Container.Resevation[i][4], EzPdfWriter.Left);
            Table.NextCell(_Container.Resevation[i][5], EzPdfWriter.Left);
        }
    }

    /// <summary>
    /// Five columns. The first fifteen blank cells fill three spacer rows. The fourth row holds the
    /// date label, the date line, an empty cell, the signature label and the signature line, with a
    /// handler on each line cell to capture where it lands.
    /// </summary>
    private void Signature(EzPdfWriter Writer)
    {
        var Table = new EzPdfTable(5, 15, _EzPdf.RunDirection);
        Table.WidthPercentage = 80;
        Table.SetWidths(RTL ?
                        new int[] { 13, 5, 14, 13, 5 } :
                        new int[] { 5, 13, 10, 9, 13 });

        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Left, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Left, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Left, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Left, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Left, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Right, false, true, 12);
        Table.NextCell(" ", EzPdfWriter.Left, false, true, 12);
        // The label text is chosen by RTL.
        Table.NextCell(RTL ? "תאריך:" : "Date:", EzPdfWriter.Right, false, true, 12);
        Table.NextCell("_________________", EzPdfWriter.Left, false, true, 12, _DateHandler);
        // Read before layout, so this is only a first value; the date handler sets the page the
        // cell lands on.
        DatePosition.Page = Writer.CurrentPageNumber;
        Table.NextCell(string.Empty, EzPdfWriter.Right, false, true, 12);
        Table.NextCell(RTL ? "חתימה:" : "Signature:", EzPdfWriter.Right, false, true, 12);
        Table.NextCell("_________________", EzPdfWriter.Left, false, true, 12, _SignatureHandler);
        // Same provisional page as the date above; SignaturePositionHandler overwrites it when the
        // cell is laid out.
        SignaturePosition.Page = Writer.CurrentPageNumber;
        // The writer stores the table reference and adds it only at Write time, so assigning it
        // after the cells are filled is equivalent to assigning it first.
        Writer.Table = Table;
    }

    #endregion

    #region Properties

    private bool RTL { get { return _Container.Client.Lang == LangKind.Rtl; } }

    public string File { get { return _File; } }

    /// <summary>
    /// Created on demand, so the handlers and Signature can assign its fields without a null check;
    /// the setter can replace the whole model.
    /// </summary>
    public SignaturePositionsModel SignaturePosition
    {
        get {
            if (_SignaturePosition == null)
            {
                _SignaturePosition = new SignaturePositionsModel();
            }
            return _SignaturePosition;
        }
        set { _SignaturePosition = value; }
    }

    public SignaturePositionsModel DatePosition {
        get {
            if (_DatePosition == null)
            {
                _DatePosition = new SignaturePositionsModel();
            }
            return _DatePosition;
        }
        set { _DatePosition = value; }
    }

    public int Pages { get { return _EzPdf.CurrentPageNumber; } }
    #endregion

    /// <summary>
    /// iText calls CellLayout when it draws the signature-line cell, passing the cell rectangle in
    /// page coordinates measured from the bottom-left.
    /// </summary>
    internal class SignaturePositionHandler : IPdfPCellEvent
    {
        #region Variables
        private readonly EzGuestCardDocument _Parent;
        #endregion

        public SignaturePositionHandler(EzGuestCardDocument Parent)
        {
            _Parent = Parent;
        }

        public void CellLayout(PdfPCell cell, Rectangle Position, PdfContentByte[] canvases)
        {
            _Parent.SignaturePosition.X = Position.Left;
            // This flips the measurement to run from the top of an A4 page. For example, a top
            // edge at 100 on a page 842 high gives Y = 742.
            _Parent.SignaturePosition.Y = PageSize.A4.Height - Position.Top;
            _Parent.SignaturePosition.Height = Position.Height;
            _Parent.SignaturePosition.Width = Position.Width;
            // This is the page being written when the cell is drawn, which replaces the
            // provisional value set in Signature.
            _Parent.SignaturePosition.Page = canvases[0].PdfWriter.CurrentPageNumber;
            _Parent.SignaturePosition.SignaturePositionTypeId = 1;
        }
    }


    /// <summary>
    /// Mirrors SignaturePositionHandler for the date-line cell and tags the result with type 2
    /// instead of 1.
    /// </summary>
    internal class DatePositionHandler : IPdfPCellEvent
    {
        #region Variables

        private readonly EzGuestCardDocument _Parent;

        #endregion

        public DatePositionHandler(EzGuestCardDocument Parent)
        {
            _Parent = Parent;
        }

        public void CellLayout(PdfPCell cell, Rectangle Position, PdfContentByte[] canvases)
        {
            _Parent.DatePosition.X = Position.Left;
            _Parent.DatePosition.Y = PageSize.A4.Height - Position.Top;
            _Parent.DatePosition.Height = Position.Height;
            _Parent.DatePosition.Width = Position.Width;
            _Parent.DatePosition.Page = canvases[0].PdfWriter.CurrentPageNumber;
            _Parent.DatePosition.SignaturePositionTypeId = 2;
        }
    }

    #region Assistants

    /// <summary>
    /// Builds a new list on every read, signature first and then date, and creates either model if
    /// it does not exist yet.
    /// </summary>
    public List<SignaturePositionsModel> SignaturePositions
    {
        get
        {
            return new List<SignaturePositionsModel> { SignaturePosition, DatePosition };
        }
    }

    #endregion
}
}
