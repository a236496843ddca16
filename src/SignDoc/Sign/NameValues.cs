/*
 * A name paired with several string values, used for DocumentClient.Details and
 * DocumentContainer.Terms.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using System.Collections.Generic;

    public class NameValues
    {
        public string Name { get; set; }

        public List<string> Values { get; set; }
    }
}
