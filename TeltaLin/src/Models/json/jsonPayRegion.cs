/*
 * Region with id, abcCode, name, note and a list of RegionCode entries; billingProc, locationId
 * and timeZone are object, whereas jsonRegion types locationId as int?.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonPayRegion {
        public int id { get; set; }
        public string abcCode { get; set; }
        public string name { get; set; }
        public object billingProc { get; set; }
        public string note { get; set; }
        public object locationId { get; set; }
        public object timeZone { get; set; }
        public List<RegionCode> regionCodes { get; set; }
    }

    /// <summary>
    /// Holds an abcCode and an orderNo, with object-typed billingProc and contractProc.
    /// </summary>
    public class RegionCode {
        public string abcCode { get; set; }
        public int orderNo { get; set; }
        public object billingProc { get; set; }
        public object contractProc { get; set; }
    }
}
