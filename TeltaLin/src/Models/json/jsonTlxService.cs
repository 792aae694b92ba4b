/*
 * Service with id, name, start and end labels and a list of SvcKind items; TlxService holds the
 * labels too, with its kind data as strkinds and intKindList.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonTlxService {
        public int id { get; set; }
        public string name { get; set; }
        public string startLabel { get; set; }
        public string endLabel { get; set; }
        public List<SvcKind> svcKinds { get; set; }
    }
}
