// Tlx2Server mass-media data: outlets with their addresses, contacts, rubrics,
// release timings and blocks; internal rubrics; advert services, costs and fees; e-mail delivery
// addresses, their send times and formatting templates; the broadcast journal. The parent is chosen with
// a query parameter (outletId, tariffId, serviceId, deliveryAddressId); rows gain the names of what they refer to.
using System.Text.Json.Nodes;

namespace Tlx2Server;

public static class Media
{
    public static void Map(WebApplication app, Store s)
    {
        JsonObject V(JsonObject r) => Named(s, r);
        app.MapCrud("media/outlets", "mediaOutlets", V);
        app.MapCrud("media/outlets/addresses", "mediaAddresses", V);
        app.MapCrud("media/outlets/contacts", "mediaContacts", V);
        app.MapCrud("media/outlets/rubrics", "mediaOutletRubrics", V);
        app.MapCrud("media/outlets/timings", "mediaTimings", V);
        app.MapCrud("media/outlets/blocks", "mediaBlocks", V);
        app.MapCrud("media/rubrics", "mediaRubrics", V);
        app.MapCrud("media/services", "mediaServices", V);
        app.MapCrud("media/costs", "mediaCosts", V);
        app.MapCrud("media/fees", "mediaFees", V);
        app.MapCrud("media/deliveryAddresses", "deliveryAddresses", V);
        app.MapCrud("media/deliveryTimes", "deliveryTimes", V);
        app.MapCrud("media/templates", "mediaTemplates", V);
        app.MapCrud("media/broadcasts", "broadcasts", V);
    }

    static readonly (string key, string coll)[] Refs = [("tariff", "tariffs"), ("region", "regions"), ("rubric", "mediaRubrics"),
        ("template", "mediaTemplates"), ("outlet", "mediaOutlets"), ("operator", "operators")];

    /// <summary>The row with "xName" added for every "xId" it holds (tariffName, regionName, operatorName, …).</summary>
    public static JsonObject Named(Store s, JsonObject r)
    {
        var o = J.Clone(r);
        foreach (var (key, coll) in Refs)
            if (r[key + "Id"] is { } id) o[key + "Name"] = J.S(s.Find(coll, J.I(id))?["name"]);
        return o;
    }
}
