// Tlx2Server archive seed: the seeded messages carry no dates, so they count as created at start
// (Store) and, once past the send queue, as sent at the same time.
using System.Text.Json.Nodes;

namespace Tlx2Server;

public static class Archive
{
    public static void Map(WebApplication app, Store s)
    {
        foreach (var m in s.All("messages").Where(m => J.I(m["stateId"]) is 4 or 6 or 7 or 9))
        {
            m.TryAdd("prepared", J.C(m["created"]));
            m.TryAdd("sended", J.C(m["created"]));
            foreach (var ch in (m["chunks"] as JsonArray ?? []).OfType<JsonObject>())
                ch.TryAdd("sent", J.C(m["created"]));
        }
    }
}
