namespace TorteLin.External.Services.SignDoc.ToSign
{
    /// <summary>
    /// Rectangle of a signature field sent with a task; as filled by EzDummyDocument, X is from the
    /// left and Y from the top of an A4 page, with its page number.
    /// </summary>
    public class SignaturePositionsModel
    {

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public int Page { get; set; }

        public int? SignaturePositionTypeId { get; set; }

        public string PositionTextContent {get;set;}
    }
}
