using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    /// <summary>
    /// A pay phone: the phone number seen by АОН and the number the call is paid from.
    /// </summary>
    public class jsonPayPhone
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("aonPhone")]
        public string? aonPhone { get; set; }
        [JsonPropertyName("payPhone")]
        public string? payPhone { get; set; }
        [JsonPropertyName("note")]
        public string? note { get; set; }
        [JsonPropertyName("changed")]
        public DateTime? changed { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
    }
}
