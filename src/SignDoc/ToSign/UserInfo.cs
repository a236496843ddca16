/*
 * Reads the logged-in user's profile from Users/InfoGet using a bearer token. Unlike the other
 * controllers it does not compare the Status field: a non-2xx HTTP status throws from
 * EnsureSuccessStatusCode, and otherwise ResponseObject is read as a UserInfoModel.
 */
namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class UserInfo : BaseController
    {
        private string urlPost = string.Empty;
        public UserInfo(string url)
        {
            urlPost = url;
            urlPost += "Users/";
        }

        public async Task<UserInfoModel> UserInfoGet(string token)
        {
            var model = new UserInfoModel();
            WebApiclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(                                                   "Bearer", token);
            using (HttpResponseMessage response = WebApiclient.GetAsync(urlPost + "InfoGet").Result)
            {
                response.EnsureSuccessStatusCode();
                var jsonVal = response.Content.ReadAsStringAsync().Result;
                var jobj = JObject.Parse(jsonVal);
                var objModel = jobj["ResponseObject"];
                model = JsonConvert.DeserializeObject<UserInfoModel>(objModel.ToString());
           }

            return model;
        }

        public class TempModel
        {
            public string someText { get; set; }

        }

    }
}
