/*
 * Client for the card payment web service behind IEzCredit: committing card transactions, creating
 * hosted checkout sessions and requesting or reading card tokens. The commit and session calls
 * store their request in the private Request property and then call Send, which posts it as JSON
 * to an endpoint under Url and returns the raw reply text for deserialization, so Send always
 * posts the request stored last on the instance. Each call builds its own HttpClient and sets TLS
 * 1.2 on the process-wide ServicePointManager before sending.
 */
namespace TorteLin.External.Services.Zcredit
{
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;
    using EzApi.Iface;
    using EzModel.Data.Types;
    using Newtonsoft.Json;

    public class CreditCard : IEzCredit
    {
        private object _Request;

        /// <summary>
        /// Base address; endpoint paths are appended directly, so it ends with a slash.
        /// </summary>
        public string Url { get; set; } = "https://pci.zcredit.co.il/";

        /// <summary>
        /// Shared between the public methods and Send; it holds whichever request was set last.
        /// </summary>
        private object Request
        {
            get { return _Request; }
            set { _Request = value; }
        }

        /// <summary>
        /// Maps the numeric language to the service's code: 1 gives "En", and any value outside 0
        /// to 2 gives null.
        /// </summary>
        public string ToLang(short Lang)
        {
            switch (Lang)
            {
                case 0: return "He";
                case 1: return "En";
                case 2: return "Ru";
                default: return null;
            }
        }

        /// <summary>
        /// Same scheme for currency codes: 0 gives "ILS", and values outside 0 to 2 give null.
        /// </summary>
        public string ToCurrency(short Currency)
        {
            switch (Currency)
            {
                case 0: return "ILS";
                case 1: return "USD";
                case 2: return "EUR";
                default: return null;
            }
        }

        /// <summary>
        /// Sends the same commit as CommitFullTransaction after overwriting J with "2" and
        /// TransactionSum with "1" on the caller's own request object.
        /// </summary>
        public ZCreditCommitFullTransactionResponse ValidateCard(ZCreditCommitFullTransactionRequest Req)
        {
            Req.J = "2";
            Req.TransactionSum = "1";
            Request = Req;
            return SendToCommit();
        }

        private ZCreditCommitFullTransactionResponse SendToCommit()
        {
            return JsonConvert.DeserializeObject<ZCreditCommitFullTransactionResponse>(Send(Url + "ZCreditWS/api/Transaction/CommitFullTransaction"));
        }

        private string Send(string Url)
        {
            using (var Client = new HttpClient())
            {
                // This setting applies to the whole process, not just this client.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // The reply body is returned whatever the HTTP status, and is left to the JSON
                // deserializer in the caller.
                HttpResponseMessage Response = Client.PostAsJsonAsync(Url, Request).Result;
                return Response.Content.ReadAsStringAsync().Result;
            }
        }

        public ZCreditCommitFullTransactionResponse CommitFullTransaction(ZCreditCommitFullTransactionRequest Req)
        {
            Request = Req;
            return SendToCommit();
        }

        public ZCreditCreateSessionResponse GetPaymentSessionUrl(ZCreditCreateSessionRequest Req)
        {
            Request = Req;
            return SendToCreateSession();
        }

        private ZCreditCreateSessionResponse SendToCreateSession()
        {
            return JsonConvert.DeserializeObject<ZCreditCreateSessionResponse>(Send(Url + "webcheckout/api/WebCheckout/CreateSession"));
        }

        /// <summary>
        /// Posts with no body; UrlParams is appended after '?' as given, and the raw reply text is
        /// returned.
        /// </summary>
        public string RequestPaymentToken(string UrlParams)
        {
            using (var Client = new HttpClient())
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                HttpResponseMessage Response = Client.PostAsync(string.Format("{0}WebControl/RequestToken.aspx?{1}", Url, UrlParams), null).Result;
                return Response.Content.ReadAsStringAsync().Result;
            }
        }

        public async void GetPaymentSessionUrl1(ZCreditCreateSessionRequest Req)
        {
            Request = Req;
            using (var Client = new HttpClient())
            using (var RequestMessage = new HttpRequestMessage(HttpMethod.Post, Url + "webcheckout/api/WebCheckout/CreateSession"))
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                var Json = JsonConvert.SerializeObject(Req);
                using (var StringContent = new StringContent(Json, Encoding.UTF8, "application/json"))
                {
                    RequestMessage.Content = StringContent;
                    using (var Response = await Client.SendAsync(RequestMessage, HttpCompletionOption.ResponseHeadersRead))
                    {
                        var ResponseString = Response.Content.ReadAsStringAsync().Result;
                    }
                }
            }
        }

        public ZCreditTokenDataResponse RequestTokenData(ZCreditTokenDataRequest Request, TimeSpan Timeout)
        {
            using (var Client = new HttpClient())
            {
                // The timeout applies only to this call's own HttpClient.
                Client.Timeout = Timeout;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                HttpResponseMessage Response = Client.PostAsJsonAsync(Url + "ZCreditWS/api/Token/GetTokenData", Request).Result;
                return JsonConvert.DeserializeObject<ZCreditTokenDataResponse>(Response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Passes each request on to the next handler; when there is a body it is first read into
        /// memory as UTF-8 text.
        /// </summary>
        public class CustomDelegatingHandler : DelegatingHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
            {
                if (request.Content != null)
                {
                    var content = await request.Content.ReadAsByteArrayAsync();
                    var body = Encoding.UTF8.GetString(content);
                }

                return await base.SendAsync(request, cancellationToken);
            }
        }
    }
}
