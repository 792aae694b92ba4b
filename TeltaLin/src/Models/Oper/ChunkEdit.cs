/*
 * Pairs a chunk id with message text; MsgSelected keeps a list of these.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class ChunkEdit {
        public Int32 chunk_id { get; set; }
        public string msg_text { get; set; }
    }
}
