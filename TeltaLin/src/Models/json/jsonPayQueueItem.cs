/*
 * Pay queue entry with nested parts. Most ids and amounts are nullable, but msgtype_id, created
 * and tlgplace_no are plain values that default to 0 or DateTime.MinValue when unset. chunks
 * starts as an empty list holding entries of the same type, and each of those can nest again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonPayQueueItem {
        public Int32? message_id { get; set; }
        public Int32? chunk_id { get; set; }
        public Int32? parent_id { get; set; }
        public Int32 msgtype_id { get; set; }
        public string abonent_phone { get; set; }
        public string tarif_name { get; set; }
        public DateTime created { get; set; }
        public decimal? subtract_nds { get; set; }
        public decimal? tarif_cost { get; set; }
        public decimal? extra_cost { get; set; }
        public decimal? nds_cost { get; set; }
        public decimal? full_cost { get; set; }
        public decimal? money_cost { get; set; }
        public int tlgplace_no { get; set; }
        public Int32? serial_no { get; set; }
        public string full_serial { get; set; }
        public string chunk_text { get; set; }
        public List<jsonPayQueueItem> chunks { get; set; } = new List<jsonPayQueueItem>();
    }
}
