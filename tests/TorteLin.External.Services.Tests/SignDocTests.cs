/*
 * Drives the signing clients (Ez2Sign, GetBearerToken, TemplatesController, UserInfo,
 * ClientController, TaskController) against the local service at Url, then inspects the tasks and
 * clients that SignDocStandIn recorded. Ez2Sign outcomes are checked by their EzWsResultCode, and
 * the recorded task JSON by its subject and signature positions. Tests that call the controllers
 * directly first log in with the seeded account to get a token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using ServiceStandIn;
using TorteLin.External.Services.SignDoc.Sign;
using TorteLin.External.Services.SignDoc.ToSign;
using Xunit;

namespace TorteLin.External.Services.Tests
{
    [Collection("StandIn")]
    public class SignDocTests
    {
        private const string Url = "http://localhost:8003/sign/";

        /// <summary>
        /// The account user is always the seeded email, so only Password decides whether login
        /// succeeds. Email becomes the recipient's only address, and no phones are given.
        /// </summary>
        private static SignatureHeader Header(string Email, string Password = "Spa-2027")
        {
            return new SignatureHeader
            {
                Account = new Account { User = SignDocStandIn.Seed.Email, Pass = Password },
                To = new To { Name = "Dana Levi", Emails = new List<string> { Email }, Phones = new List<string>() }
            };
        }

        /// <summary>
        /// The tests read the last recorded task as the one the call just before made.
        /// </summary>
        private static JsonObject LastTask()
        {
            return SignDocStandIn.Tasks.Last();
        }

        private static string Token()
        {
            // Blocks on the login task and returns only the access token string.
            return new GetBearerToken(Url).Login(SignDocStandIn.Seed.Email, SignDocStandIn.Seed.Password).Result.access_token;
        }

        [Fact]
        public void SampleDocumentCheckCreatesATask()
        {
            var result = new Ez2Sign(Url).CheckSendDocumentForSigning(Header("check@guest.example"));
            Assert.Equal(EzWsResultCode.SUCCESS, result.Code);
            // Single fails unless exactly one position was sent; the check sends type 1 on page 1.
            var position = (JsonObject)LastTask()["SignaturePositions"].AsArray().Single();
            Assert.Equal(1, (int)position["Page"]);
            Assert.Equal(1, (int)position["SignaturePositionTypeId"]);
        }

        [Fact]
        public void GuestCardIsSentWithSignatureAndDatePositions()
        {
            // The wrong password must stop the send with LOGIN_FAILURE, so the task read below
            // comes from the successful send that follows.
            Assert.Equal(EzWsResultCode.LOGIN_FAILURE, new Ez2Sign(Url).SendDocumentForSigning(GuestCards.Sample(), Header("card@guest.example", "wrong")).Code);
            Assert.Equal(EzWsResultCode.SUCCESS, new Ez2Sign(Url).SendDocumentForSigning(GuestCards.Sample(), Header("card@guest.example")).Code);
            var task = LastTask();
            Assert.Equal("Guest registration card", (string)task["TaskSubject"]);
            var positions = task["SignaturePositions"].AsArray();
            // The guest card sends two positions in this order, type 1 then type 2, which the test
            // name ties to signature and date.
            Assert.Equal(new[] { 1, 2 }, positions.Select(p => (int)p["SignaturePositionTypeId"]));
            // Every Y above zero on page 1 shows both positions were placed on the one-page card.
            Assert.All(positions, p => Assert.True((double)p["Y"] > 0 && (int)p["Page"] == 1));
        }

        [Fact]
        public void TemplatesAndProfileOfTheAccount()
        {
            var token = Token();
            var template = new TemplatesController(Url).GetAllTemplatesByToken(token).Result.Single();
            Assert.Equal("Registration card", template.Name);
            Assert.Single(template.SignaturePositions);
            var profile = new UserInfo(Url).UserInfoGet(token).Result;
            Assert.Equal("Spa Hotel", profile.CompanyName);
            Assert.Equal(SignDocStandIn.Seed.Email, profile.Email);
        }

        [Fact]
        public void TaskIsCreatedFromATemplate()
        {
            var token = Token();
            var client = new ClientController(Url).GetByParmas(new ClientModel { Name = "Avi", Emails = "template@guest.example" }, token).Result;
            // The request sets no signature positions, yet one comes back; Faild false and a
            // non-empty TaskGuid show the task was made.
            var task = new TaskController(Url).CreateTask(new TaskModel { ClientId = client.Id, TemplateId = 31, TaskSubject = "From template" }, token);
            Assert.False(task.Faild);
            Assert.False(string.IsNullOrEmpty(task.TaskGuid));
            Assert.Single(task.SignaturePositions);
        }

        [Fact]
        public void SendingStopsAtTheStepThatFails()
        {
            var ez2Sign = new Ez2Sign(Url);
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-file.pdf");
            // Every call points at a file that does not exist, so a send that passes login can
            // only end at FILE_FAILURE.
            EzWsResultCode Send(SignatureHeader Header) => ez2Sign.SendDocumentForSigning(Header, file, "Subject", 1, new List<SignaturePositionsModel>()).Code;

            var noLogin = Header("a@guest.example");
            noLogin.Account.Pass = "";
            // Each header gets one step further than the last. An empty password gives
            // LOGIN_MISSING, no email or phone gives EMAIL_MISSING, a wrong password gives
            // LOGIN_FAILURE, and a good login reaches FILE_FAILURE.
            Assert.Equal(EzWsResultCode.LOGIN_MISSING, Send(noLogin));
            Assert.Equal(EzWsResultCode.EMAIL_MISSING, Send(new SignatureHeader { Account = Header("").Account, To = new To { Emails = new List<string>(), Phones = new List<string>() } }));
            Assert.Equal(EzWsResultCode.LOGIN_FAILURE, Send(Header("a@guest.example", "wrong")));
            Assert.Equal(EzWsResultCode.FILE_FAILURE, Send(Header("a@guest.example")));

            // A refused upload or task, here for an expired token, gives no PdfGuid and a failed task.
            var controller = new TaskController(Url);
            // The test assembly's own path is an existing file, so only the token decides whether
            // the upload is refused.
            Assert.Null(controller.PostFileForTask("expired", typeof(SignDocTests).Assembly.Location).PdfGuid);
            Assert.True(controller.CreateTaskWithFileOption(new TaskModel(), "expired").Faild);
        }

        [Fact]
        public void AnExistingClientIsFoundAgain()
        {
            var ez2Sign = new Ez2Sign(Url);
            ez2Sign.CheckSendDocumentForSigning(Header("twice@guest.example"));
            ez2Sign.CheckSendDocumentForSigning(Header("twice@guest.example"));
            // Two checks for one address must leave a single client with that email, and both new
            // tasks must share its ClientId.
            Assert.Single(SignDocStandIn.Clients, c => (string)c["Emails"] == "twice@guest.example");
            var tasks = SignDocStandIn.Tasks.TakeLast(2).ToList();
            Assert.Equal((int)tasks[0]["ClientId"], (int)tasks[1]["ClientId"]);
        }

        [Fact]
        public void ALongReservationPutsSignatureAndDateOnPage2()
        {
            // Sixty reservation rows overflow page 1, so both positions are reported on page 2.
            var document = new EzGuestCardDocument(GuestCards.Sample(Rows: 60));
            document.Create();
            Assert.Equal(2, document.SignaturePosition.Page);
            Assert.Equal(2, document.DatePosition.Page);
        }
    }
}
