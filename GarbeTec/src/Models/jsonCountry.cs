/*
 * Binds a JSON object and its nested list of province objects to properties through camelCase
 * keys. Each province carries its own id, change stamp and operator id, just as the outer object
 * does.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    internal class jsonCountry
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        /// <summary>
        /// This stays null when the key is absent, so callers must check it before iterating.
        /// </summary>
        [JsonPropertyName("refProvinces")]
        public List<jsonProvince>? refProvinces { get; set; }
        [JsonPropertyName("changed")]
        public DateTime? changed { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
    }
    public class jsonProvince
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("namePrint")]
        public string? namePrint { get; set; }
        /// <summary>
        /// It is typed as object, so System.Text.Json stores any JSON value here unconverted, as a
        /// JsonElement.
        /// </summary>
        [JsonPropertyName("defTownId")]
        public object? defTownId { get; set; }
        [JsonPropertyName("impName")]
        public string? impName { get; set; }
        [JsonPropertyName("timeDiff")]
        public int? timeDiff { get; set; }
        [JsonPropertyName("changed")]
        public DateTime? changed { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
    }
}
