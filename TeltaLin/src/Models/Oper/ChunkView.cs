/*
 * Holds one chunk's id, serial number, full text, header and full serial string; MsgView keeps a
 * list of these.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class ChunkView {
        public Int32 chunk_id { get; set; }
        public Int32 serial_no { get; set; }
        public string full_text { get; set; }
        public string header { get; set; }
        public string full_serial { get; set; }
    }
}
