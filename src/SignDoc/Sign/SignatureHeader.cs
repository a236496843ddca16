/*
 * Bundles an Account with a To recipient; both properties start null.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    public class SignatureHeader
    {

        public Account Account { get; set; }
        public To To { get; set; }
        public SignatureHeader()
        {

        }
    }
}
