/*
 * Finds or creates the signing service's record for a recipient. GetByParmas posts the client's
 * details to Clients/GetByParams and on success returns the first match; when the service answers
 * "failed" with no message it falls through to CreateClient, which posts the same model to
 * Clients/Create. Both methods return the input model when the reply is not success, and
 * ClientModel.Faild then reports failure because a locally built model has no UserId.
 */
namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    using Newtonsoft.Json;

    public class ClientController : BaseController
    {
        private string urlPost = string.Empty;

        public ClientController(string url)
        {
            urlPost = url;
            urlPost += "Clients/";
        }

        public async Task<ClientModel> GetByParmas(ClientModel client, string token)
        {
            // The token is set on this instance's default headers, so it stays for later calls on
            // the same controller.
            WebApiclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using (var responseMessage = await WebApiclient.PostAsJsonAsync(this.urlPost + "GetByParams", client))
            {
                var responseContent = responseMessage.Content.ReadAsStringAsync().Result;
                var responseModel = JsonConvert.DeserializeObject<ResponseModel>(responseContent);
                if (responseModel.Status == "success")
                {
                    // ResponseObject holds the parsed JSON token, so ToString gives JSON that can
                    // be read again as a list; an empty list gives null.
                    var clients = JsonConvert.DeserializeObject<List<ClientModel>>(responseModel.ResponseObject.ToString());
                    client = clients.FirstOrDefault();
                }
                else if (responseModel.Status == "failed" && string.IsNullOrEmpty(responseModel.Message))
                {
                    client = await this.CreateClient(client, token);
                }
            }

            return client;
        }
        public async Task<ClientModel> CreateClient(ClientModel client, string token)
        {
            WebApiclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using var responseMessage = await WebApiclient.PostAsJsonAsync(this.urlPost + "Create", client);
            var responseContent = responseMessage.Content.ReadAsStringAsync().Result;
            var responseModel = JsonConvert.DeserializeObject<ResponseModel>(responseContent);
            if (responseModel.Status == "success")
            {
                client = JsonConvert.DeserializeObject<ClientModel>(responseModel.ResponseObject.ToString());
            }
            return client;
        }
    }

    public class ClientModel
    {
        public ClientModel()
        {
            this.APIResponse = new List<EApiResponses>();
        }

        public int Id { get; set; }
        
        public string UserId { get; set; }

        public string ManagerId { get; set; }

        public string Name { get; set; }

        public string CompNum { get; set; }

        public string Emails { get; set; }
        public string Phones { get; set; }

        public List<EApiResponses> APIResponse { get; set; }

        /// <summary>
        /// True when UserId is null, empty or whitespace, as it is for any model built locally and
        /// not replaced by a service reply.
        /// </summary>
        public bool Faild
        {
            get
            {
                if (string.IsNullOrEmpty(this.UserId) || string.IsNullOrWhiteSpace(this.UserId))
                    return true;
                else
                    return false;
            }
        }
    }
}
