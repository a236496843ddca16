// Stand-in for the DTS benefits service: POST /dts/GetBalance, /dts/UseBenefits and /dts/Cancel take
// the JSON of the library's Dts requests and answer <string xmlns="http://tempuri.org/"> whose text is
// the JSON of the result. Balances and uses are kept in memory, from a small seed of members.
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace ServiceStandIn;

public static class DtsStandIn
{
    private record Benefit(string OrganizationId, string BusinessName, string FullBarCode, string PosBarcode, string Name)
    {
        public int Quantity { get; set; }
    }

    private record Member(string MemberId, string OrganizationId, string OrganizationName, string FirstName, string LastName, List<Benefit> Benefits);

    private record Use(Member Member, List<(Benefit Benefit, int Quantity)> Items)
    {
        public bool Cancelled { get; set; }
    }

    private static readonly object Lock = new();
    private static readonly Dictionary<string, Use> Uses = new();
    private static int _LastConfirmation = 9000;
    private static readonly List<Member> Members = new()
    {
        new("1001", "500", "Teachers Union", "Dana", "Levi", new()
        {
            new("500", "Spa Hotel", "7290000000011", "11", "Massage") { Quantity = 3 },
            new("500", "Spa Hotel", "7290000000028", "28", "Breakfast") { Quantity = 5 },
        }),
        new("1002", "600", "Nurses Club", "Avi", "Cohen", new()
        {
            new("600", "Spa Hotel", "7290000000035", "35", "Pool entry") { Quantity = 2 },
        }),
    };

    public static void Map(WebApplication app)
    {
        app.MapPost("/dts/GetBalance", (JsonObject body) => Reply(GetBalance(body)));
        app.MapPost("/dts/UseBenefits", (JsonObject body) => Reply(UseBenefits(body)));
        app.MapPost("/dts/Cancel", (JsonObject body) => Reply(Cancel(body)));
    }

    private static IResult Reply(object result) =>
        Results.Content(new XElement(XName.Get("string", "http://tempuri.org/"), JsonSerializer.Serialize(result)).ToString(), "text/xml");

    private static object Result(string code, string message) =>
        new { ResultCode = code, ResultMessage = message, ResultFriendlyMessage = message };

    private static object Customer(Member m) =>
        new { m.OrganizationId, m.OrganizationName, m.MemberId, m.FirstName, m.LastName };

    private static Member Find(string memberId) => Members.FirstOrDefault(m => m.MemberId == memberId);

    private static object GetBalance(JsonObject body)
    {
        lock (Lock)
        {
            var member = Find((string)body["Request"]?["SearchString"]);
            if (member == null)
                return new { Result = Result("1", "Member not found") };
            return new
            {
                Result = Result("0", "OK"),
                Customer = Customer(member),
                Items = member.Benefits.Select(b => new
                {
                    b.OrganizationId, b.BusinessName, b.FullBarCode, b.PosBarcode,
                    Quantity = b.Quantity.ToString(), b.Name, member.MemberId
                })
            };
        }
    }

    private static object UseBenefits(JsonObject body)
    {
        lock (Lock)
        {
            var member = Find((string)body["Customer"]?["MemberId"]);
            if (member == null)
                return new { Result = Result("1", "Member not found") };
            var items = new List<(Benefit Benefit, int Quantity)>();
            foreach (var item in body["Items"]?.AsArray() ?? new JsonArray())
            {
                var benefit = member.Benefits.FirstOrDefault(b => b.FullBarCode == (string)item["FullBarCode"]);
                var quantity = (int)item["Quantity"];
                // All or nothing: one item that is unknown or asks for more than is left refuses the use.
                if (benefit == null || quantity <= 0 || quantity > benefit.Quantity - items.Where(i => i.Benefit == benefit).Sum(i => i.Quantity))
                    return new { Result = Result("2", "Not enough balance"), Customer = Customer(member) };
                items.Add((benefit, quantity));
            }
            if (items.Count == 0)
                return new { Result = Result("2", "No items"), Customer = Customer(member) };
            foreach (var (benefit, quantity) in items)
                benefit.Quantity -= quantity;
            var confirmation = (++_LastConfirmation).ToString();
            Uses[confirmation] = new Use(member, items);
            return new
            {
                Result = Result("0", "OK"),
                Customer = Customer(member),
                DtsConfirmationNumber = confirmation,
                ConfirmationOrganizationId = member.OrganizationId,
                Items = items.Select(i => new
                {
                    i.Benefit.OrganizationId, i.Benefit.FullBarCode, i.Benefit.PosBarcode,
                    i.Quantity, i.Benefit.Name, member.MemberId
                })
            };
        }
    }

    private static object Cancel(JsonObject body)
    {
        lock (Lock)
        {
            var confirmation = (string)body["DtsConfirmationNumber"] ?? "";
            if (!Uses.TryGetValue(confirmation, out var use) || use.Cancelled)
                return new { Result = Result("3", "Unknown or cancelled confirmation"), DtsConfirmationNumber = confirmation };
            foreach (var (benefit, quantity) in use.Items)
                benefit.Quantity += quantity;
            use.Cancelled = true;
            return new
            {
                Result = Result("0", "OK"),
                Customer = Customer(use.Member),
                DtsConfirmationNumber = confirmation,
                ConfirmationOrganizationId = use.Member.OrganizationId
            };
        }
    }
}
