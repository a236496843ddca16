/*
 * Calls a barcode service with a JSON POST. HttpIcmegaCheck and HttpIcmegaUse each write their
 * operation name into the caller's Request and share Send. Send posts that Request to the static
 * ServiceUrl, keeps the raw reply and deserializes it into IcmegaResponse.
 */
using Newtonsoft.Json;
using System.Net.Http;

namespace TorteLin.External.Services.Icmega
{
    public class Icmega
    {
        /// <summary>
        /// Static and writable, so changing it redirects every instance.
        /// </summary>
        public static string ServiceUrl = "https://sapak.icmega.co.il/api/v2/kod";
        private string _ResponseAsString;

        public IcmegaRequest Request { get; set; }

        protected IcmegaResponse Send()
        {
            using (var httpClient = new HttpClient())
            {
                var response = httpClient.PostAsJsonAsync(ServiceUrl, Request).Result;
                // Kept before deserializing, so ResponseAsString shows the raw reply even if
                // parsing fails. The status code is not checked, so error bodies are parsed too.
                _ResponseAsString = response.Content.ReadAsStringAsync().Result;

                return JsonConvert.DeserializeObject<IcmegaResponse>(_ResponseAsString);
            }
        }

        public string ResponseAsString { get => _ResponseAsString; }
    }

    public class HttpIcmegaCheck : Icmega
    {
        public IcmegaResponse Post()
        {
            // Overwrites om on the caller's Request object; a null Request throws here.
            Request.om = "check";
            return Send();
        }
    }

    public class HttpIcmegaUse : Icmega
    {
        public IcmegaResponse Post()
        {
            Request.om = "use";
            return Send();
        }
    }

    public class IcmegaRequest
    {
        public string om { get; set; }
        public string sapak_id { get; set; }
        public string barcode { get; set; }
    }

    public class IcmegaResponse
    {
        public string statusCode { get; set; }
        public string message { get; set; }
        public string errCode { get; set; }
        public string q { get; set; }
        public string id { get; set; }
        public string title { get; set; }
        public string data { get; set; }
    }
}
