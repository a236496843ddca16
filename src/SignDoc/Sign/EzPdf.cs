/*
 * Draws text at an explicit cursor instead of through tables. The cursor starts near the top right
 * and each text piece moves it left by the width the piece filled; NewLine drops it 15 points and
 * returns it to x = 550. Open must run before RTL, Text or CurrentPage, since they use the writer
 * it creates, and Save closes the document to finish the file. Fonts are resolved lazily, with
 * fallbacks.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System.IO;
    using System.Reflection;

    public class EzPdf
    {
        #region Variables

        private PdfWriter _Writer;
        private string _File;
        private Font _Font;
        private BaseFont _DocumentFont;
        private Document _Document;
        private float _CurrentY;
        private float _CurrentX;

        #endregion

        #region Methods

        public EzPdf()
        {
            // On A4 (595 by 842 points), 800 is near the top and StartX (550) is near the right
            // edge, which fits right-to-left flow.
            CurrentY = 800;
            CurrentX = StartX;
        }

        public void Open()
        {
            _Document = new Document();

            // FileMode.Create overwrites any file at that path; the path comes from File.
            _Writer = PdfWriter.GetInstance(_Document, new FileStream(File, FileMode.Create));
            _Document.Open();
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The tick count makes each instance's name distinct, and the path stays fixed after the
        /// first read.
        /// </summary>
        public string File
        {
            get
            {
                if (_File == null)
                {
                    var WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    var FileName = string.Format("GuestRegCard.{0}.pdf", System.DateTime.Now.Ticks);
                    _File = Path.Combine(WorkingDirectory, FileName);
                }
                return _File;
            }
        }

        /// <summary>
        /// Set-only, and it writes to _Writer, so it throws if Open has not run.
        /// </summary>
        public bool RTL { set { _Writer.RunDirection = (value) ? PdfWriter.RUN_DIRECTION_RTL : PdfWriter.RUN_DIRECTION_LTR; } }

        /// <summary>
        /// An 11-point font on DocumentFont; if building it throws, iText's default Font is used
        /// instead.
        /// </summary>
        public Font Font
        {
            get
            {
                if (_Font == null)
                {
                    try
                    {
                        _Font = new Font(DocumentFont, 11);
                    }
                    catch
                    {
                        _Font = new Font();
                    }


                }
                return _Font;
            }
        }

        /// <summary>
        /// Tries David from the system Fonts folder, then Arial, then iText's built-in default, and
        /// caches whichever succeeds first.
        /// </summary>
        public BaseFont DocumentFont
        {
            get
            {
                if (_DocumentFont == null)
                {
                    try
                    {
                        _DocumentFont = CreateFont(TtfDavidFile);
                    }
                    catch
                    {
                        try
                        {
                            _DocumentFont = CreateFont(TtfArialFile);
                        }
                        catch
                        {
                            _DocumentFont = BaseFont.CreateFont();
                        }

                    }


                }
                return _DocumentFont;
            }
        }

        string TtfDavidFile { get { return "DAVID.TTF"; } }
        string TtfArialFile { get { return "Arial.TTF"; } }

        /// <summary>
        /// Uses Identity-H encoding with embedding, so any glyph in the TTF can be written and the
        /// font travels inside the PDF.
        /// </summary>
        private BaseFont CreateFont(string Font)
        {
            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts), Font);
            return BaseFont.CreateFont(path, BaseFont.IDENTITY_H, true);
        }

        public string Text
        {

            set
            {
                var ct = new ColumnText(_Writer.DirectContent);
                // Draws into the box from the left edge to CurrentX and from the bottom up to
                // CurrentY. In a right-to-left run ALIGN_LEFT is the line's start, so each piece's
                // right edge is at CurrentX and the pieces run right to left.
                ct.SetSimpleColumn(0, CurrentY, CurrentX, 0);
                ct.RunDirection = _Writer.RunDirection;
                ct.AddElement(new Paragraph(value, Font) { Alignment = Element.ALIGN_LEFT });
                ct.Go();
                // For example, with CurrentX at 550 and a piece 40 points wide, the next piece
                // ends at 510.
                CurrentX -= ct.FilledWidth;
            }
        }

        public void Save()
        {
            _Document.Close();
        }

        /// <summary>
        /// For example, CurrentY goes from 800 to 785.
        /// </summary>
        public void NewLine()
        {
            CurrentY -= LineHeight;
            CurrentX = StartX;
        }
        public float CurrentX { get { return _CurrentX; } set { _CurrentX = value; } }
        public float CurrentY { get { return _CurrentY; } set { _CurrentY = value; } }
        public float StartX { get { return 550; } }
        /// <summary>
        /// Set-only, and it shifts the cursor left by the given gap without drawing anything.
        /// </summary>
        public float Space
        {
            set
            {
                CurrentX -= value;
            }
        }
        public float LineHeight { get { return 15; } }

        public int CurrentPage
        {
            get { return _Writer.PageNumber; }
        }

        #endregion Properties
    }
}
