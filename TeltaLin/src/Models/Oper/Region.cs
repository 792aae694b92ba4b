/*
 * Holds only a region name, with no id, unlike TlxRegion and PayQueueRegion.
 */
namespace TeltaLin.Models.Oper {
    public class Region {
        public string region_name { get; set; }
    }
}
