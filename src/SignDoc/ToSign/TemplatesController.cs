/*
 * Fetches the templates belonging to the token's account with a GET to Tasks/GetTemplateByToken.
 * On a success reply the ResponseObject JSON is read as a list of TemplateModel; any other status
 * returns the empty list created at the start.
 */
namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    using Newtonsoft.Json;

    public class TemplatesController : BaseController
    {
        private string urlPost = string.Empty;

        public TemplatesController(string url)
        {
            urlPost = url;
            urlPost += "Tasks/";
        }

        #region Functions

        public async Task<List<TemplateModel>> GetAllTemplatesByToken(string token)
        {
            var model = new List<TemplateModel>();
            // The token is kept on this instance's default headers for later calls.
            WebApiclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using (HttpResponseMessage responseMessage = await WebApiclient.GetAsync(string.Concat(urlPost, "GetTemplateByToken")))
            {
                var jsonVal = responseMessage.Content.ReadAsStringAsync().Result;
                var responseModel = JsonConvert.DeserializeObject<ResponseModel>(jsonVal);
                if (responseModel.Status == "success")
                {
                    model = JsonConvert.DeserializeObject<List<TemplateModel>>(responseModel.ResponseObject.ToString());
                }
            }          

            return model;
        }

        #endregion

    }
}
