/*
 * Country with an integer id, a name and a list of its provinces as jsonProvince items.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonCountry {
        public int id { get; set; }
        public string name { get; set; }
        public List<jsonProvince> refProvinces { get; set; }
    }
}
