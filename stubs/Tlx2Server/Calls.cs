// Tlx2Server calls: opening a call for a subscriber (by contract number, else by phone) or for a post
// office's subscriber, and completing the operator's current call. Calls are kept in the "calls"
// collection; the session points at the one being served.
using System.Text.Json.Nodes;

namespace Tlx2Server;

public static class Calls
{
    public static void Map(WebApplication app, Store s)
    {
        app.MapPost("/calls/create", async (HttpContext c) =>
        {
            var b = await J.Body(c) ?? new JsonObject();
            string? no = J.S(b["contractNumber"])?.Trim(), call = J.Digits(J.S(b["callPhone"])), aon = J.Digits(J.S(b["aonPhone"]));
            JsonObject? k = null;
            if (!string.IsNullOrEmpty(no))
            {
                k = s.Open("contracts").FirstOrDefault(x => string.Equals(J.S(x["contractNo"]), no, StringComparison.OrdinalIgnoreCase));
                if (k is null) return J.Err(404, $"Договор {no} не найден");
            }
            k ??= s.Open("contracts").FirstOrDefault(x => new[] { call, aon }.Any(p => p is not null
                && (J.S(x["payPhone"]) == p || (x["phones"] as JsonArray ?? []).Any(q => J.S(q) == p))));
            var row = Open(s, c, k);
            row["aonPhone"] = aon;
            row["callPhone"] = call ?? aon;
            row["reverseCall"] = J.B(b["reverseCall"]);
            row["payPhone"] = J.S(k?["payPhone"]) ?? call ?? aon;
            row["regionId"] = J.I(b["regionId"]) ?? J.I(k?["regionId"]) ?? Reference.RegionByPhone(s, call ?? aon);
            row["receiveId"] = 1;
            return J.Ok(View(row, false));
        });

        app.MapPost("/calls/fg/create", async (HttpContext c) =>
        {
            var b = await J.Body(c) ?? new JsonObject();
            if (s.Find("fgPlaces", J.I(b["fgPlaceId"])) is not { } place) return J.Err(404, "Почтовое отделение не найдено");
            if (s.Find("fgabonents", J.I(b["fgAbonentId"])) is not { } ab) return J.Err(404, "Абонент почтового отделения не найден");
            var k = s.Find("contracts", J.I(place["contractId"]));
            var row = Open(s, c, k);
            row["aonPhone"] = J.Digits(J.S(b["aonPhone"]));
            row["callPhone"] = J.Digits(J.S(b["callPhone"]));
            row["name"] = $"{J.S(place["name"])}: {J.S(ab["name"])}";
            row["address"] = J.S(k?["address"]) ?? J.S(place["name"]);
            row["fgplaceId"] = J.I(place["id"]);
            row["fgabonentId"] = J.I(ab["id"]);
            row["fgplaceNum"] = J.C(place["telexIndex"]);
            row["regionId"] = J.I(place["regionId"]);
            row["receiveId"] = J.I(ab["receiveId"]) ?? J.I(place["receiveId"]);
            row["fAutoHeader"] = J.B(ab["fautoHeader"]);
            return J.Ok(View(row, false));
        });

        app.MapPut("/calls/complete", (HttpContext c) =>
        {
            var ses = J.Ses(c);
            var call = ses.Call;
            Complete(ses);
            return call is null ? Results.NoContent() : J.Ok(View(call, false));
        });
    }

    /// <summary>Starts a new current call for the session (ending any open one) with the contract's data.</summary>
    static JsonObject Open(Store s, HttpContext c, JsonObject? k)
    {
        var ses = J.Ses(c);
        Complete(ses);
        int op = J.I(ses.Op["id"]) ?? 0;
        var row = new JsonObject
        {
            ["id"] = s.NextId("calls"), ["abonentId"] = J.C(k?["abonentId"]), ["contractId"] = J.I(k?["id"]),
            ["contractNo"] = J.C(k?["contractNo"]), ["fgplaceId"] = null, ["fgabonentId"] = null,
            ["created"] = J.Now(), ["changed"] = J.Now(), ["closed"] = null, ["completed"] = null,
            ["inn"] = J.C(k?["inn"]), ["kpp"] = J.C(k?["kpp"]), ["name"] = J.C(k?["name"]),
            ["address"] = J.C(k?["address"]), ["jAddress"] = J.C(k?["jAddress"]), ["payPhone"] = J.C(k?["payPhone"]),
            ["phoneTown"] = null, ["chargeNds"] = k is null || J.B(k["chargeNds"]), ["fgplaceNum"] = null,
            ["cdrCallId"] = null, ["keyWord"] = null, ["userLoginId"] = op, ["operatorId"] = op,
            ["limitSum"] = J.C(k?["limitSum"]), ["fAutoHeader"] = null,
            // Callers without a contract pay in advance.
            ["favance"] = k is null || J.B(k["favance"]),
            ["billAbocharges"] = new JsonArray(),
            ["restrictions"] = J.C(k?["restrictions"]) ?? new JsonArray(),
        };
        s.Rows("calls").Add(row);
        ses.Call = row;
        return row;
    }

    /// <summary>Ends the session's current call (closed and completed now) and drops its draft.</summary>
    public static void Complete(Session ses)
    {
        if (ses.Call is { } call)
        {
            call["closed"] = J.Now();
            call["completed"] = J.Now();
            call["changed"] = J.Now();
        }
        ses.Call = null;
        ses.Draft = null;
    }

    /// <summary>
    /// A call as a client reads it: TeltaLin's jsonCall (calls/*) wants closed/completed as bools and
    /// "favance"; a message's call wants them as dates and "fAvance". Both advance keys are sent.
    /// </summary>
    public static JsonObject View(JsonObject call, bool inMessage)
    {
        var o = J.Clone(call);
        if (!inMessage)
        {
            o["closed"] = call["closed"] is not null;
            o["completed"] = call["completed"] is not null;
        }
        o["fAvance"] = J.B(call["favance"]);
        return o;
    }
}
