/*
 * Carries ids and phones for an FG call. callId starts null and callPhone starts empty, while both
 * FG ids are plain ints that default to 0.
 */
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonFGCallCreate {
        public int? callId { get => _callId; set => _callId = value; }
        public int fgAbonentId { get; set; }
        public int fgPlaceId { get; set; }
        public string aonPhone { get; set; }
        public string callPhone { get; set; } = "";
        private int? _callId = null;
    }
}
