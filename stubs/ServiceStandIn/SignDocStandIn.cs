// Stand-in for the document-signing service that Ez2Sign and the ToSign controllers call, under
// /sign/: login with a bearer token, clients found or created, PDF upload, tasks from an uploaded PDF
// or a template, templates and profile. Replies are the ResponseModel envelope (Status "success" or
// "failed", Message, ResponseObject). State is in memory, from a seed of one account with one template;
// the tasks are kept with their signature positions so that a run can see what was sent.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ServiceStandIn;

public static class SignDocStandIn
{
    public record Account(string Email, string Password, string CompanyName, string UserId, string UserName, string Address);

    public static readonly Account Seed = new("desk@spa.example", "Spa-2027", "Spa Hotel", "u-100", "Front desk", "1 Sea Road");
    public static readonly List<JsonObject> Clients = new();
    public static readonly List<JsonObject> Tasks = new();

    private static readonly JsonSerializerOptions Pascal = new();
    private static readonly HashSet<string> Tokens = new();
    private static readonly Dictionary<string, byte[]> Pdfs = new();
    private static readonly object Lock = new();
    private static int _LastClientId;
    private static readonly JsonArray Templates = new()
    {
        new JsonObject
        {
            ["Id"] = 31, ["Name"] = "Registration card", ["CompanyName"] = Seed.CompanyName,
            ["SignaturePositions"] = new JsonArray(new JsonObject { ["X"] = 380, ["Y"] = 760, ["Width"] = 150, ["Height"] = 15, ["Page"] = 1, ["SignaturePositionTypeId"] = 1 }),
            ["APIResponse"] = new JsonArray("SUCCESS")
        }
    };

    public static void Map(WebApplication app)
    {
        app.MapPost("/sign/Account/LoginApi", (JsonObject login) =>
        {
            if ((string)login["Email"] != Seed.Email || (string)login["Password"] != Seed.Password)
                return Reply("failed", "Wrong email or password", null);
            var token = Guid.NewGuid().ToString("N");
            lock (Lock)
            {
                Tokens.Add(token);
            }
            return Reply("success", "", new JsonObject { ["Email"] = Seed.Email, ["access_token"] = token });
        });

        var api = app.MapGroup("/sign").AddEndpointFilter(async (context, next) =>
        {
            var header = context.HttpContext.Request.Headers.Authorization.ToString();
            lock (Lock)
            {
                if (!header.StartsWith("Bearer ") || !Tokens.Contains(header["Bearer ".Length..]))
                    return Reply("failed", "Unauthorized", null, 401);
            }
            return await next(context);
        });

        api.MapPost("/Clients/GetByParams", (JsonObject client) =>
        {
            var emails = Split(client["Emails"]);
            var phones = Split(client["Phones"]);
            lock (Lock)
            {
                var found = Clients.Where(c => Split(c["Emails"]).Overlaps(emails) || Split(c["Phones"]).Overlaps(phones)).ToList();
                if (found.Count == 0)
                    return Reply("failed", null, null);
                return Reply("success", "", new JsonArray(found.Select(c => c.DeepClone()).ToArray()));
            }
        });

        api.MapPost("/Clients/Create", (JsonObject client) =>
        {
            lock (Lock)
            {
                client["Id"] = ++_LastClientId;
                client["UserId"] = Seed.UserId;
                Clients.Add(client);
                return Reply("success", "", client.DeepClone());
            }
        });

        api.MapPost("/Tasks/UploadFileForTask", async (HttpRequest request) =>
        {
            var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["fileUpload"] : null;
            var bytes = new MemoryStream();
            if (file != null)
                await file.CopyToAsync(bytes);
            if (!bytes.ToArray().AsSpan().StartsWith("%PDF-"u8))
                return Reply("failed", "Not a PDF", new JsonObject());
            var guid = Guid.NewGuid().ToString();
            lock (Lock)
            {
                Pdfs[guid] = bytes.ToArray();
            }
            return Reply("success", "", new JsonObject { ["PdfGuid"] = guid });
        });

        api.MapPost("/Tasks/CreateTaskWithFileOption", (JsonObject task) =>
            CreateTask(task, () => Pdfs.ContainsKey((string)task["PdfGuid"] ?? "")));

        api.MapPost("/Tasks/CreateTask", (JsonObject task) => CreateTask(task, () =>
        {
            var template = Templates.FirstOrDefault(t => (int)t["Id"] == (int?)task["TemplateId"]);
            if (template != null && task["SignaturePositions"] == null)
                task["SignaturePositions"] = template["SignaturePositions"].DeepClone();
            return template != null;
        }));

        api.MapGet("/Tasks/GetTemplateByToken", () => Reply("success", "", Templates.DeepClone()));

        api.MapGet("/Users/InfoGet", () => Reply("success", "", new JsonObject
        {
            ["Email"] = Seed.Email, ["CompanyName"] = Seed.CompanyName, ["Address"] = Seed.Address,
            ["LanguageId"] = 1, ["UserName"] = Seed.UserName
        }));
    }

    /// <summary>
    /// Stores a task for a known client whose document (PDF or template) is known; otherwise
    /// answers an empty APIResponse.
    /// </summary>
    private static IResult CreateTask(JsonObject task, Func<bool> documentKnown)
    {
        lock (Lock)
        {
            if (!Clients.Any(c => (int)c["Id"] == (int?)task["ClientId"]) || !documentKnown())
                return Reply("failed", "Unknown client or document", new JsonObject { ["APIResponse"] = new JsonArray() });
            task["TaskGuid"] = Guid.NewGuid().ToString();
            task["APIResponse"] = new JsonArray("SUCCESS");
            Tasks.Add(task);
            return Reply("success", "", task.DeepClone());
        }
    }

    private static HashSet<string> Split(JsonNode value) =>
        ((string)value ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToHashSet();

    private static IResult Reply(string status, string message, JsonNode responseObject, int code = 200) =>
        Results.Json(new { Status = status, Message = message, ResponseObject = responseObject }, Pascal, statusCode: code);
}
