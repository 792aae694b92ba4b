// Tlx2Server messages (placeholder, filled in next).
namespace Tlx2Server;
public static class Messages
{
    public static void Map(WebApplication app, Store s) { }
}
