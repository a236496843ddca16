/*
 * Posts a DtsUseBenefitsRequest as JSON to the UseBenefits operation through the inherited Send,
 * then deserializes the reply's Value into a UseBenefitsResult.
 */
using Newtonsoft.Json;

namespace TorteLin.External.Services.Dts
{
    public class HttpDtsUseBenefits : DtsCoupon
    {
        public DtsUseBenefitsRequest Request { get; set; }

        private string _BodyAsJson;
        /// <summary>
        /// Serialized on first access and then cached, so Request must be complete before
        /// BodyAsJson or Post is first used.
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

        public UseBenefitsResult Post()
        {
            var result = Send("UseBenefits", BodyAsJson);
            return JsonConvert.DeserializeObject<UseBenefitsResult>(result.Value);
        }
    }
}
