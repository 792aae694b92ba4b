namespace TeltaLin.Models.json {
    /// <summary>
    /// Outer class of the message list reply; its members are declared in MsgListRequestResult.Messages.cs.
    /// </summary>
    public partial class MsgListRequestResult {

    }
}
