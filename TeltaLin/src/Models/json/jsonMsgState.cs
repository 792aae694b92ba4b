/*
 * State entry with a nullable id, a name and an archive flag.
 */
using System;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonMsgState {
        public Int32? id { get; set; }
        public string name { get; set; }
        public bool archive { get; set; }
    }
}
