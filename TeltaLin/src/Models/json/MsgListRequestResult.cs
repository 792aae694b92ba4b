namespace TeltaLin.Models.json {
    /// <summary>
    /// Outer class serving only as a container for BillAbocharge.
    /// </summary>
    public partial class MsgListRequestResult {

    }
}
