/*
 * Operator with id, name and login; placeId and placeNum are object, so their values keep no fixed
 * type.
 */
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    public class jsonOperator {
        public int id { get; set; }
        public string name { get; set; }
        public string login { get; set; }
        public object placeId { get; set; }
        public object placeNum { get; set; }
    }
}
