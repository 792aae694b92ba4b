/*
 * Pairs a town name with a count; ToString returns the name alone.
 */
namespace TeltaLin.Models.Oper {
    public class TownName {
        public string town_name { get; set; }
        public int town_count { get; set; }

        public override string ToString() {
            return town_name;
        }
    }
}
