// Stand-in for the Cellact SMS gateway: POST /mewsext/wssend.asmx with SOAPAction
// http://cellact.com/SendSMS2 takes a SendSMS2 envelope and keeps the message for each recipient
// phone in memory (Sent); a wrong action, an envelope that is not well-formed XML or no phone at all
// gets a SOAP fault with HTTP 500.
using System.Xml;
using System.Xml.Linq;

namespace ServiceStandIn;

public static class CellactStandIn
{
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace Cellact = "http://cellact.com/";

    public static readonly List<(string Phone, string Message, string Callback)> Sent = new();

    public static void Map(WebApplication app)
    {
        app.MapPost("/mewsext/wssend.asmx", async (HttpRequest request) =>
        {
            if (request.Headers["SOAPAction"].ToString().Trim('"') != "http://cellact.com/SendSMS2")
                return Fault("Unknown SOAPAction");
            XDocument envelope;
            try
            {
                envelope = XDocument.Parse(await new StreamReader(request.Body).ReadToEndAsync());
            }
            catch (XmlException e)
            {
                return Fault("Envelope is not well-formed: " + e.Message);
            }
            var sms = envelope.Root?.Element(Soap + "Body")?.Element(Cellact + "SendSMS2")?.Element(Cellact + "SMS");
            var phones = sms?.Element(Cellact + "RecipientPhones")?.Elements(Cellact + "string").Select(p => p.Value.Trim()).Where(p => p != "").ToList();
            if (phones == null || phones.Count == 0)
                return Fault("No recipient phone");
            var message = (string)sms.Element(Cellact + "Message");
            var callback = (string)sms.Element(Cellact + "Callback");
            lock (Sent)
            {
                Sent.AddRange(phones.Select(p => (p, message, callback)));
            }
            return Envelope(new XElement(Cellact + "SendSMS2Response",
                new XElement(Cellact + "SendSMS2Result", $"OK: {phones.Count} recipients")), 200);
        });
    }

    private static IResult Fault(string message) =>
        Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", message)), 500);

    private static IResult Envelope(XElement body, int status) =>
        Results.Content(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)).ToString(),
            "text/xml", null, status);
}
