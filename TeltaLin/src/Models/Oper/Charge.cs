/*
 * Holds one price line: price_id, note, unit, the decimals Const and mult, the counts cnt and msg,
 * extra and cost.
 */
namespace TeltaLin.Models.Oper {
    public class Charge {
        public int price_id { get; set; }
        public string note { get; set; }
        public string unit { get; set; }
        /// <summary>
        /// Lowercase const is a C# keyword, so that name would need an @ prefix.
        /// </summary>
        public decimal Const { get; set; }
        public decimal mult { get; set; }
        public int cnt { get; set; }
        public int msg { get; set; }
        public decimal extra { get; set; }
        public decimal cost { get; set; }
    }
}
