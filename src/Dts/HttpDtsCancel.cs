/*
 * Posts a DtsCancelRequest as JSON to the Cancel operation through the inherited Send, then
 * deserializes the reply's Value into a DtsCancelResult.
 */
using Newtonsoft.Json;

namespace TorteLin.External.Services.Dts
{
    public class HttpDtsCancel : DtsCoupon
    {
        public DtsCancelRequest Request { get; set; }

        private string _BodyAsJson;
        /// <summary>
        /// Serialized on first read and cached, so changes made to Request afterwards are not sent.
        /// A null Request caches the text "null".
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

        public DtsCancelResult Post()
        {
            var result = Send("Cancel", BodyAsJson);
            return JsonConvert.DeserializeObject<DtsCancelResult>(result.Value);
        }
    }
}
