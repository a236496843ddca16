/*
 * Talks to the Tasks/ endpoints with a bearer token: PostFileForTask uploads a local PDF as
 * multipart form data and returns a model carrying PdfGuid, and the two create methods post a
 * TaskModel and return the service's version of it. Ez2Sign calls PostFileForTask first and then
 * CreateTaskWithFileOption with the returned PdfGuid. When the reply status is not success, each
 * method hands back an empty model or its input, so callers check PdfGuid or Faild.
 */
namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class TaskController : BaseController
    {
        private string urlPost = string.Empty;

        public TaskController(string url)
        {
            urlPost = url;
            urlPost += "Tasks/";
        }

        /// <summary>
        /// Uploads the file as fileUpload; if the file does not exist or the service does not
        /// answer success an empty model is returned, so PdfGuid is null.
        /// </summary>
        public TaskModel PostFileForTask(string token, string file)
        {
            var model = new TaskModel();

            // Set on this instance's default headers, so the token persists for later calls on the
            // controller.
            WebApiclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using (var multipartFormDataContent = new MultipartFormDataContent())
            {
                // A missing file sends no request at all and returns the empty model.
                if (File.Exists(file))
                {
                    using (var fs = File.OpenRead(file))
                    {
                        using (var streamContent = new StreamContent(fs))
                        {
                            // The service reads the part named fileUpload; the file name sent is
                            // doc-sign.pdf whatever the local path is.
                            streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                                                           {
                                                                               Name = "fileUpload",
                                                                               FileName = "doc-sign.pdf"
                                                                           };
                            multipartFormDataContent.Add(streamContent);
                            // Posted inside the stream's using block because the content is read
                            // from the open file while sending.
                            using var responseMessage = WebApiclient.PostAsync(this.urlPost + "UploadFileForTask", multipartFormDataContent).Result;
                            var stringResponse = responseMessage.Content.ReadAsStringAsync().Result;
                            var jobj = JObject.Parse(stringResponse);
                            var objModel = jobj["ResponseObject"];

                            // Status and ResponseObject are read straight from the JSON, so a
                            // non-success reply leaves the empty model with PdfGuid null.
                            if ((string)jobj["Status"] == "success")
                            {
                                model = JsonConvert.DeserializeObject<TaskModel>(objModel.ToString());
                            }
                        }
                    }
                }
            }
            return model;
        }
        public TaskModel CreateTask(TaskModel task, string token)
        {
            WebApiclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using var responseMessage = WebApiclient.PostAsJsonAsync(this.urlPost + "CreateTask", task).Result;
            var jsonVal = responseMessage.Content.ReadAsStringAsync().Result;
            var responseModel = JsonConvert.DeserializeObject<ResponseModel>(jsonVal);
            var jobj = JObject.Parse(jsonVal);
            if (responseModel.Status == "success")
            {
               // On success the returned task replaces the input; otherwise the input is returned
               // as given.
               task = JsonConvert.DeserializeObject<TaskModel>(responseModel.ResponseObject.ToString());
            }
            return task;               
        }

        /// <summary>
        /// As in CreateTask, on failure the input task is returned unchanged.
        /// </summary>
        public TaskModel CreateTaskWithFileOption(TaskModel task, string token)
        {
            WebApiclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);            
            using (HttpResponseMessage responseMessage = WebApiclient.PostAsJsonAsync(this.urlPost + "CreateTaskWithFileOption",task).Result )
            {
                var jsonVal = responseMessage.Content.ReadAsStringAsync().Result;        
                var jobj = JObject.Parse(jsonVal);
                var objModel = jobj["ResponseObject"];
                // Success replaces the task with the service's model, whose APIResponse decides
                // Faild; otherwise the caller's task comes back with APIResponse null.
                if ((string)jobj["Status"] == "success")
                {
                    task = JsonConvert.DeserializeObject<TaskModel>(objModel.ToString());
                }
            }

            return task;   
        }
    }
}
