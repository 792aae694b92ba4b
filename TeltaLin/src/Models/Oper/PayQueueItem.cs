/*
 * Flat pay queue row: message, chunk and parent ids, type, abonent phone, tariff name, creation
 * time, cost amounts including money_cost, and numbering. It has the same fields as
 * jsonPayQueueItem, but its values are non-nullable and it has no chunk_text or nested chunks.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class PayQueueItem {
        public Int32 message_id { get; set; }
        public Int32 chunk_id { get; set; }
        public Int32 parent_id { get; set; }
        public Int32 msgtype_id { get; set; }
        public string abonent_phone { get; set; }
        public string tarif_name { get; set; }
        public DateTime created { get; set; }
        /// <summary>
        /// A decimal, as in jsonPayQueueItem, whereas ArchiveItem holds subtract_nds as Int32.
        /// </summary>
        public decimal subtract_nds { get; set; }
        public decimal tarif_cost { get; set; }
        public decimal extra_cost { get; set; }
        public decimal nds_cost { get; set; }
        public decimal full_cost { get; set; }
        public decimal money_cost { get; set; }
        public Int32 tlgplace_no { get; set; }
        public Int32 serial_no { get; set; }
        public string full_serial { get; set; }
    }
}
