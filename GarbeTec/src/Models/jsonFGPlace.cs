/*
 * Binds one JSON object to properties by camelCase key. All of them are nullable except created: a
 * missing created reads as DateTime.MinValue, while a JSON null there makes deserialization throw.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    public class jsonFGPlace
    {
        [JsonPropertyName("id")]
        public int? id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("created")]
        public DateTime created { get; set; }
        [JsonPropertyName("changed")]
        public DateTime? changed { get; set; }
        /// <summary>
        /// It is typed as object, so its value arrives as an unconverted JsonElement.
        /// </summary>
        [JsonPropertyName("closed")]
        public object? closed { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
        [JsonPropertyName("telexTown")]
        public string? telexTown { get; set; }
        [JsonPropertyName("telexIndex")]
        public string? telexIndex { get; set; }
        [JsonPropertyName("receiveId")]
        public int? receiveId { get; set; }
        [JsonPropertyName("regionId")]
        public int? regionId { get; set; }
    }
}
