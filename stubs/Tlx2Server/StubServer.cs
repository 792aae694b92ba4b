// Tlx2Server core: the in-memory store (seeded from seed.json), sessions and sign-in, the bearer-token
// gate, small JSON helpers and MapCrud, the one generic way to expose a store collection for
// administration (list, create, update, close).
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;

namespace Tlx2Server;

/// <summary>A signed-in operator, with the call being served and the telegram being drafted.</summary>
public sealed class Session
{
    public required JsonObject Op;
    public JsonObject? Call;
    public JsonObject? Draft;
}

/// <summary>All data of one server instance: a JsonObject whose properties are arrays of rows.</summary>
public sealed class Store
{
    public readonly JsonObject Db;
    public readonly Dictionary<string, Session> Sessions = new();
    public readonly SemaphoreSlim Gate = new(1, 1);
    public int Serial, Channel, ChunkId;

    public Store(string seedPath)
    {
        Db = JsonNode.Parse(File.ReadAllText(seedPath))!.AsObject();
        var now = J.Now();
        foreach (var (_, v) in Db)
            foreach (var r in (v as JsonArray ?? []).OfType<JsonObject>())
            {
                r.TryAdd("created", now);
                r.TryAdd("changed", now);
                r.TryAdd("closed", null);
            }
    }

    public JsonArray Rows(string coll)
    {
        if (Db[coll] is not JsonArray a) Db[coll] = a = new JsonArray();
        return a;
    }
    public IEnumerable<JsonObject> All(string coll) => Rows(coll).OfType<JsonObject>();
    public IEnumerable<JsonObject> Open(string coll) => All(coll).Where(r => r["closed"] is null);
    public JsonObject? Find(string coll, int? id) => id is null ? null : All(coll).FirstOrDefault(r => J.I(r["id"]) == id);
    public int NextId(string coll) => All(coll).Select(r => J.I(r["id"]) ?? 0).DefaultIfEmpty(0).Max() + 1;

    /// <summary>
    /// Rows of a collection filtered by the query: closed rows only with all=true; every other
    /// query key that names a field filters on it (case-insensitive; for text fields exact matches
    /// win, else rows starting with the value). Empty values and size/page are ignored.
    /// </summary>
    public IEnumerable<JsonObject> Query(string coll, IQueryCollection q)
    {
        var all = string.Equals(q["all"], "true", StringComparison.OrdinalIgnoreCase);
        var rows = All(coll).Where(r => all || r["closed"] is null).ToList();
        foreach (var (k, v) in q)
        {
            string val = v.ToString();
            if (k is "all" or "size" or "page" || val == "" || !rows.Any(r => J.Get(r, k) is not null)) continue;
            var exact = rows.Where(r => string.Equals(J.S(J.Get(r, k)), val, StringComparison.OrdinalIgnoreCase)).ToList();
            rows = exact.Count > 0 ? exact : rows.Where(r => J.Get(r, k) is JsonValue jv && jv.TryGetValue(out string? s)
                && s.StartsWith(val, StringComparison.OrdinalIgnoreCase)).ToList();
        }
        return rows;
    }
}

/// <summary>Small helpers for reading and writing JsonNode values.</summary>
public static class J
{
    public static string Now() => DateTime.Now.ToString("s");
    public static JsonNode? C(JsonNode? n) => n?.DeepClone();
    public static JsonObject Clone(JsonObject r) => r.DeepClone().AsObject();
    public static JsonNode? Get(JsonObject r, string k) =>
        r.TryGetPropertyValue(k, out var v) ? v : r.FirstOrDefault(p => p.Key.Equals(k, StringComparison.OrdinalIgnoreCase)).Value;
    public static string? S(JsonNode? n) =>
        n is JsonValue v && v.TryGetValue(out string? s) ? s : n?.ToJsonString();
    public static int? I(JsonNode? n) =>
        n is JsonValue v && (v.TryGetValue(out int i) || (v.TryGetValue(out string? s) && int.TryParse(s, out i))) ? i : null;
    public static decimal D(JsonNode? n) =>
        n is JsonValue v && (v.TryGetValue(out decimal d) || (v.TryGetValue(out string? s) && decimal.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, out d))) ? d : 0m;
    public static bool B(JsonNode? n) => n is JsonValue v && (v.TryGetValue(out bool b) ? b : I(n) is > 0);
    public static DateTime? T(JsonNode? n) => DateTime.TryParse(S(n), out var t) ? t : null;
    public static string? Digits(string? s) => string.IsNullOrEmpty(s) || !s.Any(char.IsDigit) ? null : new string(s.Where(char.IsDigit).ToArray());
    public static IResult Ok(JsonNode? n) => Results.Json(n);
    public static IResult Err(int code, string msg) => Results.Json(new JsonObject { ["error"] = msg }, statusCode: code);
    public static Session Ses(HttpContext c) => (Session)c.Items["session"]!;
    public static async Task<JsonObject?> Body(HttpContext c)
    {
        try { return await JsonNode.ParseAsync(c.Request.Body) as JsonObject; }
        catch (Exception) { return null; }
    }
    /// <summary>Marks a row as written now by the signed-in operator.</summary>
    public static void Stamp(JsonObject r, HttpContext c)
    {
        int id = I(Ses(c).Op["id"]) ?? 0;
        r["changed"] = Now();
        r["operatorId"] = id;
        r["operator"] = id;
    }
}

public static class StubServer
{
    public static WebApplication Create(string[] args)
    {
        var b = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        if (!args.Any(a => a.StartsWith("--urls"))) b.WebHost.UseUrls("http://127.0.0.1:5080");
        b.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
        b.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping);
        var store = new Store(b.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
        b.Services.AddSingleton(store);
        var app = b.Build();

        // One request at a time (the store is plain JSON nodes); every path but authenticate needs a token.
        app.Use(async (c, next) =>
        {
            await store.Gate.WaitAsync();
            try
            {
                if (!c.Request.Path.Value!.TrimEnd('/').Equals("/authenticate", StringComparison.OrdinalIgnoreCase))
                {
                    var h = c.Request.Headers.Authorization.ToString();
                    if (!h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) || !store.Sessions.TryGetValue(h[7..].Trim(), out var ses))
                    {
                        c.Response.StatusCode = 401;
                        return;
                    }
                    c.Items["session"] = ses;
                }
                await next();
            }
            finally { store.Gate.Release(); }
        });

        app.MapPost("/authenticate", async (HttpContext c) =>
        {
            var body = await J.Body(c);
            var op = store.Open("operators").FirstOrDefault(o => body is not null && J.S(o["login"]) == J.S(body["username"])
                && J.S(o["password"]) == J.S(body["password"]));
            if (op is null) return J.Err(401, "Неверное имя пользователя или пароль");
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
            store.Sessions[token] = new Session { Op = op };
            return J.Ok(new JsonObject { ["token"] = token });
        });

        Reference.Map(app, store);
        Calls.Map(app, store);
        Messages.Map(app, store);
        Media.Map(app, store);
        Archive.Map(app, store);
        Admin.Map(app, store);
        return app;
    }

    /// <summary>
    /// Exposes store collection <paramref name="coll"/> at <paramref name="path"/> for administration:
    /// GET path lists rows (closed ones only with all=true; other query keys filter by field),
    /// POST path creates a row from the JSON body (new id, created/changed now, operator, closed null),
    /// PUT path/{id} updates the given fields (send "closed": null to restore a row),
    /// DELETE path/{id} closes the row. Every reply passes the row through <paramref name="view"/>
    /// (default: the row as stored). Seed rows go into seed.json under the collection's name; a
    /// collection missing from the seed simply starts empty.
    /// Example: <c>app.MapCrud("ref/payPhones", "payPhones");</c>
    /// </summary>
    public static void MapCrud(this WebApplication app, string path, string coll, Func<JsonObject, JsonNode?>? view = null)
    {
        var s = app.Services.GetRequiredService<Store>();
        view ??= J.Clone;
        path = "/" + path.Trim('/');
        app.MapGet(path, (HttpRequest q) => J.Ok(new JsonArray(s.Query(coll, q.Query).Select(view).ToArray())));
        app.MapPost(path, async (HttpContext c) =>
        {
            if (await J.Body(c) is not { } row) return J.Err(400, "Ожидается JSON-объект");
            row["id"] = s.NextId(coll);
            row["created"] = J.Now();
            row["closed"] = null;
            J.Stamp(row, c);
            s.Rows(coll).Add(row);
            return J.Ok(view(row));
        });
        app.MapPut(path + "/{id:int}", async (int id, HttpContext c) =>
        {
            if (s.Find(coll, id) is not { } row) return J.Err(404, $"Нет записи {id}");
            if (await J.Body(c) is not { } body) return J.Err(400, "Ожидается JSON-объект");
            foreach (var (k, v) in body)
                if (k != "id") row[k] = J.C(v);
            J.Stamp(row, c);
            return J.Ok(view(row));
        });
        app.MapDelete(path + "/{id:int}", (int id, HttpContext c) =>
        {
            if (s.Find(coll, id) is not { } row) return J.Err(404, $"Нет записи {id}");
            row["closed"] = J.Now();
            J.Stamp(row, c);
            return J.Ok(view(row));
        });
    }
}
