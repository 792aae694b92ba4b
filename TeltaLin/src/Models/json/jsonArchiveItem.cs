/*
 * Shape of one archive entry with nested parts. Nearly every member is nullable, so an entry can
 * be left without any of its ids, amounts, times or flags. An entry holds further entries of the
 * same type in chunks, and each of those can nest again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonArchiveItem {
        public int? call_id { get; set; }
        public Int32? chunk_id { get; set; }
        public Int32? parent_id { get; set; }
        public string aon_phone { get; set; }
        public string pay_phone { get; set; }
        public Int32? message_id { get; set; }
        public Int32? msgtype_id { get; set; }
        public Int32? tlgplace_no { get; set; }
        public Int32? serial_no { get; set; }
        public string full_serial { get; set; }
        public string tlg_chanell { get; set; }
        public string sector { get; set; }
        public Int32? chanell_no { get; set; }
        public string tlindex { get; set; }
        public Int32? tarif_id { get; set; }
        public string tarif_name { get; set; }
        /// <summary>
        /// bool? here, while ArchiveItem holds subtract_nds and f_send_request as Int32.
        /// </summary>
        public bool? subtract_nds { get; set; }
        public bool? f_send_request { get; set; }
        public decimal? tarif_cost { get; set; }
        public decimal? extra_cost { get; set; }
        public decimal? nds_cost { get; set; }
        public decimal? full_cost { get; set; }
        public DateTime? created { get; set; }
        /// <summary>
        /// A string, although created is DateTime?; ArchiveItem holds sended as DateTime.
        /// </summary>
        public string sended { get; set; }
        public Int32? operator_id { get; set; }
        public Int32? state_id { get; set; }
        public string state_name { get; set; }
        public Int32? f_forward { get; set; }
        public Int32? place_id { get; set; }
        public string place_num { get; set; }
        public string chunk_text { get; set; }
        /// <summary>
        /// Starts as an empty collection, so chunks is non-null on a new entry unless it is set to
        /// null later.
        /// </summary>
        public List<jsonArchiveItem> chunks { get; set; } = [];
    }
}
