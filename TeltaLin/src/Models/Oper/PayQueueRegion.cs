/*
 * Region name with a nullable region_id, so an entry can lack an id.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class PayQueueRegion {
        public string region_name { get; set; }
        public Int32? region_id { get; set; }
    }
}
