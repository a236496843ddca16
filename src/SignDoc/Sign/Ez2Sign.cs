/*
 * Turns a PDF into a signing task on the remote service: it logs in for a bearer token, finds or
 * creates the recipient client, uploads the file, deletes the local copy, and creates a task that
 * is sent on creation. The entry points that take no file first build a PDF, either a fixed sample
 * or a guest card from a DocumentContainer, and then run the same sequence. A failed step ends the
 * call with its own EzSignResult code, so later steps run only when the earlier ones succeeded.
 */
namespace TorteLin.External.Services.SignDoc.Sign
{
    using System.Collections.Generic;

    using TorteLin.External.Services.SignDoc.ToSign;

    public class Ez2Sign
    {
        /// <summary>
        /// Service base address; each controller appends its path straight onto it, for example
        /// "Clients/" and then "GetByParams", so without a trailing slash the segments run
        /// together.
        /// </summary>
        private readonly string _Url;

        public Ez2Sign(string Url)
        {
            _Url = Url;
        }

        public EzSignResult CheckSendDocumentForSigning(SignatureHeader Header)
        {
            // One heading cell with fixed text in right-to-left language; it exercises the whole
            // send path with the caller's real credentials.
            var container = new DocumentContainer { Header = new DocumentHeader { Business = "זהו מסמך דוגמא לחתימה" }, Client = new DocumentClient { Lang = LangKind.Rtl } };
            var sig = new EzDummyDocument(container);
            sig.Create();
            return SendDocumentForSigning(Header, sig.File, "מסמך דוגמא לבדיקה", container.Client.Lang, sig.SignaturePositions);
        }
                
        public EzSignResult SendDocumentForSigning(SignatureHeader Header, string File, string Subject, int Lang, List<SignaturePositionsModel> SignaturePositions)
        {
            if (string.IsNullOrEmpty(Header.Account.User) || string.IsNullOrEmpty(Header.Account.Pass))
            {
                return new EzSignResult(EzWsResultCode.LOGIN_MISSING, "Missing login User or Password");
            }

            // Recipients are joined with ';': emails [a, b] build ";a;b", and Substring(1) drops
            // the leading separator to give "a;b"; an empty list leaves the string empty.
            var emails = string.Empty;
            foreach (var email in Header.To.Emails)
            {
                emails += string.Format(";{0}", email);
            }
            if (emails.Length > 0)
            {
                emails = emails.Substring(1);
            }

            var phones = string.Empty;
            foreach (var phone in Header.To.Phones)
            {
                phones += string.Format(";{0}", phone);
            }
            if (phones.Length > 0)
            {
                phones = phones.Substring(1);
            }

            // Reached only when both lists are empty, so the ternaries pick EMAIL_MISSING and its
            // message.
            if (string.IsNullOrEmpty(emails) && string.IsNullOrEmpty(phones))
            {
                return new EzSignResult(string.IsNullOrEmpty(emails) ? EzWsResultCode.EMAIL_MISSING : EzWsResultCode.PHONE_MISSING, string.IsNullOrEmpty(emails) ? "Missing email address" : "Missing phone number");
            }

            var gb = new GetBearerToken(_Url);

            // Blocks on the async login; a non-success reply leaves access_token null, which the
            // check below turns into LOGIN_FAILURE.
            var Token = gb.Login(Header.Account.User, Header.Account.Pass).Result.access_token;
            if (string.IsNullOrEmpty(Token) || string.IsNullOrWhiteSpace(Token))
            {
                return new EzSignResult(EzWsResultCode.LOGIN_FAILURE, "Login failure");
            }

            var cc = new ClientController(_Url);
            // Looks the recipient up by name, emails and phones, creating it when the service
            // reports none; Faild is true when the returned model has no UserId.
            var Client = cc.GetByParmas(new ClientModel { Name = Header.To.Name, Emails = emails, Phones = phones }, Token).Result;
            if (Client.Faild)
            {
                return new EzSignResult(EzWsResultCode.CLIENT_FAILURE, "Client failure");
            }

            var tc = new TaskController(_Url);
            // PdfGuid stays null when the file is absent or the upload is not answered with
            // success.
            var PdfGuid = tc.PostFileForTask(Token, File).PdfGuid;
            if (string.IsNullOrEmpty(PdfGuid) || string.IsNullOrWhiteSpace(PdfGuid))
            {
                return new EzSignResult(EzWsResultCode.FILE_FAILURE, "File failure");
            }

            // The local PDF is deleted only after a successful upload; when an earlier step fails
            // it stays on disk.
            System.IO.File.Delete(File);

            // Right-to-left maps to language 1 and "he", anything else to 2 and "en".
            var task = new TaskModel
                           {
                               Token = Token,
                               ClientId = Client.Id,
                               TaskSubject = Subject,
                               Language = (Lang == LangKind.Rtl) ? 1 : 2,
                               LanguageMarked = (Lang == LangKind.Rtl) ? "he" : "en",
                               IsSendOnCreation = true,
                               PdfGuid = PdfGuid,
                               SignaturePositions = SignaturePositions,
                               ForceIdUpload = Header.To.ForceIdUpload
                           };

            // On a non-success reply the same task comes back with APIResponse null, so Faild is
            // true.
            task = tc.CreateTaskWithFileOption(task, Token);
            if (task.Faild)
            {
                return new EzSignResult(EzWsResultCode.TASK_FAILURE, "Task failure");
            }

            return new EzSignResult(EzWsResultCode.SUCCESS, "Success");
        }

        /// <summary>
        /// Builds a guest-card PDF and sends it; returns the result of the send.
        /// </summary>
        public EzSignResult SendDocumentForSigning(DocumentContainer Document, SignatureHeader Header)
        {
            EzGuestCardDocument sig = new EzGuestCardDocument(Document);
            sig.Create();
            // The container's Re text becomes the task subject and its Client.Lang the task
            // language.
            return SendDocumentForSigning(Header, sig.File, Document.Re, Document.Client.Lang, sig.SignaturePositions);
        }
    }
}
