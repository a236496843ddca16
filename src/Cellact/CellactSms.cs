/*
 * Sends one SMS through a SOAP web service. The caller sets Phones, Text and Callback (and
 * optionally Url) and then calls Post. Post reads the Body property, which wraps those values and
 * the fixed credentials into an XML envelope, and posts it. Phones renders its List as a run of
 * <string> elements, and Body places them inside RecipientPhones. Post blocks until the response
 * arrives and reports only a boolean; the response body is not read.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security;
using System.Text;

namespace TorteLin.External.Services.Cellact
{
    public class CellactSms
    {
        /// <summary>
        /// Value of the SOAPAction header, naming the same SendSMS2 operation as the element inside
        /// Body.
        /// </summary>
        private readonly string _Action = "http://cellact.com/SendSMS2";
        /// <summary>
        /// Credentials are written, escaped, into the WSCredential header of every envelope that
        /// Body builds.
        /// </summary>
        private readonly string _Username = "<SMS_USERNAME>";
        private readonly string _Password = "<SMS_PASSWORD>";
        private readonly string _Company = "<SMS_COMPANY>";


        public string Url { get; set; } = "https://cellactpro.net/mewsext/wssend.asmx";
        public Phones Phones { get; set; }
        public string Text { get; set; }
        public string Callback { get; set; }

        /// <summary>
        /// Returns true only for status 200. Any other code gives false, even another 2xx code. A
        /// transport failure surfaces from .Result as an AggregateException rather than as false.
        /// </summary>
        public bool Post()
        {
            using (var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, Url))
            {
                // Body is evaluated here, so Phones must already be set. The text/xml content uses
                // UTF-8, matching the encoding named in the envelope's XML declaration.
                httpRequestMessage.Content = new StringContent(Body, Encoding.UTF8, "text/xml");
                httpRequestMessage.Headers.Add("SOAPAction", _Action);

                using (var httpClient = new HttpClient())
                {
                    var response = httpClient.SendAsync(httpRequestMessage).Result;

                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
        }

        private string Body
        {
            get
            {
                // The credentials, Text, Callback and each phone are XML-escaped so characters like
                // < and & cannot break the envelope. Phones must be set, or ToString throws on the
                // null reference.
                return string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
                    <soap:Envelope
                        xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/""
                        xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""
                        xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
                        <soap:Header>
                            <WSCredential
                                xmlns=""http://cellact.com/"">
                                <Username>{0}</Username>
                                <Password>{1}</Password>
                                <Company>{2}</Company>
                            </WSCredential></soap:Header>
                        <soap:Body>
                            <SendSMS2
                                xmlns=""http://cellact.com/"">
                                <SMS>
                                    <Message>{3}</Message>
                                    <RecipientPhones>
                                        {4}
                                    </RecipientPhones>
                                    <TTL>0</TTL>
                                    <RateType>Default</RateType>
                                    <SystemRate>Low</SystemRate>
                                    <SpecificRate>0</SpecificRate>
                                    <UseDefaultCallback>false</UseDefaultCallback>
                                    <Callback>{5}</Callback>
                                    <UseDefaultSignature>false</UseDefaultSignature>
                                    <IsWap>false</IsWap>
                                    <TTS>0</TTS>
                                </SMS>
                                <RecipientGroupsByAlias>false</RecipientGroupsByAlias>
                            </SendSMS2>
                        </soap:Body>
                    </soap:Envelope>", SecurityElement.Escape(_Username), SecurityElement.Escape(_Password), SecurityElement.Escape(_Company), SecurityElement.Escape(Text), Phones.ToString(), SecurityElement.Escape(Callback));
            }
        }
    }

    public class Phones
    {
        public List<string> List { get; set; }

        /// <summary>
        /// Concatenates one escaped &lt;string&gt; element per entry; for example, ["a","b"] gives
        /// &lt;string&gt;a&lt;/string&gt;&lt;string&gt;b&lt;/string&gt;. An empty List returns
        /// null, which string.Format renders as nothing, leaving RecipientPhones empty. A null List
        /// throws in the foreach.
        /// </summary>
        public override string ToString()
        {
            string str = null;
            foreach (var item in List)
            {
                str += string.Format("<string>{0}</string>", SecurityElement.Escape(item));
            }
            return str;
        }
    }
}
