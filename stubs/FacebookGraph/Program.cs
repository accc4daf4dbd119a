// Stand-in for the Facebook Graph API, for this machine only: it answers the two calls that
// Api/ServiceController.DebugFacebook makes (an app access token, then a re-scrape of a page),
// fetching the page itself and reading its og: tags. Start it with --urls and point
// WebConfig:GraphApiUrl at it.
using System.Collections.Concurrent;
using System.Net;
using System.Text.RegularExpressions;

var app = WebApplication.CreateBuilder(args).Build();
var tokens = new ConcurrentDictionary<string, bool>();
var http = new HttpClient();

app.MapGet("/oauth/access_token", (string client_id, string client_secret, string grant_type) =>
{
    if (grant_type != "client_credentials")
        return Results.BadRequest(new { error = new { message = "Unsupported grant_type" } });
    var token = client_id + "|" + client_secret;
    tokens[token] = true;
    return Results.Json(new { access_token = token });
});

app.MapPost("/", async (string id, string scrape, string access_token, ILogger<Program> log) =>
{
    if (access_token == null || !tokens.ContainsKey(access_token))
        return Results.BadRequest(new { error = new { message = "Invalid OAuth access token" } });
    if (scrape != "true")
        return Results.BadRequest(new { error = new { message = "scrape=true is expected" } });
    string html;
    try
    {
        html = await http.GetStringAsync(id);
    }
    catch (Exception e)
    {
        log.LogWarning("Could not scrape {Url}: {Message}", id, e.Message);
        return Results.BadRequest(new { error = new { message = e.Message } });
    }
    string Og(string name)
    {
        var tag = Regex.Match(html, "<meta[^>]+property=\"og:" + name + "\"[^>]*>", RegexOptions.IgnoreCase);
        var content = Regex.Match(tag.Value, "content=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        return content.Success ? WebUtility.HtmlDecode(content.Groups[1].Value) : null;
    }
    var page = new { url = Og("url"), title = Og("title"), description = Og("description"), image = Og("image") };
    log.LogInformation("Scraped {Id}: og:title={Title} og:description={Description} og:image={Image} og:url={Url}",
        id, page.title, page.description, page.image, page.url);
    return Results.Json(page);
});

app.Run();
