// 代役サービス: ここでは使えない Twitter の API (/twitter/...)、Mastodon のインスタンス (/api/v1/...、/oauth/...)、
// お絵かき掲示板 (PPP / TEGAKI、/board/NAME/...) の代わりに https://localhost:5443 で応える。
// stubs/standins.sh が証明書と掲示板のパスワード (--Boards:NAME=PASSWORD) を渡して起動する。
// 決まった答えは持たない: ID は数え上げ、送られた文字はメモリに、画像は uploads フォルダに残し、
// 知らないトークン・違う PIN・コード・パスワードは断る。OAuth 1.0a の署名は確かめない。
using System.Globalization;
using System.Net;
using System.Security.Cryptography;

// Handlers for all three services share the counters and tables below under gate. Unlike Twitter
// and Mastodon, nothing asks a user to sign in or approve: each authorize page shows its PIN or
// code at once, and replies carry only the fields these handlers fill, far fewer than the real
// APIs return.
var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

// 16x16 の単色アイコン (PNG と JPEG)
var iconPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQAQMAAAAlPW0iAAAAA1BMVEU6e9W09Nv6AAAADElEQVQI12NgIA0AAAAwAAHHqoWOAAAAAElFTkSuQmCC");
var iconJpg = Convert.FromBase64String("/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABALDA4MChAODQ4SERATGCgaGBYWGDEjJR0oOjM9PDkzODdASFxOQERXRTc4UG1RV19iZ2hnPk1xeXBkeFxlZ2P/2wBDARESEhgVGC8aGi9jQjhCY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2P/wAARCAAQABADASIAAhEBAxEB/8QAFQABAQAAAAAAAAAAAAAAAAAAAAP/xAAUEAEAAAAAAAAAAAAAAAAAAAAA/8QAFAEBAAAAAAAAAAAAAAAAAAAABf/EABQRAQAAAAAAAAAAAAAAAAAAAAD/2gAMAwEAAhEDEQA/AIAGhj//2Q==");

var uploads = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "uploads")).FullName;
var boards = app.Configuration.GetSection("Boards").GetChildren().ToDictionary(c => c.Key, c => c.Value);

// 状態はすべてメモリに置き、gate でまとめて排他する
var gate = new object();
// 利用者の ID は Twitter と Mastodon で通しで数える (本物と同じく、別のサービスの ID が重ならない)
int userCount = 0, twStatusCount = 0, mAppCount = 0, mMediaCount = 0, entryCount = 0;
// Mastodon のステータス ID は本物と同じく int に収まらない大きさから数える
long mStatusCount = 110_000_000_000_000_000;
var twRequests = new Dictionary<string, (string Secret, string Pin)>();
var twTokens = new Dictionary<string, int>();
var twStatuses = new Dictionary<long, object>();
var mApps = new Dictionary<string, (string Secret, string Redirect, string Scopes)>();
var mCodes = new Dictionary<string, (string ClientId, int AccountId, string Scope)>();
var mTokens = new Dictionary<string, int>();
var mAccounts = new Dictionary<int, string>();
var mFollows = new HashSet<(int, int)>();
var mMedia = new Dictionary<int, string>();
var mStatuses = new Dictionary<long, MStatus>();
object mLast = null;
var entries = new Dictionary<(string, int), (string Text, string DeleteKey, string File, long Length)>();

string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
string Root(HttpRequest r) => "https://" + r.Host;
IResult Html(string body) => Results.Content("<!DOCTYPE html><html><head><meta charset=\"utf-8\"></head><body>" + body + "</body></html>", "text/html; charset=utf-8");
async Task<IFormCollection> Form(HttpRequest r) => r.HasFormContentType ? await r.ReadFormAsync() : FormCollection.Empty;
async Task<string> Save(IFormFile file, string prefix)
{
    var name = prefix + "-" + Path.GetFileName(file.FileName.Replace('\\', '/'));
    using (var s = File.Create(Path.Combine(uploads, name)))
    {
        await file.CopyToAsync(s);
    }
    return name;
}

// ---- Twitter ----
// oauth_token はクエリか "Authorization: OAuth k=v,k=v" ヘッダ (値はパーセントエンコード、引用符は任意) から読む
int? TwUser(HttpRequest r)
{
    string token = r.Query["oauth_token"];
    var header = r.Headers.Authorization.ToString();
    if (string.IsNullOrEmpty(token) && header.StartsWith("OAuth "))
    {
        token = header.Substring(6).Split(',').Select(kv => kv.Trim().Split('=', 2))
            .Where(kv => kv.Length == 2 && kv[0] == "oauth_token").Select(kv => Uri.UnescapeDataString(kv[1].Trim('"'))).FirstOrDefault();
    }
    lock (gate)
    {
        return token != null && twTokens.TryGetValue(token, out var id) ? id : null;
    }
}
IResult TwRefused() => Results.Json(new { errors = new[] { new { code = 89, message = "Invalid or expired token." } } }, statusCode: 401);
object TwUserJson(HttpRequest r, int id) => new { id, id_str = id.ToString(), screen_name = "user" + id, name = "User " + id, profile_image_url = Root(r) + "/icon.png" };

var tw = app.MapGroup("/twitter");
tw.MapGet("/oauth/request_token", () =>
{
    var token = NewToken();
    var secret = NewToken();
    lock (gate)
    {
        twRequests[token] = (secret, RandomNumberGenerator.GetInt32(1000000, 10000000).ToString());
    }
    return Results.Text("oauth_token=" + token + "&oauth_token_secret=" + secret);
});
tw.MapGet("/oauth/authorize", (string oauth_token) =>
{
    lock (gate)
    {
        return twRequests.TryGetValue(oauth_token, out var req)
            ? Html("<p>このアプリを認証しました。次の PIN を入力してください。</p><code id=\"pin\">" + req.Pin + "</code>")
            : Results.Unauthorized();
    }
});
tw.MapGet("/oauth/access_token", (string oauth_token, string oauth_verifier) =>
{
    lock (gate)
    {
        if (!twRequests.TryGetValue(oauth_token, out var req) || req.Pin != oauth_verifier)
        {
            return Results.Unauthorized();
        }
        twRequests.Remove(oauth_token);
        var id = ++userCount;
        var token = id + "-" + NewToken();
        twTokens[token] = id;
        // Twitter's access_token reply also carries user_id and screen_name; this one gives only
        // the token and a secret, and that secret is never stored or checked.
        return Results.Text("oauth_token=" + token + "&oauth_token_secret=" + NewToken());
    }
});
tw.MapGet("/1.1/account/verify_credentials.json", (HttpRequest r) =>
{
    var user = TwUser(r);
    return user == null ? TwRefused() : Results.Json(TwUserJson(r, user.Value));
});
tw.MapPost("/1.1/statuses/update_with_media.json", async (HttpRequest r) =>
{
    var user = TwUser(r);
    if (user == null)
    {
        return TwRefused();
    }
    var form = await Form(r);
    var media = form.Files["media[]"];
    if (media == null)
    {
        return Results.Json(new { errors = new[] { new { code = 44, message = "media[] がありません。" } } }, statusCode: 400);
    }
    long id;
    lock (gate)
    {
        id = ++twStatusCount;
    }
    var file = await Save(media, "twitter-" + id);
    long? reply = long.TryParse(form["in_reply_to_status_id"], out var rid) ? rid : null;
    bool? sensitive = bool.TryParse(form["possibly_sensitive"], out var ps) ? ps : null;
    lock (gate)
    {
        twStatuses[id] = new { id, text = form["status"].ToString(), in_reply_to_status_id = reply, possibly_sensitive = sensitive, fileName = file, length = media.Length };
    }
    return Results.Json(new
    {
        id,
        id_str = id.ToString(),
        text = form["status"].ToString(),
        created_at = DateTime.UtcNow.ToString("ddd MMM dd HH':'mm':'ss '+0000' yyyy", CultureInfo.InvariantCulture),
        in_reply_to_status_id = reply,
        possibly_sensitive = sensitive,
        user = TwUserJson(r, user.Value),
    });
});
tw.MapGet("/_received/statuses/{id:long}", (long id) =>
{
    lock (gate)
    {
        return twStatuses.TryGetValue(id, out var s) ? Results.Json(s) : Results.NotFound();
    }
});

// ---- Mastodon ----
// 最後に受けたリクエストをテストのために残す
app.Use(async (ctx, next) =>
{
    var r = ctx.Request;
    if (r.Path.StartsWithSegments("/api") || r.Path.StartsWithSegments("/oauth"))
    {
        var form = await Form(r);
        var last = new
        {
            method = r.Method,
            path = r.Path.Value,
            query = r.Query.ToDictionary(q => q.Key, q => q.Value.ToArray()),
            authorization = r.Headers.Authorization.ToString(),
            form = form.ToDictionary(f => f.Key, f => f.Value.ToArray()),
            files = form.Files.Select(f => new { name = f.Name, fileName = f.FileName, length = f.Length }).ToArray(),
        };
        lock (gate)
        {
            mLast = last;
        }
    }
    await next();
});

int? Bearer(HttpRequest r)
{
    var header = r.Headers.Authorization.ToString();
    lock (gate)
    {
        return header.StartsWith("Bearer ") && mTokens.TryGetValue(header.Substring(7), out var id) ? id : null;
    }
}
IResult Refused() => Results.Json(new { error = "The access token is invalid" }, statusCode: 401);
IResult NotFound() => Results.Json(new { error = "Record not found" }, statusCode: 404);
object Account(HttpRequest r, int id) => new { id = id.ToString(), username = mAccounts[id].Split('@')[0], acct = mAccounts[id], display_name = "User " + id, avatar = Root(r) + "/icon.png" };
// The media type is always image; Mastodon reports gifv, video or audio by the file and adds
// preview_url and meta.
object Media(HttpRequest r, int id) => new { id = id.ToString(), type = "image", url = Root(r) + "/uploads/" + mMedia[id] };
object StatusJson(HttpRequest r, MStatus s) => new
{
    id = s.Id.ToString(),
    url = Root(r) + "/@" + mAccounts[s.AccountId] + "/" + s.Id,
    content = "<p>" + WebUtility.HtmlEncode(s.Text) + "</p>",
    visibility = s.Visibility,
    sensitive = s.Sensitive,
    spoiler_text = s.SpoilerText,
    in_reply_to_id = s.InReplyToId,
    media_attachments = s.MediaIds.Select(m => Media(r, m)).ToArray(),
    account = Account(r, s.AccountId),
    reblogged = s.Reblogged,
    favourited = s.Favourited,
    pinned = s.Pinned,
    muted = s.Muted,
};

app.MapPost("/api/v1/apps", async (HttpRequest r) =>
{
    var form = await Form(r);
    lock (gate)
    {
        var id = ++mAppCount;
        var clientId = NewToken();
        var secret = NewToken();
        mApps[clientId] = (secret, form["redirect_uris"].ToString(), form["scopes"].ToString());
        return Results.Json(new { id = id.ToString(), client_id = clientId, client_secret = secret, redirect_uri = form["redirect_uris"].ToString() });
    }
});
app.MapGet("/oauth/authorize", (string client_id, string redirect_uri, string scope = null) =>
{
    lock (gate)
    {
        if (!mApps.TryGetValue(client_id, out var a) || a.Redirect != redirect_uri)
        {
            return Results.Json(new { error = "invalid_client" }, statusCode: 401);
        }
        // Each visit to this page makes a fresh account, so one app authorized twice gets two
        // users; real Mastodon authorizes the signed-in user.
        var id = ++userCount;
        mAccounts[id] = "user" + id;
        var code = NewToken();
        mCodes[code] = (client_id, id, scope ?? a.Scopes);
        return Html("<p>次の認証コードをアプリに入力してください。</p><code id=\"code\">" + code + "</code>");
    }
});
app.MapPost("/oauth/token", async (HttpRequest r) =>
{
    var form = await Form(r);
    string clientId = form["client_id"], code = form["code"];
    lock (gate)
    {
        if (clientId == null || !mApps.TryGetValue(clientId, out var a) || a.Secret != form["client_secret"])
        {
            return Results.Json(new { error = "invalid_client" }, statusCode: 401);
        }
        // Only the authorization_code grant is taken; Mastodon also serves client_credentials,
        // which fails here with invalid_grant.
        if (code == null || form["grant_type"] != "authorization_code" || !mCodes.TryGetValue(code, out var c) || c.ClientId != clientId || a.Redirect != form["redirect_uri"])
        {
            return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
        }
        mCodes.Remove(code);
        var token = NewToken();
        mTokens[token] = c.AccountId;
        return Results.Json(new { access_token = token, token_type = "Bearer", scope = c.Scope, created_at = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
    }
});
app.MapGet("/api/v1/accounts/verify_credentials", (HttpRequest r) =>
{
    var me = Bearer(r);
    lock (gate)
    {
        return me == null ? Refused() : Results.Json(Account(r, me.Value));
    }
});
app.MapPost("/api/v1/media", async (HttpRequest r) =>
{
    var me = Bearer(r);
    var file = (await Form(r)).Files["file"];
    if (me == null || file == null)
    {
        return me == null ? Refused() : Results.Json(new { error = "file がありません。" }, statusCode: 422);
    }
    int id;
    lock (gate)
    {
        id = ++mMediaCount;
    }
    var name = await Save(file, "mastodon-" + id);
    lock (gate)
    {
        mMedia[id] = name;
        return Results.Json(Media(r, id));
    }
});
app.MapPost("/api/v1/statuses", async (HttpRequest r) =>
{
    var me = Bearer(r);
    if (me == null)
    {
        return Refused();
    }
    var form = await Form(r);
    lock (gate)
    {
        var mediaIds = form["media_ids[]"].Select(m => int.TryParse(m, out var i) ? i : 0).ToArray();
        if (mediaIds.Any(m => !mMedia.ContainsKey(m)))
        {
            return Results.Json(new { error = "media_ids が違います。" }, statusCode: 422);
        }
        // A status with neither text nor media is accepted here, though Mastodon rejects it with
        // 422.
        var s = new MStatus
        {
            Id = ++mStatusCount,
            AccountId = me.Value,
            Text = form["status"].ToString(),
            Visibility = string.IsNullOrEmpty(form["visibility"]) ? "public" : form["visibility"].ToString(),
            Sensitive = bool.TryParse(form["sensitive"], out var b) && b,
            SpoilerText = form["spoiler_text"].ToString(),
            InReplyToId = string.IsNullOrEmpty(form["in_reply_to_id"]) ? null : form["in_reply_to_id"].ToString(),
            MediaIds = mediaIds,
        };
        mStatuses[s.Id] = s;
        return Results.Json(StatusJson(r, s));
    }
});
app.MapDelete("/api/v1/statuses/{id:long}", (HttpRequest r, long id) =>
{
    var me = Bearer(r);
    lock (gate)
    {
        if (me == null)
        {
            return Refused();
        }
        // Answers {} on success, where Mastodon returns the deleted status with its source text.
        return mStatuses.TryGetValue(id, out var s) && s.AccountId == me && mStatuses.Remove(id) ? Results.Json(new { }) : NotFound();
    }
});
app.MapPost("/api/v1/statuses/{id:long}/{action}", (HttpRequest r, long id, string action) =>
{
    var me = Bearer(r);
    lock (gate)
    {
        if (me == null)
        {
            return Refused();
        }
        if (!mStatuses.TryGetValue(id, out var s))
        {
            return NotFound();
        }
        switch (action)
        {
            // Reblog just flags and returns the original; Mastodon makes a new reblog status
            // wrapping it. Pinning others' statuses also succeeds here, which Mastodon refuses.
            case "reblog": s.Reblogged = true; break;
            case "unreblog": s.Reblogged = false; break;
            case "favourite": s.Favourited = true; break;
            case "unfavourite": s.Favourited = false; break;
            case "pin": s.Pinned = true; break;
            case "unpin": s.Pinned = false; break;
            case "mute": s.Muted = true; break;
            case "unmute": s.Muted = false; break;
            default: return NotFound();
        }
        return Results.Json(StatusJson(r, s));
    }
});
// 自分と、フォローしたアカウントのステータスを新しい順に
app.MapGet("/api/v1/timelines/home", (HttpRequest r, long? max_id, long? since_id, int? limit) =>
{
    var me = Bearer(r);
    lock (gate)
    {
        // No Link header is sent, so clients page only by passing max_id or since_id themselves;
        // Mastodon adds next and prev links.
        return me == null ? Refused() : Results.Json(mStatuses.Values
            .Where(s => (s.AccountId == me || mFollows.Contains((me.Value, s.AccountId))) && s.Id < (max_id ?? long.MaxValue) && s.Id > (since_id ?? 0))
            .OrderByDescending(s => s.Id).Take(Math.Clamp(limit ?? 20, 1, 40)).Select(s => StatusJson(r, s)).ToArray());
    }
});
// uri は "user2"・"user2@localhost:5443" のようなアカウント名。知らない名前はリモートのアカウントとして数え上げる
app.MapPost("/api/v1/follows", async (HttpRequest r) =>
{
    var me = Bearer(r);
    string uri = (await Form(r))["uri"];
    lock (gate)
    {
        if (me == null || string.IsNullOrEmpty(uri))
        {
            return me == null ? Refused() : NotFound();
        }
        var acct = uri.TrimStart('@');
        acct = acct.EndsWith("@" + r.Host) ? acct.Substring(0, acct.Length - r.Host.Value.Length - 1) : acct;
        var id = mAccounts.FirstOrDefault(a => a.Value == acct).Key;
        if (id == 0)
        {
            id = ++userCount;
            mAccounts[id] = acct;
        }
        mFollows.Add((me.Value, id));
        return Results.Json(Account(r, id));
    }
});
app.MapGet("/api/v1/streaming/user", async (HttpContext ctx, IHostApplicationLifetime life) =>
{
    if (Bearer(ctx.Request) == null)
    {
        ctx.Response.StatusCode = 401;
        return;
    }
    ctx.Response.ContentType = "text/event-stream";
    // After this line the stream stays silent until the client leaves or the app stops; Mastodon's
    // stream sends heartbeats and update, notification and delete events.
    await ctx.Response.WriteAsync(":)\n");
    await ctx.Response.Body.FlushAsync();
    using var stop = CancellationTokenSource.CreateLinkedTokenSource(ctx.RequestAborted, life.ApplicationStopping);
    await Task.Delay(Timeout.Infinite, stop.Token).ContinueWith(t => { });
});
app.MapGet("/_received/last", () =>
{
    lock (gate)
    {
        return Results.Json(mLast);
    }
});

// ---- お絵かき掲示板 ----
var board = app.MapGroup("/board/{name}");
board.MapPost("/post", async (HttpRequest r, string name) =>
{
    if (!boards.TryGetValue(name, out var password))
    {
        return Results.NotFound();
    }
    var form = await Form(r);
    if (form["password"] != password)
    {
        return Results.Text("パスワードが違います。", statusCode: 403);
    }
    var image = form.Files["image"];
    if (image == null)
    {
        return Results.Text("画像がありません。", statusCode: 400);
    }
    int id;
    lock (gate)
    {
        id = ++entryCount;
    }
    var file = await Save(image, "board-" + name + "-" + id);
    lock (gate)
    {
        entries[(name, id)] = (form["text"].ToString(), form["deletekey"].ToString(), file, image.Length);
    }
    return Results.Text(Root(r) + "/board/" + name + "/entries/" + id);
});
board.MapGet("/entries/{id:int}", (string name, int id) =>
{
    lock (gate)
    {
        return entries.TryGetValue((name, id), out var e)
            ? Html("<p>" + WebUtility.HtmlEncode(e.Text) + "</p><img src=\"/board/" + name + "/entries/" + id + "/image\">")
            : Results.NotFound();
    }
});
board.MapGet("/entries/{id:int}/image", (string name, int id) =>
{
    lock (gate)
    {
        return entries.TryGetValue((name, id), out var e) ? Results.File(Path.Combine(uploads, e.File), "image/png") : Results.NotFound();
    }
});
board.MapGet("/images/usericon.jpg", (string name) => boards.ContainsKey(name) ? Results.Bytes(iconJpg, "image/jpeg") : Results.NotFound());
board.MapGet("/_received/{id:int}", (string name, int id) =>
{
    lock (gate)
    {
        return entries.TryGetValue((name, id), out var e)
            ? Results.Json(new { text = e.Text, deletekey = e.DeleteKey, fileName = e.File, length = e.Length })
            : Results.NotFound();
    }
});

app.MapGet("/icon.png", () => Results.Bytes(iconPng, "image/png"));

app.Run();

class MStatus
{
    public long Id;
    public int AccountId;
    public string Text, Visibility, SpoilerText, InReplyToId;
    public int[] MediaIds;
    public bool Sensitive, Reblogged, Favourited, Pinned, Muted;
}
