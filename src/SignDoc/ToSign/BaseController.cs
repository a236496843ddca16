/*
 * Base for the service controllers: each instance gets its own HttpClient that asks for JSON
 * replies, and subclasses set the bearer token on its default headers before each call.
 */
namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System.Net.Http;
    using System.Net.Http.Headers;

    public class BaseController
    {
        public HttpClient WebApiclient = new HttpClient();

        public BaseController()
        {
            WebApiclient = new HttpClient();
            WebApiclient.DefaultRequestHeaders.Accept.Clear();
            WebApiclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
    }
}
