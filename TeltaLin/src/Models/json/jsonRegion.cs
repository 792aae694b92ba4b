/*
 * Region with a nullable id and locationId, abcCode, name and note; billingProc and timeZone are
 * object, so their values keep no fixed type.
 */
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonRegion {
        public int? id { get; set; }
        public string abcCode { get; set; }
        public string name { get; set; }
        public object billingProc { get; set; }
        public string note { get; set; }
        public int? locationId { get; set; }
        public object timeZone { get; set; }
    }
}
