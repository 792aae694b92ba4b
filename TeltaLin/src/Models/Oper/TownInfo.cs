/*
 * Holds a town's id, name, town_attr, town_tg number and note, with the region, province and
 * country given as names rather than ids.
 */
namespace TeltaLin.Models.Oper {
    public class TownInfo {
        public int town_id { get; set; }
        public string town_name { get; set; }
        public string town_attr { get; set; }
        public int town_tg { get; set; }
        public string town_note { get; set; }
        public string region_name { get; set; }
        public string province_name { get; set; }
        public string country_name { get; set; }
    }
}
