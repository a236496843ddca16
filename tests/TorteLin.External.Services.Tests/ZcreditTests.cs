/*
 * Calls each CreditCard method against a local server and checks what ZcreditStandIn.Received
 * recorded for the matching route: path, query string and body. ValidateCard and
 * CommitFullTransaction post to the same route and differ only in the J and sum they send. The
 * language and currency helpers map short codes to strings.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using EzModel.Data.Types;
using Newtonsoft.Json.Linq;
using ServiceStandIn;
using TorteLin.External.Services.Zcredit;
using Xunit;

namespace TorteLin.External.Services.Tests
{
    [Collection("StandIn")]
    public class ZcreditTests
    {
        /// <summary>
        /// CreditCard appends each route to this base address, as the recorded paths show.
        /// </summary>
        private readonly CreditCard _Card = new CreditCard { Url = "http://localhost:8003/" };

        private static (string Path, string Query, string Body) Last(string Path)
        {
            // Reads under a lock on Received and takes the newest entry for Path, so requests left
            // by earlier tests are ignored.
            lock (ZcreditStandIn.Received)
            {
                return ZcreditStandIn.Received.Last(r => r.Path == Path);
            }
        }

        private static void AssertCommitted(string J, string Sum)
        {
            var body = JObject.Parse(Last("/ZCreditWS/api/Transaction/CommitFullTransaction").Body);
            Assert.Equal(J, (string)body["J"]);
            Assert.Equal(Sum, (string)body["TransactionSum"]);
        }

        [Fact]
        public void ValidateCardCommitsJ2AndSum1()
        {
            // Although the caller passes J 0 and sum 250, ValidateCard must send J 2 with sum 1.
            Assert.NotNull(_Card.ValidateCard(new ZCreditCommitFullTransactionRequest { J = "0", TransactionSum = "250" }));
            AssertCommitted("2", "1");
        }

        [Fact]
        public void CommitFullTransactionSendsTheCallersValues()
        {
            Assert.NotNull(_Card.CommitFullTransaction(new ZCreditCommitFullTransactionRequest { J = "0", TransactionSum = "250" }));
            AssertCommitted("0", "250");
        }

        [Fact]
        public void GetPaymentSessionUrlPostsToTheSessionRoute()
        {
            // Counting before and after shows that exactly one request reached the route, whatever
            // earlier tests sent.
            var count = ZcreditStandIn.Received.Count(r => r.Path == "/webcheckout/api/WebCheckout/CreateSession");
            Assert.NotNull(_Card.GetPaymentSessionUrl(new ZCreditCreateSessionRequest()));
            Assert.Equal(count + 1, ZcreditStandIn.Received.Count(r => r.Path == "/webcheckout/api/WebCheckout/CreateSession"));
        }

        [Fact]
        public void RequestPaymentTokenPassesItsQueryAndReturnsTheReply()
        {
            var reply = _Card.RequestPaymentToken("TerminalNumber=123&CardNumber=4580");
            // The reply body comes back as plain text, unchanged.
            Assert.Equal("Error: stand-in grants no token", reply);
            // The query string is sent exactly as given, after a leading question mark.
            Assert.Equal("?TerminalNumber=123&CardNumber=4580", Last("/WebControl/RequestToken.aspx").Query);
        }

        [Fact]
        public void RequestTokenDataPostsToTheTokenRoute()
        {
            var count = ZcreditStandIn.Received.Count(r => r.Path == "/ZCreditWS/api/Token/GetTokenData");
            Assert.NotNull(_Card.RequestTokenData(new ZCreditTokenDataRequest(), TimeSpan.FromSeconds(10)));
            Assert.Equal(count + 1, ZcreditStandIn.Received.Count(r => r.Path == "/ZCreditWS/api/Token/GetTokenData"));
        }

        [Fact]
        public void LanguageAndCurrencyCodes()
        {
            // Codes 0, 1 and 2 map in order, and 3 gives null.
            Assert.Equal(new[] { "He", "En", "Ru", null }, new short[] { 0, 1, 2, 3 }.Select(_Card.ToLang));
            Assert.Equal(new[] { "ILS", "USD", "EUR", null }, new short[] { 0, 1, 2, 3 }.Select(_Card.ToCurrency));
        }

        [Fact]
        public void DelegatingHandlerForwardsTheBodyUnchanged()
        {
            // The handler wraps a real HttpClientHandler, so the request actually goes out; the
            // recorded body must equal the JSON string character for character.
            using (var client = new HttpClient(new CreditCard.CustomDelegatingHandler { InnerHandler = new HttpClientHandler() }))
            {
                var json = "{\"J\":\"7\",\"TransactionSum\":\"12.50\"}";
                client.PostAsync("http://localhost:8003/ZCreditWS/api/Transaction/CommitFullTransaction", new StringContent(json, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
                Assert.Equal(json, Last("/ZCreditWS/api/Transaction/CommitFullTransaction").Body);
            }
        }
    }
}
