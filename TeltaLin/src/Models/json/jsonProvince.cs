/*
 * Province with id, name, namePrint and impName; defTownId is object, so its value keeps no fixed
 * type.
 */
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    public class jsonProvince {
        public int id { get; set; }
        public string name { get; set; }
        public string namePrint { get; set; }
        public object defTownId { get; set; }
        public string impName { get; set; }
    }
}
