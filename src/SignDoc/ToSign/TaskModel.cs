/*
 * Task data exchanged with the signing service, both as the body TaskController posts and as the
 * model read back from its replies; Faild turns the returned APIResponse list into one outcome.
 */
namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System.Collections.Generic;

    public class TaskModel
    {
        /// <summary>
        /// The nullable Force flags and TaskStatus start as false, so they are sent as false unless
        /// a caller sets them.
        /// </summary>
        public TaskModel()
        {
            this.ForceIdIssueDateUpload = false;
            this.ForceIdUpload = false;
            this.ForceSecretCode = false;
            this.ForceVideoUpload = false;
            this.TaskStatus = false;
        }

        public string Token { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Filled from the client record found or created by ClientController.
        /// </summary>
        public int? ClientId { get; set; }
        
        public int TemplateId { get; set; }

        public string ClientPhones { get; set; }

        public string ClientEmails { get; set; }

        #region Task information

        public string TaskSubject { get; set; }

        public string EmailText { get; set; }

        public int Language { get; set; }

        public string LanguageMarked { get; set; }

        public bool IsSendOnCreation { get; set; }

        public bool ApplyStamp { get; set; }

        #endregion              

        public string SecretCode { get; set; }

        public bool? ForceSecretCode { get; set; }

        public bool? ForceVideoUpload { get; set; }

        public string VideoUploadText { get; set; }

        public bool? ForceIdIssueDateUpload { get; set; }

        public bool? ForceIdUpload { get; set; }

        public bool? TaskStatus { get; set; }

        public string TaskGuid { get; set; }

        /// <summary>
        /// Guid of the file uploaded by PostFileForTask, which links that file to the task.
        /// </summary>
        public string PdfGuid { get; set; }

        public string FreeTextInput { get; set; }

        public List<SignaturePositionsModel> SignaturePositions { get; set; }

        public List<EApiResponses> APIResponse { get; set; }

        /// <summary>
        /// A null or empty APIResponse counts as failure; otherwise any SUCCESS entry means
        /// success, e.g. one other value plus SUCCESS gives false, and a list with no SUCCESS gives
        /// true.
        /// </summary>
        public bool Faild
        {
            get
            {
                if (APIResponse == null || APIResponse.Count == 0)
                    return true;               

                foreach (var a in APIResponse)
                {
                    if (a == EApiResponses.SUCCESS)
                        return false;                    
                }                

                return true;
            }
        }
    }
}
