using System.Net.Http;
using System.Text;
using System.Xml.Serialization;

namespace TorteLin.External.Services.Dts
{
    /// <summary>
    /// Base of the DTS calls: posts the JSON body to Url followed by the action name and reads the
    /// reply's XML string wrapper.
    /// </summary>
    public class DtsCoupon
    {
        /// <summary>
        /// The service's base address, ending with a slash; the caller sets it.
        /// </summary>
        public string Url { get; set; }

        protected ResponseAsString Send(string Action, string Json)
        {
            using (var httpClient = new HttpClient())
            {
                var response = httpClient.PostAsync(Url + Action, new StringContent(Json, Encoding.UTF8, "application/json")).Result;
                using (var stream = response.Content.ReadAsStreamAsync().Result)
                {
                    return (ResponseAsString)new XmlSerializer(typeof(ResponseAsString)).Deserialize(stream);
                }
            }
        }
    }
}
