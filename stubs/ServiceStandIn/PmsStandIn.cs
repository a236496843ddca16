// Stand-in for the PMS test service: POST /ReturnValue answers with the JSON body it was sent.
namespace ServiceStandIn;

public static class PmsStandIn
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/ReturnValue", async (HttpRequest request) =>
            Results.Content(await new StreamReader(request.Body).ReadToEndAsync(), "application/json"));
    }
}
