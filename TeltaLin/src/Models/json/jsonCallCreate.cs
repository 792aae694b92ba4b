/*
 * Carries the values for a new call. callId and regionId start null through their backing fields,
 * callPhone and contractNumber start empty, and reverseCall starts true, so only aonPhone has no
 * initial value.
 */
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;

namespace TeltaLin.Models.json {
    class jsonCallCreate {
        public int? callId { get => _callId; set => _callId = value; }
        public string aonPhone { get; set; }
        public int? regionId { get => _regionId; set => _regionId = value; }
        private int? _callId = null;
        public string callPhone { get; set; } = "";
        public bool reverseCall { get; set; } = true;
        private int? _regionId = null;
        public string contractNumber { get; set; } = "";
    }
}
