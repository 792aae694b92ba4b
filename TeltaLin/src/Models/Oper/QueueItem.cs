/*
 * Flat queue row: ids, message type, payer phone, tariff name, creation time, the four cost parts
 * with subtract_nds, numbering, full text, forward flag and header. It matches jsonQueueItem field
 * for field, but every value here is non-nullable, and chunk_text and chunks are absent.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class QueueItem {
        public Int32 message_id { get; set; }
        public Int32 chunk_id { get; set; }
        public Int32 parent_id { get; set; }
        public Int32 msgtype_id { get; set; }
        public string pay_phone { get; set; }
        public string tarif_name { get; set; }
        public DateTime created { get; set; }
        public decimal subtract_nds { get; set; }
        public decimal tarif_cost { get; set; }
        public decimal extra_cost { get; set; }
        public decimal nds_cost { get; set; }
        public decimal full_cost { get; set; }
        public Int32 tlgplace_no { get; set; }
        public Int32 serial_no { get; set; }
        public string full_text { get; set; }
        public Int32 f_forward { get; set; }
        public string header { get; set; }
    }
}
