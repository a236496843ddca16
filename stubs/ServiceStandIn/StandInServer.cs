// Stand-in server for the outside services that the library reaches: one ASP.NET Core app on
// http://localhost:8003 (the port EzGoPms names), each service mapped from its own file.
namespace ServiceStandIn;

public static class StandInServer
{
    public const string Address = "http://localhost:8003";

    /// <summary>
    /// Starts the server and returns once it listens; the tests call this in-process.
    /// </summary>
    public static WebApplication Start()
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls(Address);
        builder.Logging.ClearProviders();
        var app = builder.Build();
        PmsStandIn.Map(app);
        DtsStandIn.Map(app);
        CellactStandIn.Map(app);
        IcmegaStandIn.Map(app);
        SpaPlusStandIn.Map(app);
        ZcreditStandIn.Map(app);
        SignDocStandIn.Map(app);
        app.Start();
        return app;
    }
}
