// Stands in for the game server, the analytics server and the Facebook profile-picture host.
using System.Text.Json;
using System.Xml.Linq;

// Serves game requests from gameinfo.xml held in memory: a friend bonus pays 50 only while that
// friend's waiting is 0, then sets it to -1; send requests go to Sent; unknown ptypes get 400.
StandInServer.Build(args).Run();

public static class StandInServer
{
    public static List<string> Sent = new();
    static XDocument data;
    static readonly byte[] Gif = Convert.FromHexString("47494638396101000100800000FFFFFF0000002C00000000010001000002024401003B");

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://localhost:8090");
        var app = builder.Build();
        data = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "gameinfo.xml"));
        Sent.Clear();
        app.MapPost("/api.php", Api);
        app.MapPost("/analytics/data.php", async (HttpRequest r) =>
        {
            var f = await r.ReadFormAsync();
            File.AppendAllText(Environment.GetEnvironmentVariable("ANALYTICS_LOG") ?? "analytics.log", f["json_encode"] + "\n");
            return "OK";
        });
        app.MapGet("/{uid}/picture", () => Results.File(Gif, "image/gif"));
        return app;
    }

    static async Task<IResult> Api(HttpRequest r)
    {
        var f = await r.ReadFormAsync();
        string p = f["ptype"], uid = f["uid"];
        switch (p)
        {
            case "gameinfo":
                return Xml(data.Declaration + "\n" + data);
            case "collect_friend_bonus":
                string fuid = f["fuid"];
                var w = data.Descendants("PP_FRIENDS").FirstOrDefault(e => (string)e.Element("uid") == fuid)?.Element("waiting");
                bool ok = w?.Value == "0";
                if (ok) w.Value = "-1";
                return Xml($"<SOLITAIRE_Collect_Friend_Bonus><collect_reward>{(ok ? 50 : 0)}</collect_reward></SOLITAIRE_Collect_Friend_Bonus>");
            case "action_item_send": case "action_booster_send": case "action_key_send": case "action_key_request": case "invite":
                var to = JsonDocument.Parse(f["data"].ToString()).RootElement.GetProperty("to").EnumerateArray().Select(e => e.ToString());
                Sent.Add(p == "invite" ? $"{p} {uid} -> {string.Join(",", to)}" : $"{p} {f["type"]} {uid} -> {string.Join(",", to)}");
                return Xml("<result>success</result>");
            default:
                return Results.StatusCode(400);
        }
    }

    static IResult Xml(string s) => Results.Text(s, "text/xml");
}
