/*
 * Recipient details: a name, email and phone lists, and a ForceIdUpload flag; both lists start
 * null.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using System.Collections.Generic;

    public class To
    {
        public string Name { get; set; }
        public List<string> Emails { get; set; }
        public List<string> Phones { get; set; }
        public bool ForceIdUpload { get; set; }
    }
}
