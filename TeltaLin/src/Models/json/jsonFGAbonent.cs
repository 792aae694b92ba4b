/*
 * Holds an id, name, receiveId, clientcat and the fautoHeader flag; none of the value-type members
 * is nullable.
 */
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    public class jsonFGAbonent {
        public int id { get; set; }
        public string name { get; set; }
        public int receiveId { get; set; }
        public string clientcat { get; set; }
        public bool fautoHeader { get; set; }
    }
}
