/*
 * Business, contact and web details for a document header; EzDummyDocument uses Business as its
 * centred heading, and Tels and Fax each pair with a Desc text.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using System.Collections.Generic;

    public class DocumentHeader
    {
        public string Business { get; set; }

        public string Address { get; set; }

        public List<string> Tels { get; set; }
        public string TelsDesc { get; set; }

        public string Fax { get; set; }
        public string FaxDesc { get; set; }

        public string EMail { get; set; }

        public string WebSite { get; set; }
    }
}
