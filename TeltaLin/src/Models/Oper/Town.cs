/*
 * Holds a town's id and name, the names of its region, province and country, and its attr,
 * telex_hi and telex_lo strings.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class Town {
        public Int32 town_id { get; set; }
        public string town_name { get; set; }
        public string region_name { get; set; }
        public string province_name { get; set; }
        public string country_name { get; set; }
        public string attr { get; set; }
        public string telex_hi { get; set; }
        public string telex_lo { get; set; }
    }
}
