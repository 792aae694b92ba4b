/*
 * Holds one archived chunk by id, with its notification, full text, header and address strings.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class ChunkArchive {
        public Int32 id { get; set; }
        public string notification { get; set; }
        public string full_text { get; set; }
        public string header { get; set; }
        public string address { get; set; }
    }
}
