/*
 * Pocket entry with ids, type, place and serial numbers, channel, index, tariff, creation time,
 * text, header, forward flag and operator. Only serial_no is nullable, so the other ints read 0
 * when unset. chunks starts empty and holds child entries of the same type, which can nest again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonPocketItem {
        public int chunk_id { get; set; }
        public int parent_id { get; set; }
        public int message_id { get; set; }
        public int msgtype_id { get; set; }
        public int i_tlgplace_no { get; set; }
        public Int32? serial_no { get; set; }
        public string tlg_channell { get; set; }
        public string tlindex { get; set; }
        public int tarif_id { get; set; }
        public string tarif_name { get; set; }
        public DateTime created { get; set; }
        public string full_text { get; set; }
        public string header { get; set; }
        public int f_forward { get; set; }
        public int operator_id { get; set; }
        public string chunk_text { get; set; }
        public List<jsonPocketItem> chunks { get; set; } = new List<jsonPocketItem>();
    }
}
