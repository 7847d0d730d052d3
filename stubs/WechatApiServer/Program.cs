// Stand-in for the WeChat API server: tokens for the apps set as Apps:<appid>=<secret>, and template sends.
using System.Collections.Concurrent;
using System.Text.Json;

var app = WebApplication.Create(args);
var tokens = new ConcurrentDictionary<string, string>();

app.MapGet("/cgi-bin/token", (string appid, string secret) =>
{
    if (secret == null || secret != app.Configuration[$"Apps:{appid}"])
    {
        return Results.Json(new { errcode = 40125 });
    }

    var token = Guid.NewGuid().ToString("N");
    // Tokens issued here never expire, unlike WeChat's real access tokens, which do.
    tokens[token] = appid;
    return Results.Json(new { access_token = token });
});

app.MapPost("/cgi-bin/message/template/send", (string access_token, JsonElement body) =>
{
    if (!tokens.TryGetValue(access_token ?? "", out var appid))
    {
        return Results.Json(new { errcode = 40001 });
    }

    Console.WriteLine($"{appid} {body}");
    return Results.Json(new { errcode = 0 });
});

app.Run();
