namespace TeltaLin.Models.json {
    /// <summary>
    /// Outer class serving only as a container for BillAbocharge.
    /// </summary>
    public class MsgListRequestResult {

        /// <summary>
        /// Charge line of a call, read from billAbocharges in jsonCall.
        /// </summary>
        public class BillAbocharge {
            public int id { get; set; }
            public object orderNo { get; set; }
            public string unit { get; set; }
            public decimal mult { get; set; }
            /// <summary>
            /// Decimal here, while Charge.cnt and Charge.msg are int, so copying across needs a
            /// conversion.
            /// </summary>
            public decimal cnt { get; set; }
            public decimal msg { get; set; }
            public decimal cost { get; set; }
            public decimal extra { get; set; }
            public string note { get; set; }
        }
    }
}
