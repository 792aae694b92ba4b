/*
 * Flat record of one archived message part: call and phone data, message numbering, channel and
 * sector, tariff and cost amounts, timestamps, operator, state and place. Field names match
 * jsonArchiveItem, but every value field here is non-nullable. Unlike jsonArchiveItem, there is no
 * chunk_text and no nested chunks list, and mark exists only here.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class ArchiveItem {
        public int call_id { get; set; }
        public Int32 chunk_id { get; set; }
        public Int32 parent_id { get; set; }
        public string aon_phone { get; set; }
        public string pay_phone { get; set; }
        public Int32 message_id { get; set; }
        public Int32 msgtype_id { get; set; }
        public Int32 tlgplace_no { get; set; }
        public Int32 serial_no { get; set; }
        public string full_serial { get; set; }
        public string tlg_chanell { get; set; }
        public string sector { get; set; }
        public Int32 chanell_no { get; set; }
        public string tlindex { get; set; }
        public Int32 tarif_id { get; set; }
        public string tarif_name { get; set; }
        /// <summary>
        /// Held as Int32 here, whereas jsonArchiveItem carries subtract_nds and f_send_request as
        /// bool?.
        /// </summary>
        public Int32 subtract_nds { get; set; }
        public Int32 f_send_request { get; set; }
        public decimal tarif_cost { get; set; }
        public decimal extra_cost { get; set; }
        public decimal nds_cost { get; set; }
        public decimal full_cost { get; set; }
        public DateTime created { get; set; }
        /// <summary>
        /// A DateTime here, whereas jsonArchiveItem holds sended as a string.
        /// </summary>
        public DateTime sended { get; set; }
        public Int32 operator_id { get; set; }
        public Int32 state_id { get; set; }
        public string state_name { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null on a new item.
        /// </summary>
        public string mark { get; set; } = "";
        public Int32 f_forward { get; set; }
        public Int32 place_id { get; set; }
        public string place_num { get; set; }
    }
}
