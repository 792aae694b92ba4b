/*
 * Province entry with a nullable id, so it can carry only a name.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class Province {
        public Int32? province_id { get; set; }
        public string province_name { get; set; }
    }
}
