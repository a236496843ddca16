/*
 * Recipient settings for a document: Lang is compared with LangKind.Rtl to choose right-to-left
 * layout and the Hebrew task language, and Details holds name/value entries.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using System.Collections.Generic;

    public class DocumentClient
    {
        public short Lang { get; set; }

        public List<NameValues> Details { get; set; }
    }
}
