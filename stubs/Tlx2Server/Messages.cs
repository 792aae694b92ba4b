// Tlx2Server messages (telegrams): pricing a draft for the current call, saving it into the payment
// or send queue, moving it between queues and the pocket, sending the operator's queue, and the
// archive. Messages are stored in the "messages" collection in camelCase; replies add the snake_case
// keys TeltaLin reads (tarif_cost, f_send_request, ...) and the nested operator, service, call, state.
using System.Globalization;
using System.Text.Json.Nodes;

namespace Tlx2Server;

public static class Messages
{
    const int Pocket = 1, Prepared = 2, SendQueue = 3, Sent = 4, PaymentQueue = 10;

    static readonly (string Camel, string Snake)[] Aliases =
    [
        ("operatorId", "operator_id"), ("msgtypeId", "msgtype_id"), ("ourCost", "our_cost"), ("ourNds", "our_nds"),
        ("discountExtra", "discount_extra"), ("fRequest", "f_request"), ("copyDestId", "copy_dest_id"),
        ("fSendRequest", "f_send_request"), ("parentId", "parent_id"), ("fMessageCopy", "f_message_copy"),
        ("fAutoHeader", "f_auto_header"), ("fForward", "f_forward"), ("tlgplaceNo", "tlgplace_no"),
        ("tarifCost", "tarif_cost"), ("extraCost", "extra_cost"), ("ndsCost", "nds_cost"),
    ];

    public static void Map(WebApplication app, Store s)
    {
        // Prices the text: a new draft for the current call (id null), or an update of a stored message.
        app.MapPost("/messages", async (HttpContext c) =>
        {
            var ses = J.Ses(c);
            if (await J.Body(c) is not { } b) return J.Err(400, "Ожидается JSON-объект");
            JsonObject? m;
            if (J.I(b["id"]) is int id)
            {
                if ((m = s.Find("messages", id)) is null) return J.Err(404, $"Нет сообщения {id}");
            }
            else if (ses.Call is null) return J.Err(409, "Нет текущего звонка");
            else m = ses.Draft is { } d && J.I(d["callId"]) == J.I(ses.Call["id"]) ? d : New(s, ses);
            if (s.Find("services", J.I(b["serviceId"])) is not { } svc || svc["closed"] is not null) return J.Err(400, "Неизвестная услуга");
            var tariff = s.Find("tariffs", J.I(svc["tariffId"]))!;
            var call = s.Find("calls", J.I(m["callId"]));
            var ban = (call?["restrictions"] as JsonArray ?? []).OfType<JsonObject>()
                .FirstOrDefault(r => J.I(r["msgTypeId"]) == J.I(tariff["msgtypeId"]) && !string.IsNullOrEmpty(J.S(r["restriction"])));
            if (ban is not null) return J.Err(403, "Запрет: " + J.S(ban["restriction"]));
            Fill(s, m, b, svc, tariff);
            if (m["id"] is null) ses.Draft = m;
            return J.Ok(View(s, m));
        });

        app.MapPost("/messages/current/save", (HttpContext c) =>
        {
            var ses = J.Ses(c);
            if (ses.Draft is not { } m) return J.Err(409, "Нет подготовленной телеграммы");
            int id = s.NextId("messages");
            m["id"] = id;
            m["telex"]!["id"] = id;
            foreach (var ch in Chunks(m)) ch["serialNo"] = ++s.Serial;
            m["prepared"] = J.Now();
            m["stateId"] = J.B(s.Find("calls", J.I(m["callId"]))?["favance"]) ? PaymentQueue : SendQueue;
            Compose(s, m);
            s.Rows("messages").Add(m);
            ses.Draft = null;
            return J.Ok(View(s, m));
        });

        app.MapPost("/messages/payment/{id:int}/send", (int id) => Move(s, id, PaymentQueue, SendQueue));
        app.MapDelete("/messages/queue/{id:int}/drop", (int id) => Move(s, id, SendQueue, Pocket));
        app.MapDelete("/messages/payment/{id:int}/drop", (int id) => Move(s, id, PaymentQueue, Pocket));
        app.MapDelete("/messages/pocket/{id:int}/drop", (int id) =>
        {
            if (s.Find("messages", id) is not { } m || J.I(m["stateId"]) != Pocket) return J.Err(404, $"Нет сообщения {id} в кармане");
            s.Rows("messages").Remove(m);
            return Results.NoContent();
        });

        app.MapGet("/messages/queue", (HttpContext c) => J.Ok(List(s, Mine(s, c, SendQueue), c.Request.Query)));
        app.MapGet("/messages/pocket", (HttpContext c) => J.Ok(List(s, Mine(s, c, Pocket), c.Request.Query)));
        app.MapGet("/messages/payment/queue", (HttpRequest q) =>
            J.Ok(List(s, Filter(s, q.Query).Where(m => J.I(m["stateId"]) == PaymentQueue), q.Query)));

        // Sends the operator's send queue: state sent, each chunk gets its time, serial and channel number; ends the call.
        app.MapGet("/messages/queue/send", (HttpContext c) =>
        {
            var ses = J.Ses(c);
            var now = J.Now();
            var sent = Mine(s, c, SendQueue).ToList();
            foreach (var m in sent)
            {
                var tariff = Tariff(s, m);
                m["stateId"] = Sent;
                m["sended"] = now;
                m["changed"] = now;
                foreach (var ch in Chunks(m))
                {
                    int serial = J.I(ch["serialNo"]) ?? ++s.Serial;
                    ch["serialNo"] = serial;
                    ch["sent"] = now;
                    ch["chanellNo"] = ++s.Channel;
                    ch["tlgChanell"] = J.S(tariff?["telexHi"]) + J.S(tariff?["telexLo"]);
                    ch["sector"] = J.S(ses.Op["placeNum"]);
                    ch["fullSerial"] = $"{serial}/{DateTime.Now:dd.MM}";
                }
                Compose(s, m);
            }
            Calls.Complete(ses);
            return J.Ok(List(s, sent, c.Request.Query));
        });

        app.MapGet("/messages/{id:int}", (int id) =>
            s.Find("messages", id) is { } m ? J.Ok(View(s, m)) : J.Err(404, $"Нет сообщения {id}"));

        // Archive of every stored message, newest first, filtered and paged (size, page from 0).
        app.MapGet("/messages", (HttpRequest q) => J.Ok(List(s, Filter(s, q.Query), q.Query)));
    }

    static JsonObject New(Store s, Session ses)
    {
        var call = ses.Call!;
        return new JsonObject
        {
            ["id"] = null, ["note"] = null, ["created"] = J.Now(), ["changed"] = J.Now(), ["closed"] = null,
            ["operatorId"] = J.I(ses.Op["id"]), ["terminal"] = J.S(ses.Op["placeNum"]), ["callId"] = J.I(call["id"]),
            ["fRequest"] = false, ["copyDestId"] = null, ["fSendRequest"] = false, ["parentId"] = null,
            ["fMessageCopy"] = false, ["fAutoHeader"] = J.B(call["fAutoHeader"]), ["fForward"] = false,
            ["tlgplaceNo"] = null, ["fgnote"] = null, ["stateId"] = Prepared, ["prepared"] = null, ["sended"] = null,
            ["chunks"] = new JsonArray(new JsonObject { ["id"] = ++s.ChunkId }),
        };
    }

    /// <summary>
    /// Prices the request into the message: units (words, or characters / one message, by the tariff's
    /// unit) times the tariff's word price, plus the prices of the service's kinds; VAT at the tariff's
    /// rate "nds" (percent), taken out of the price when the tariff has subtractNds.
    /// </summary>
    static void Fill(Store s, JsonObject m, JsonObject b, JsonObject svc, JsonObject tariff)
    {
        string text = (J.S(b["msgText"]) ?? "").Trim();
        var tx = b["telex"] as JsonObject ?? new JsonObject();
        int words = text.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries).Length;
        int chars = text.Count(ch => !char.IsWhiteSpace(ch));
        int units = J.I(tariff["unitId"]) switch { 2 => chars, 3 => 1, _ => words };
        decimal price = J.D(tariff["wordPrice"]), rate = J.D(tariff["nds"]);
        var kinds = (svc["kinds"] as JsonArray ?? []).Select(k => s.Find("kinds", J.I(k))).OfType<JsonObject>().ToList();
        decimal textCost = units * price, extra = kinds.Sum(k => J.D(k["price"])), cost = textCost + extra;
        decimal nds = Math.Round(cost * rate / 100, 2);
        bool subtract = J.B(tariff["subtractNds"]);
        if (subtract) { nds = Math.Round(cost * rate / (100 + rate), 2); cost -= nds; }
        decimal our = Math.Round(cost * J.D(tariff["profit"]) / 100, 2);
        int? op = J.I(m["operatorId"]);

        m["note"] = J.S(b["note"]);
        m["notification"] = J.S(b["notification"]);
        m["copyDestId"] = J.I(b["copyDestId"]);
        m["fSendRequest"] = J.B(b["fsendRequest"]);
        m["serviceId"] = J.I(svc["id"]);
        m["msgtypeId"] = J.I(tariff["msgtypeId"]);
        m["units"] = units;
        m["cost"] = cost; m["tarifCost"] = cost;
        m["extracost"] = extra; m["extraCost"] = extra;
        m["ndscost"] = nds; m["ndsCost"] = nds;
        m["ourCost"] = our; m["ourNds"] = Math.Round(our * rate / 100, 2);
        m["discount"] = 0m; m["discountExtra"] = 0m;
        m["changed"] = J.Now();

        var town = s.Find("towns", J.I(tx["townId"]));
        var country = s.Find("countries", J.I(s.Find("provinces", J.I(town?["provinceId"]))?["countryId"]));
        string? street = J.S(tx["street"]), postEnd = J.S(tx["postEnd"]) ?? J.S(tx["postend"]);
        m["telex"] = new JsonObject
        {
            ["id"] = J.I(m["id"]) ?? 0, ["sign"] = J.S(tx["sign"]),
            ["tlindex"] = J.S(tx["tlindex"]) is { Length: > 0 } ti ? ti : J.S(tariff["telexHi"]) + J.S(tariff["telexLo"]),
            ["tlgend"] = postEnd, ["street"] = street, ["addressee"] = J.S(tx["addressee"]), ["country"] = J.S(country?["name"]),
            ["postend"] = postEnd, ["townId"] = J.I(town?["id"]) ?? 0, ["firstAddress"] = J.S(tx["addressee"]),
            ["secondAddress"] = $"{street} {J.S(town?["name"])?.ToUpperInvariant()}".Trim(), ["serveDate"] = J.S(tx["serveDate"]) ?? "",
            ["firstTlgprio"] = 0, ["secondTlgprio"] = 0, ["condAddress"] = null, ["tlgplaceNo"] = J.I(tx["tlgplaceNo"]),
        };
        m["tlgplaceNo"] = J.I(tx["tlgplaceNo"]);

        JsonObject Line(decimal amount, int code, int? priceId, string note) => new()
        {
            ["abochargeId"] = null, ["getfSubstract"] = subtract, ["billCost"] = amount, ["billingCode"] = code,
            ["priceId"] = priceId, ["operatorId"] = op, ["getfCanceled"] = false, ["note"] = note,
        };
        var lines = new JsonArray(Line(textCost, 0, J.I(tariff["id"]), $"{units} × {price}"));
        foreach (var k in kinds.Where(k => J.D(k["price"]) != 0))
            lines.Add(Line(J.D(k["price"]), J.I(k["id"]) ?? 0, J.I(k["id"]), J.S(k["name"]) ?? ""));
        m["charges"] = lines;

        var chunk = Chunks(m).First();
        chunk["text"] = text;
        chunk["words"] = words;
        chunk["chars"] = chars;
        chunk["units"] = units;
        Compose(s, m);
    }

    /// <summary>Builds each chunk's header and full text from the telex address, text and serial.</summary>
    static void Compose(Store s, JsonObject m)
    {
        var tx = m["telex"] as JsonObject ?? new JsonObject();
        string town = (J.S(s.Find("towns", J.I(tx["townId"]))?["name"]) ?? "").ToUpperInvariant();
        var created = J.T(m["created"]) ?? DateTime.Now;
        foreach (var ch in Chunks(m))
        {
            string header = string.Join(" ", new[] { "ТЛГ", town, J.S(ch["serialNo"]), J.S(ch["words"]), created.ToString("dd HHmm") }
                .Where(x => !string.IsNullOrEmpty(x)));
            string full = string.Join("\n", new[] { header, J.S(tx["addressee"]), J.S(tx["secondAddress"]), J.S(ch["text"]), J.S(tx["sign"]) }
                .Where(x => !string.IsNullOrEmpty(x)));
            ch["header"] = header;
            ch["fullText"] = full;
            ch["resolvedFullText"] = full;
            foreach (var k in new[] { "serialNo", "sent", "tlgChanell", "sector", "chanellNo", "fullSerial", "msgRawtelex" })
                ch.TryAdd(k, null);
        }
    }

    static IEnumerable<JsonObject> Chunks(JsonObject m) => (m["chunks"] as JsonArray ?? []).OfType<JsonObject>();
    static JsonObject? Tariff(Store s, JsonObject m) => s.Find("tariffs", J.I(s.Find("services", J.I(m["serviceId"]))?["tariffId"]));

    static IResult Move(Store s, int id, int from, int to)
    {
        if (s.Find("messages", id) is not { } m || J.I(m["stateId"]) != from)
            return J.Err(404, $"Нет сообщения {id} в состоянии {from}");
        m["stateId"] = to;
        m["changed"] = J.Now();
        return J.Ok(View(s, m));
    }

    static IEnumerable<JsonObject> Mine(Store s, HttpContext c, int state) =>
        s.All("messages").Where(m => J.I(m["stateId"]) == state && J.I(m["operatorId"]) == J.I(J.Ses(c).Op["id"]));

    static DateTime? Day(string? v) =>
        DateTime.TryParseExact(v, "yyyy.MM.dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d
        : DateTime.TryParse(v, out d) ? d.Date : null;

    /// <summary>Messages matching dateFrom/dateTo (yyyy.MM.dd, on created) and the optional tariffId,
    /// stateId, payPhone, receiveId, fgPlaceId and regionId (query keys are case-insensitive).</summary>
    static IEnumerable<JsonObject> Filter(Store s, IQueryCollection q)
    {
        DateTime? from = Day(q["dateFrom"]), to = Day(q["dateTo"]);
        int? P(string k) => int.TryParse(q[k], out var v) ? v : null;
        string? phone = J.Digits(q["payPhone"]);
        return s.All("messages").Where(m =>
        {
            var call = s.Find("calls", J.I(m["callId"]));
            var day = (J.T(m["created"]) ?? DateTime.MinValue).Date;
            return (from is null || day >= from) && (to is null || day <= to)
                && (P("tariffId") is not { } t || J.I(Tariff(s, m)?["id"]) == t)
                && (P("stateId") is not { } st || J.I(m["stateId"]) == st)
                && (phone is null || (J.S(call?["payPhone"]) ?? "").Contains(phone))
                && (P("receiveId") is not { } r || J.I(call?["receiveId"]) == r)
                && (P("fgPlaceId") is not { } f || J.I(call?["fgplaceId"]) == f)
                && (P("regionId") is not { } g || J.I(call?["regionId"]) == g);
        });
    }

    /// <summary>{messages, totalElements, totalPages}: newest first, page "page" (from 0) of "size" rows.</summary>
    static JsonObject List(Store s, IEnumerable<JsonObject> rows, IQueryCollection q)
    {
        var all = rows.OrderByDescending(m => J.T(m["created"])).ThenByDescending(m => J.I(m["id"])).ToList();
        int size = int.TryParse(q["size"], out var z) && z > 0 ? z : Math.Max(all.Count, 1);
        int page = int.TryParse(q["page"], out var p) && p > 0 ? p : 0;
        return new JsonObject
        {
            ["messages"] = new JsonArray(all.Skip(page * size).Take(size).Select(m => (JsonNode)View(s, m)).ToArray()),
            ["totalElements"] = all.Count,
            ["totalPages"] = (all.Count + size - 1) / size,
        };
    }

    /// <summary>A message as both clients read it: camelCase and snake_case keys, nested operator,
    /// service with tariff, call, state and bill_charge_details.</summary>
    static JsonObject View(Store s, JsonObject m)
    {
        var o = J.Clone(m);
        foreach (var k in new[] { "callId", "serviceId", "stateId", "charges", "prepared", "sended" }) o.Remove(k);
        foreach (var (camel, snake) in Aliases) o[snake] = J.C(o[camel]);
        var op = s.Find("operators", J.I(m["operatorId"]));
        o["operator"] = op is null ? null : new JsonObject
        {
            ["id"] = J.I(op["id"]), ["name"] = J.S(op["name"]), ["login"] = J.S(op["login"]),
            ["placeId"] = J.C(op["placeId"]), ["placeNum"] = J.C(op["placeNum"]),
        };
        if (s.Find("services", J.I(m["serviceId"])) is { } svc)
        {
            var v = J.Clone(svc);
            v.Remove("kinds");
            v["tariff"] = Tariff(s, m) is { } t ? Reference.Tariff(s, t) : null;
            o["service"] = v;
        }
        var call = s.Find("calls", J.I(m["callId"]));
        o["call"] = call is null ? null : Calls.View(call, true);
        int stateId = J.I(m["stateId"]) ?? Prepared;
        var st = s.Find("states", stateId);
        JsonObject Inner() => new() { ["id"] = stateId, ["name"] = J.S(st?["name"]), ["archive"] = J.B(st?["archive"]) };
        var state = Inner();
        state["messageId"] = J.I(m["id"]) ?? 0;
        state["state"] = Inner();
        state["prepared"] = J.C(m["prepared"]);
        state["sended"] = J.C(m["sended"]);
        state["operatorId"] = J.I(m["operatorId"]);
        state["tlgChanell"] = J.I(Chunks(m).FirstOrDefault()?["chanellNo"]);
        state["created"] = J.C(m["created"]);
        state["msgtypeId"] = J.C(m["msgtypeId"]);
        foreach (var k in new[] { "destId", "locked", "sector", "parentId", "tlgprio", "outtelexId" }) state[k] = null;
        o["state"] = state;
        o["bill_charge_details"] = J.C(m["charges"]);
        return o;
    }
}
