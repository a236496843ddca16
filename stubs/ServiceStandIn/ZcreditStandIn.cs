// Plain stand-in for the Z-Credit card-payment service (not a rebuilt gateway): the routes that
// CreditCard builds from its Url keep each request received (path, query string, body) in memory and
// answer every call as unpaid: nothing is charged and no session or token is granted. It has no way
// to answer paid.
namespace ServiceStandIn;

public static class ZcreditStandIn
{
    public static readonly List<(string Path, string Query, string Body)> Received = new();

    public static void Map(WebApplication app)
    {
        foreach (var path in new[] { "/ZCreditWS/api/Transaction/CommitFullTransaction", "/webcheckout/api/WebCheckout/CreateSession", "/ZCreditWS/api/Token/GetTokenData" })
        {
            app.MapPost(path, async (HttpRequest request) =>
            {
                await Keep(request);
                return Results.Json(new { HasError = true, ReturnCode = -1, ReturnMessage = "Stand-in: not charged, nothing granted" });
            });
        }
        app.MapPost("/WebControl/RequestToken.aspx", async (HttpRequest request) =>
        {
            await Keep(request);
            return Results.Text("Error: stand-in grants no token");
        });
    }

    private static async Task Keep(HttpRequest request)
    {
        var body = await new StreamReader(request.Body).ReadToEndAsync();
        lock (Received)
        {
            Received.Add((request.Path.Value, request.QueryString.Value, body));
        }
    }
}
