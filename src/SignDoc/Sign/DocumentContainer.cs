/*
 * Holds what a signing document is built from: header and client data, the Re text that Ez2Sign
 * also sends as the task subject, Terms as name/value entries, a Details string and Resevation as
 * a list of string lists.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using System.Collections.Generic;

    public class DocumentContainer
    {
        #region Header

        public DocumentHeader Header { get; set; }
        public DocumentClient Client { get; set; }

        #endregion

        #region Body

        public string Re { get; set; }

        #endregion

        #region Terms

        public List<NameValues> Terms { get; set; }

        #endregion

        #region Details

        public string Details { get; set; }

        #endregion

        #region Resevation

        public List<List<string>> Resevation { get; set; }

        #endregion
    }
}
