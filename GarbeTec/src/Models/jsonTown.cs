/*
 * Holds one town row exchanged as JSON, with each property bound to its camelCase key. The
 * nullable fields read as null when their key is absent.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    /// <summary>
    /// A town of a province, with the fields the towns grid shows.
    /// </summary>
    public class jsonTown
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("district")]
        public string? district { get; set; }
        [JsonPropertyName("attr")]
        public string? attr { get; set; }
        /// <summary>
        /// tg is a plain int, so a missing key reads as 0, and a JSON null fails to deserialize
        /// instead of giving null.
        /// </summary>
        [JsonPropertyName("tg")]
        public int tg { get; set; }
        [JsonPropertyName("trunkIndex")]
        public string? trunkIndex { get; set; }
        [JsonPropertyName("localIndex")]
        public string? localIndex { get; set; }
        [JsonPropertyName("note")]
        public string? note { get; set; }
        [JsonPropertyName("changed")]
        public DateTime? changed { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
    }
}
