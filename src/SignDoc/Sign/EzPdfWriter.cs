/*
 * A PdfWriter subclass that queues tables and text blocks in a list, then renders them in that
 * order when Write is called. Write creates an A4 document bound to a tick-stamped file next to
 * the assembly and returns that path. Fonts and the header colour are static, built once and
 * shared by every instance and every EzPdfTable. Run direction defaults to right-to-left until RTL
 * is set.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    public class EzPdfWriter : PdfWriter
    {
        #region Vars

        /// <summary>
        /// Insertion order is render order, and Write adds each entry exactly once per call.
        /// </summary>
        private List<IElement> _Elements;
        /// <summary>
        /// Static, so the first successful font lookup serves every writer in the process.
        /// </summary>
        private static BaseFont _DocFont;
        private static Font _TextFont;
        private static Font _TextBoldFont;
        private Document _Document;
        private string _file;
        private static BaseColor _TableHeaderBackground;
        private int _Dir;


        #endregion Vars

        public EzPdfWriter()
        {
            RTL = true;
        }

        #region Methods

        /// <summary>
        /// Every read creates and queues a new block, so reading Text twice queues two blocks.
        /// </summary>
        public EzPdfText Text
        {
            get
            {

                var TextBlock = new EzPdfText(TextFont, RunDirection);
                Elements.Add(TextBlock);
                return TextBlock;
            }

            set
            {
                Elements.Add(value);
            }
        }

        /// <summary>
        /// Set-only, and each assignment appends; assigning the same table twice queues it twice.
        /// </summary>
        public EzPdfTable Table
        {

            set
            {
                Elements.Add(value);
            }
        }


        #endregion

        #region Properties

        /// <summary>
        /// Values are iText's Rectangle border bit flags; Box is all four sides combined.
        /// </summary>
        public enum BorderType
        {
            Borderless = 0,
            Bottom = iTextSharp.text.Rectangle.BOTTOM_BORDER,
            Top = iTextSharp.text.Rectangle.TOP_BORDER,
            Left = iTextSharp.text.Rectangle.LEFT_BORDER,
            Right = iTextSharp.text.Rectangle.RIGHT_BORDER,
            Box = iTextSharp.text.Rectangle.BOX
        };

        private List<IElement> Elements
        {
            get
            {
                if (_Elements == null)
                {
                    _Elements = new List<IElement>();
                }
                return _Elements;
            }

            set { _Elements = value; }
        }

        /// <summary>
        /// Tries David, then Arial, both from the system Fonts folder, and falls back to iText's
        /// default font; the first failure is swallowed and the second is caught.
        /// </summary>
        public static BaseFont DocFont
        {
            get
            {
                if (_DocFont == null)
                {
                    try
                    {
                        _DocFont = BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), TtfFile), BaseFont.IDENTITY_H, true);
                    }
                    catch
                    {
                    }
                    if (_DocFont == null)
                    {
                        try
                        {
                            _DocFont = BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "Arial.TTF"), BaseFont.IDENTITY_H, true);
                        }
                        catch
                        {
                            _DocFont = BaseFont.CreateFont();
                        }
                    }
                }
                return _DocFont;
            }
        }

        static string TtfFile { get { return "DAVID.TTF"; } }

        /// <summary>
        /// 11-point on DocFont, falling back to iText's default Font if construction throws.
        /// </summary>
        public static Font TextFont
        {
            get
            {
                if (_TextFont == null)
                {
                    try
                    {
                        _TextFont = new Font(DocFont, 11);
                    }
                    catch
                    {
                    }
                    if (_TextFont == null)
                    {
                        _TextFont = new Font();
                    }
                }
                return _TextFont;
            }
        }

        /// <summary>
        /// 11-point bold on DocFont, with no fallback of its own.
        /// </summary>
        public static Font TextBoldFont
        {
            get
            {
                if (_TextBoldFont == null)
                {
                    _TextBoldFont = new Font(DocFont, 11, Font.BOLD);
                }
                return _TextBoldFont;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The page is opened before any element is added, and Close flushes everything to File.
        /// Elements queued after this call are not written.
        /// </summary>
        public string Write()
        {
            Document.Open();
            Document.NewPage();
            foreach (var E in Elements)
            {
                Document.Add(E);
            }
            Document.Close();

            return File;
        }

        private Document Document
        {
            get
            {
                if (_Document == null)
                {
                    // The arguments are the A4 size and margins of 25 left, 25 right, 15 top and
                    // 15 bottom; GetInstance binds a new PdfWriter to this document and the file
                    // stream.
                    _Document = new Document(iTextSharp.text.PageSize.A4, 25, 25, 15, 15);
                    PdfWriter.GetInstance(_Document, new FileStream(File, FileMode.Create));
                }
                return _Document;
            }
        }

        /// <summary>
        /// Computed from the tick count on first read, then fixed for this instance.
        /// </summary>
        public string File
        {
            get
            {
                if (_file == null)
                {
                    var WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    var FileName = string.Format("GuestRegCard.{0}.pdf", DateTime.Now.Ticks);
                    _file = Path.Combine(WorkingDirectory, FileName);
                }
                return _file;
            }
        }

        public static int Left { get { return Element.ALIGN_LEFT; } }
        public static int Right { get { return Element.ALIGN_RIGHT; } }
        public static int Middle { get { return Element.ALIGN_CENTER; } }
        public static BaseColor TableHeaderBackground
        {
            get
            {
                if (_TableHeaderBackground == null)
                {
                    // A light grey, red, green and blue each 242 of 255.
                    _TableHeaderBackground = new BaseColor(242, 242, 242);
                }
                return _TableHeaderBackground;
            }
        }

        public bool RTL { set { _Dir = (value) ? PdfWriter.RUN_DIRECTION_RTL : PdfWriter.RUN_DIRECTION_LTR; } }

        public int RunDirection { get { return _Dir; } }
        #endregion Properties

        /// <summary>
        /// Adds a single blank 15-point row to the given writer, using this writer's run direction.
        /// </summary>
        public void Enter(EzPdfWriter Writer)
        {
            var Table = new EzPdfTable(1, 15, RunDirection);
            Writer.Table = Table;
            Table.WidthPercentage = 80;
            Table.NextCell(" ", Middle, false, true, 12);
        }
    }
}
