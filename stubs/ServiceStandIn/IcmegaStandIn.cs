// Stand-in for the Icmega coupon service: POST /api/v2/kod reads om ("check" or "use"), sapak_id and
// barcode; holds a small seed of coupons in memory, and marks a coupon used on "use". A known,
// unused coupon of that supplier answers statusCode "200"; anything else an error statusCode with
// errCode and message. All fields are strings.
using System.Text.Json.Nodes;

namespace ServiceStandIn;

public static class IcmegaStandIn
{
    private record Coupon(string SupplierId, string Barcode, string Id, string Title, string Q, string Data)
    {
        public bool Used { get; set; }
    }

    private static readonly List<Coupon> Coupons = new()
    {
        new("77", "1111", "1", "Spa day for two", "2", "valid until 2027-12-31"),
        new("77", "2222", "2", "Massage", "1", "weekdays only"),
        new("77", "3333", "3", "Breakfast", "4", ""),
        new("88", "4444", "4", "Pool entry", "1", ""),
    };

    public static void Map(WebApplication app)
    {
        app.MapPost("/api/v2/kod", (JsonObject body) =>
        {
            var om = (string)body["om"];
            lock (Coupons)
            {
                var coupon = Coupons.FirstOrDefault(c => c.Barcode == (string)body["barcode"] && c.SupplierId == (string)body["sapak_id"]);
                if (om != "check" && om != "use")
                    return Error("1", "Unknown om");
                if (coupon == null)
                    return Error("2", "Unknown barcode");
                if (coupon.Used)
                    return Error("3", "Coupon already used");
                if (om == "use")
                    coupon.Used = true;
                return Results.Json(new { statusCode = "200", message = om == "use" ? "used" : "valid", id = coupon.Id, title = coupon.Title, q = coupon.Q, data = coupon.Data });
            }
        });
    }

    private static IResult Error(string errCode, string message) =>
        Results.Json(new { statusCode = "400", errCode, message });
}
