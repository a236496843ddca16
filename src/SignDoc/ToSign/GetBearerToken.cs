/*
 * Logs in to Account/LoginApi with email and password and returns a LoginModel carrying the bearer
 * token. The same model is both the posted body and the result: on a success reply only
 * access_token is copied in from the response, and otherwise it stays null, which Ez2Sign treats
 * as a login failure.
 */
namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    using Newtonsoft.Json;

    public class GetBearerToken : BaseController
    {
        private string urlPost = string.Empty;

        public GetBearerToken(string url)
        {
            urlPost = url;
            urlPost += "Account/LoginApi";
        }

        public async Task<LoginModel> Login(string email, string password)
        {
            var loginModel = new LoginModel
                                 {
                                     Email = email,
                                     Password = password
                                 };
            using (HttpResponseMessage responseMessage = await this.WebApiclient.PostAsJsonAsync(this.urlPost, loginModel))
            {
                var jsonVal = responseMessage.Content.ReadAsStringAsync().Result;
                var responseModel = JsonConvert.DeserializeObject<ResponseModel>(jsonVal);
                if (responseModel.Status == "success")
                {
                    var reply = JsonConvert.DeserializeObject<LoginModel>(responseModel.ResponseObject.ToString());
                    loginModel.access_token = reply.access_token;       
                }
            }

            return loginModel;
        }
    }
}
