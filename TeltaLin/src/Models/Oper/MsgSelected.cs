/*
 * Holds the editable state of one selected message: numbering, note and notification, service and
 * serve date, the address parts, town, copy destination and its chunks as ChunkEdit items. The
 * fields line up with jsonMsgUpdateRequest and its Telex part, but every number here is
 * non-nullable.
 */
using System;
using System.Collections.Generic;

namespace TeltaLin.Models.Oper {
    public class MsgSelected {
        public Int32 message_id { get; set; }
        public Int32 tlgplace_no { get; set; }
        public Int32 serial_no { get; set; }
        public string note { get; set; }
        public string notification { get; set; }
        public Int32 service_id { get; set; }
        public string serve_date { get; set; }
        public string sign { get; set; }
        public string tlindex { get; set; }
        public string street { get; set; }
        public string addressee { get; set; }
        public string postend { get; set; }
        public Int32 town_id { get; set; }
        public Int32 copy_dest_id { get; set; }
        /// <summary>
        /// Upper-case, unlike the other fields, and an Int32, whereas
        /// jsonMsgUpdateRequest.fsendRequest is a bool.
        /// </summary>
        public Int32 F_SEND_REQUEST { get; set; }
        public List<ChunkEdit> chunks { get; set; }
    }
}
