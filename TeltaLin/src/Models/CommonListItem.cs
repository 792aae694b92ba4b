/*
 * Holds an integer id paired with a string value, with no behaviour of its own.
 */
namespace TeltaLin.Models {
    class CommonListItem {
        public int id { get; set; }
        public string value { get; set; }
    }
}
