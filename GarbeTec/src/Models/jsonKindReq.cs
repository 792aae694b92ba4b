/*
 * Binds one JSON object of settings to properties: an id and name, three string slots, start and
 * end labels, and seven non-nullable flags. Neither created nor changed is nullable, so a JSON
 * null for either throws, and a missing one reads as DateTime.MinValue.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    internal class jsonKindReq
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        /// <summary>
        /// This flag and the six flags below that start with f all read false when absent, and a
        /// JSON null for any of them makes deserialization throw.
        /// </summary>
        [JsonPropertyName("required")]
        public bool required { get; set; }
        [JsonPropertyName("p1")]
        public string? p1 { get; set; }
        [JsonPropertyName("p2")]
        public string? p2 { get; set; }
        [JsonPropertyName("p3")]
        public string? p3 { get; set; }
        [JsonPropertyName("created")]
        public DateTime created { get; set; }
        [JsonPropertyName("changed")]
        public DateTime changed { get; set; }
        /// <summary>
        /// It is kept as object, so the raw JsonElement is stored without conversion.
        /// </summary>
        [JsonPropertyName("closed")]
        public object? closed { get; set; }
        [JsonPropertyName("startLabel")]
        public string? startLabel { get; set; }
        [JsonPropertyName("endLabel")]
        public string? endLabel { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
        [JsonPropertyName("fneedtg")]
        public bool fneedtg { get; set; }
        [JsonPropertyName("fnotification")]
        public bool fnotification { get; set; }
        [JsonPropertyName("fprintcopy")]
        public bool fprintcopy { get; set; }
        [JsonPropertyName("fserve")]
        public bool fserve { get; set; }
        [JsonPropertyName("fsecond")]
        public bool fsecond { get; set; }
        [JsonPropertyName("fneedrequest")]
        public bool fneedrequest { get; set; }
    }
}
