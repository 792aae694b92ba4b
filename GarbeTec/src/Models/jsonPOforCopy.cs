/*
 * Holds one post-office row read from or written to JSON. Each property is bound to its camelCase
 * key with JsonPropertyName, and the nullable properties read as null when the key is missing or
 * null.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    /// <summary>
    /// A post office that receives copies of telegrams.
    /// </summary>
    public class jsonPOforCopy
    {
        /// <summary>
        /// This property is not nullable, so a reply without an id deserializes to 0.
        /// </summary>
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("regionId")]
        public int? regionId { get; set; }
        [JsonPropertyName("regionName")]
        public string? regionName { get; set; }
        [JsonPropertyName("startLabel")]
        public string? startLabel { get; set; }
        [JsonPropertyName("endLabel")]
        public string? endLabel { get; set; }
        [JsonPropertyName("trunkIndex")]
        public string? trunkIndex { get; set; }
        [JsonPropertyName("localIndex")]
        public string? localIndex { get; set; }
        [JsonPropertyName("closed")]
        public DateTime? closed { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
    }
}
