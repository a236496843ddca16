// Stand-in for the SpaPlus price partner: POST /api/partner/prices.php takes the SpaPlus_Price_Push
// JSON, keeps each daily row by ItemId, SubItemId and Date (a later push of the same day replaces it)
// and the boards by ItemId, in memory, and answers a short acknowledgement with the rows taken.
using System.Text.Json.Nodes;

namespace ServiceStandIn;

public static class SpaPlusStandIn
{
    public static readonly Dictionary<(int ItemId, int SubItemId, string Date), JsonObject> Prices = new();
    public static readonly Dictionary<int, JsonObject> Boards = new();

    public static void Map(WebApplication app)
    {
        app.MapPost("/api/partner/prices.php", (JsonObject body) =>
        {
            var rows = body["Prices"]?.AsArray() ?? new JsonArray();
            lock (Prices)
            {
                foreach (var row in rows.OfType<JsonObject>())
                {
                    Prices[((int)row["ItemId"], (int)row["SubItemId"], ((string)row["Date"])[..10])] = row;
                }
                if (body["Boards"] is JsonObject boards)
                {
                    Boards[(int)boards["ItemId"]] = boards;
                }
            }
            return Results.Json(new { status = "ok", rows = rows.Count });
        });
    }
}
