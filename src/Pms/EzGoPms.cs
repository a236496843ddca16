/*
 * Posts a request as JSON to a fixed local HTTP endpoint and reads the reply body back as an
 * EzServiceResponse, blocking on each asynchronous step.
 */
namespace TorteLin.External.Services.Pms
{
#region NameSpace

using EzModel.Data.Request;
using EzModel.Data.Response;
using Newtonsoft.Json;
using System.Net.Http;

#endregion

public class EzGoPms
{
    public EzServiceResponse TestService(EzServiceRequest Req)
    {
        using (var client = new HttpClient())
        {
            var response = client.PostAsJsonAsync("http://localhost:8003/ReturnValue", Req).Result;

            return JsonConvert.DeserializeObject<EzServiceResponse>(response.Content.ReadAsStringAsync().Result);
        }
    }
}
}
