/*
 * Because country_id is nullable, an entry can carry a name without an id.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class Country {
        public Int32? country_id { get; set; }
        public string country_name { get; set; }
    }
}
