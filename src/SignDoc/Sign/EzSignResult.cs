/*
 * Pairs an EzWsResultCode with a message; the parameterless constructor leaves both unset.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    public class EzSignResult
    {
        public EzSignResult()
        {

        }
        public EzSignResult(EzWsResultCode Code, string Message)
        {
            this.Code = Code;
            this.Message = Message;
        }

        public EzWsResultCode Code { get; set; }
        public string Message { get; set; }
    }
}
