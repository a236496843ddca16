/*
 * Holds a User and Pass pair, carried by SignatureHeader.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    public class Account
    {
        public string User { get; set; }
        public string Pass { get; set; }

        public Account()
        {

        }
    }
}
