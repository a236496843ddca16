/*
 * Posts a DtsGetBalanceRequest as JSON to the GetBalance operation through the inherited Send,
 * then deserializes the reply's Value into a DtsGetBalanceResult.
 */
using Newtonsoft.Json;

namespace TorteLin.External.Services.Dts
{
    public class HttpDtsGetBalance : DtsCoupon
    {
        public DtsGetBalanceRequest Request { get; set; }

        private string _BodyAsJson;
        /// <summary>
        /// Built once, on first read, and reused afterwards, so assigning or editing Request after
        /// that read has no effect on what Post sends.
        /// </summary>
        public string BodyAsJson
        {
            get
            {
                if (_BodyAsJson is null)
                {
                    _BodyAsJson = JsonConvert.SerializeObject(Request);
                }

                return _BodyAsJson;
            }
        }

        public DtsGetBalanceResult Post()
        {
            var result = Send("GetBalance", BodyAsJson);
            return JsonConvert.DeserializeObject<DtsGetBalanceResult>(result.Value);
        }
    }
}
