// Tlx2Server reference data: countries/provinces/towns, regions, vocabularies, post offices, states,
// tariffs, service kinds and services, operators and contracts. Lists are read through MapCrud and
// views that add the nested objects and the second key spellings the clients expect.
using System.Text.Json.Nodes;

namespace Tlx2Server;

public static class Reference
{
    public static void Map(WebApplication app, Store s)
    {
        app.MapCrud("locations/countries", "countries", r => Country(s, r));
        app.MapCrud("locations/provinces", "provinces");
        app.MapCrud("locations/towns", "towns", r => Town(s, r));
        app.MapGet("/locations/towns/{provinceId:int}", (int provinceId) =>
            J.Ok(new JsonArray(s.Open("towns").Where(t => J.I(t["provinceId"]) == provinceId).Select(t => Town(s, t)).ToArray())));
        app.MapCrud("locations/regions", "regions", Region);
        app.MapGet("/locations/regions/byPhone", (string? phone) => J.Ok(RegionByPhone(s, phone) ?? 0));
        app.MapCrud("voc/receives", "receives");
        app.MapCrud("voc/fgabonents", "fgabonents");
        app.MapCrud("voc/units", "units");
        app.MapCrud("voc/msgtypes", "msgtypes");
        app.MapCrud("ref/fgPlaces", "fgPlaces");
        app.MapGet("/ref/fgPlaces/search", (HttpRequest q) =>
            J.Ok(new JsonArray(s.Query("fgPlaces", q.Query).Select(J.Clone).ToArray())));
        app.MapCrud("states", "states");
        app.MapCrud("tariffs", "tariffs", t => Tariff(s, t));
        app.MapGet("/tariffs/towns/{townId:int}", (int townId) =>
            s.Open("tariffs").FirstOrDefault(t => J.I(t["msgtypeId"]) == 1 && (t["towns"] as JsonArray ?? []).Any(x => J.I(x) == townId))
                is { } t ? J.Ok(Tariff(s, t)) : J.Err(404, $"Нет тарифа для населённого пункта {townId}"));
        app.MapCrud("bill/svckinds", "kinds", Kind);
        app.MapGet("/bill/svckinds/tariff/{id:int}/{which:regex(^(required|optional)$)}", (int id, string which) =>
            J.Ok(new JsonArray(s.Open("services").Where(v => J.I(v["tariffId"]) == id)
                .SelectMany(v => (v["kinds"] as JsonArray ?? []).Select(J.I)).Distinct()
                .Select(k => s.Find("kinds", k)).OfType<JsonObject>()
                .Where(k => k["closed"] is null && J.B(k["required"]) == (which == "required"))
                .OrderBy(k => J.I(k["id"])).Select(Kind).ToArray())));
        app.MapCrud("bill/services", "services", v => Service(s, v));
        app.MapGet("/bill/services/tariff/{id:int}", (int id) =>
            J.Ok(new JsonArray(s.Open("services").Where(v => J.I(v["tariffId"]) == id).Select(v => Service(s, v)).ToArray())));
        app.MapCrud("operators", "operators", Oper);
        app.MapGet("/operators/current", (HttpContext c) => J.Ok(Oper(J.Ses(c).Op)));
        app.MapCrud("contracts", "contracts");
    }

    public static JsonObject Country(Store s, JsonObject r)
    {
        var o = J.Clone(r);
        o["refProvinces"] = new JsonArray(s.Open("provinces").Where(p => J.I(p["countryId"]) == J.I(r["id"])).Select(J.Clone).ToArray());
        return o;
    }

    public static JsonObject Town(Store s, JsonObject r)
    {
        var o = J.Clone(r);
        var p = s.Find("provinces", J.I(r["provinceId"]));
        o["provinceName"] = J.S(p?["name"]);
        o["countryName"] = J.S(s.Find("countries", J.I(p?["countryId"]))?["name"]);
        o["tg"] = J.I(r["tg"]) ?? 0;
        return o;
    }

    public static JsonObject Region(JsonObject r)
    {
        var o = J.Clone(r);
        o["abc_code"] = J.C(r["abcCode"]);
        return o;
    }

    /// <summary>Region whose phone prefix the (10-digit) phone starts with; the longest prefix wins.</summary>
    public static int? RegionByPhone(Store s, string? phone)
    {
        var d = J.Digits(phone) ?? "";
        if (d.Length == 11 && d[0] is '7' or '8') d = d[1..];
        return s.Open("regions")
            .SelectMany(r => (r["prefixes"] as JsonArray ?? []).Select(p => (id: J.I(r["id"]), p: J.S(p) ?? "")))
            .Where(x => x.p != "" && d.StartsWith(x.p)).OrderByDescending(x => x.p.Length).Select(x => x.id).FirstOrDefault();
    }

    /// <summary>Tariff with unit, msgtype and default service (as both "service" and "defService").</summary>
    public static JsonObject Tariff(Store s, JsonObject r)
    {
        var o = J.Clone(r);
        o["unit"] = J.C(s.Find("units", J.I(r["unitId"])));
        o["msgtype"] = J.C(s.Find("msgtypes", J.I(r["msgtypeId"])));
        var svc = s.Find("services", J.I(r["serviceId"]));
        o["service"] = svc is null ? null : Brief(svc);
        o["defService"] = svc is null ? null : Brief(svc);
        o["operator"] = J.C(r["operatorId"]);
        o["subtractNds"] = J.B(r["subtractNds"]);
        return o;
    }

    static JsonObject Brief(JsonObject svc)
    {
        var o = J.Clone(svc);
        o.Remove("kinds");
        o["operator"] = J.C(svc["operatorId"]);
        return o;
    }

    /// <summary>Service kind with its operator under both "operator" and "operatorId".</summary>
    public static JsonObject Kind(JsonObject r)
    {
        var o = J.Clone(r);
        o["operator"] = J.C(r["operatorId"]);
        o["required"] = J.B(r["required"]);
        foreach (var f in new[] { "fsecond", "fserve", "fneedtg", "fnotification", "fprintcopy", "fneedrequest" })
            o[f] = J.B(r[f]);
        return o;
    }

    /// <summary>Service with its kinds as both "svcKindLists" (GarbeTec) and "svcKinds" (TeltaLin).</summary>
    public static JsonObject Service(Store s, JsonObject r)
    {
        var o = J.Clone(r);
        JsonArray Kinds() => new((r["kinds"] as JsonArray ?? []).Select(k => s.Find("kinds", J.I(k))).OfType<JsonObject>().Select(Kind).ToArray());
        o["svcKindLists"] = Kinds();
        o["svcKinds"] = Kinds();
        o["operator"] = J.C(r["operatorId"]);
        return o;
    }

    /// <summary>Operator without the password (jsonOperator of both clients).</summary>
    public static JsonObject Oper(JsonObject r)
    {
        var o = J.Clone(r);
        o.Remove("password");
        return o;
    }
}
