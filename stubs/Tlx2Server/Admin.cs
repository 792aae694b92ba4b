// Tlx2Server administration data of GarbeTec not covered by Reference: territories and their
// composition, post offices for copies and pay phones. Lists carry the names the grids show.
using System.Text.Json.Nodes;

namespace Tlx2Server;

public static class Admin
{
    public static void Map(WebApplication app, Store s)
    {
        app.MapCrud("ref/territories", "territories", r => With(r, "tariffName", s.Find("tariffs", J.I(r["tariffId"]))));
        app.MapCrud("ref/territoryItems", "territoryItems", r => TerritoryItem(s, r));
        app.MapCrud("ref/copyPlaces", "copyPlaces", r => With(r, "regionName", s.Find("regions", J.I(r["regionId"]))));
        app.MapCrud("ref/payPhones", "payPhones");
    }

    /// <summary>The row with the name of a referenced row under <paramref name="key"/>.</summary>
    static JsonObject With(JsonObject r, string key, JsonObject? other)
    {
        var o = J.Clone(r);
        o[key] = J.S(other?["name"]);
        return o;
    }

    /// <summary>Composition entry with its country, province and town names; excluded always sent.</summary>
    public static JsonObject TerritoryItem(Store s, JsonObject r)
    {
        var o = With(With(With(r, "countryName", s.Find("countries", J.I(r["countryId"]))),
            "provinceName", s.Find("provinces", J.I(r["provinceId"]))), "townName", s.Find("towns", J.I(r["townId"])));
        o["excluded"] = J.B(r["excluded"]);
        return o;
    }
}
