/*
 * Region with a required, non-nullable integer id and a name.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class TlxRegion {
        public Int32 region_id { get; set; }
        public string name { get; set; }
    }
}
