/*
 * JSON body that HttpDtsGetBalance posts, pairing a foreign terminal with a search string.
 */
namespace TorteLin.External.Services.Dts
{
    public class DtsGetBalanceRequest
    {
        public Request Request { get; set; }
    }

    public class Request
    {
        public string ForeignTerminal { get; set; }
        public string SearchString { get; set; }
    }
}
