/*
 * Values for updating one message. jsonMsgUpdateRequest carries id, note, service, serial number,
 * notification, copy destination, message text, an optional Telex part and the fsendRequest flag.
 * Every member starts null except fsendRequest, which starts false. Together the two classes cover
 * the same fields as MsgSelected, apart from its chunks.
 */
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    /// <summary>
    /// Groups the address fields; every member, including tlgplaceNo and townId, starts null.
    /// </summary>
    public class Telex {
        public int? tlgplaceNo { get => _tlgplaceNo; set => _tlgplaceNo = value; }
        public string serveDate { get; set; } = null;
        public string sign { get; set; } = null;
        public string tlindex { get; set; } = null;
        public string street { get; set; } = null;
        public string addressee { get; set; } = null;
        public string postEnd { get; set; } = null;
        public int? townId { get => _townId; set => _townId = value; }
        private int? _tlgplaceNo = null;
        private int? _townId = null;
    }

    /// <summary>
    /// The int? members keep their values in private fields declared below the properties, so an
    /// unset id, serviceId, serialNo or copyDestId stays null rather than 0.
    /// </summary>
    class jsonMsgUpdateRequest {
        public int? id { get => _id; set => _id = value; }
        public string note { get; set; } = null;
        public int? serviceId { get => _serviceId; set => _serviceId = value; }
        public int? serialNo { get => _serialNo; set => _serialNo = value; }
        public string notification { get; set; } = null;
        public int? copyDestId { get => _copyDestId; set => _copyDestId = value; }
        public string msgText { get; set; } = null;
        public Telex telex { get; set; } = null;
        public bool fsendRequest { get; set; } = false;
        private int? _id = null;
        private int? _serviceId = null;
        private int? _serialNo = null;
        private int? _copyDestId = null;
    }
}
