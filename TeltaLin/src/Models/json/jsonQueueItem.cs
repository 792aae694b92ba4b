/*
 * Queue entry in which every value member is nullable, so any id, amount, time, number or flag can
 * stay unset. chunks starts as an empty list of entries of the same type, each able to nest again.
 * QueueItem has the same fields, non-nullable, without chunk_text and chunks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonQueueItem {
        public int? message_id { get; set; }
        public int? chunk_id { get; set; }
        public int? parent_id { get; set; }
        public int? msgtype_id { get; set; }
        public string pay_phone { get; set; }
        public string tarif_name { get; set; }
        public DateTime? created { get; set; }
        public decimal? subtract_nds { get; set; }
        public decimal? tarif_cost { get; set; }
        public decimal? extra_cost { get; set; }
        public decimal? nds_cost { get; set; }
        public decimal? full_cost { get; set; }
        public int? tlgplace_no { get; set; }
        public int? serial_no { get; set; }
        public string full_text { get; set; }
        public int? f_forward { get; set; }
        public string header { get; set; }
        public string chunk_text { get; set; }
        public List<jsonQueueItem> chunks { get; set; } = new List<jsonQueueItem>();
    }
}
