/*
 * Describes a territory and the entries that make it up, as JSON records. jsonTerritory carries
 * the territory and its tariff. Each jsonTerritoryItem points back to its territory through
 * territoryId and names a country, province or town, with a flag that marks it excluded.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    /// <summary>
    /// A territory with its tariff.
    /// </summary>
    public class jsonTerritory
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("tariffId")]
        public int? tariffId { get; set; }
        [JsonPropertyName("tariffName")]
        public string? tariffName { get; set; }
        [JsonPropertyName("changed")]
        public DateTime? changed { get; set; }
        [JsonPropertyName("operatorId")]
        public int? operatorId { get; set; }
    }

    /// <summary>
    /// One entry of a territory's composition: a country, a province or a town, included or excluded.
    /// </summary>
    public class jsonTerritoryItem
    {
        /// <summary>
        /// Unlike jsonTerritory.id, this id is nullable, so a missing or null id stays null instead
        /// of becoming 0.
        /// </summary>
        [JsonPropertyName("id")]
        public int? id { get; set; }
        [JsonPropertyName("territoryId")]
        public int territoryId { get; set; }
        [JsonPropertyName("countryId")]
        public int? countryId { get; set; }
        [JsonPropertyName("provinceId")]
        public int? provinceId { get; set; }
        [JsonPropertyName("townId")]
        public int? townId { get; set; }
        [JsonPropertyName("countryName")]
        public string? countryName { get; set; }
        [JsonPropertyName("provinceName")]
        public string? provinceName { get; set; }
        [JsonPropertyName("townName")]
        public string? townName { get; set; }
        /// <summary>
        /// A missing key deserializes to false.
        /// </summary>
        [JsonPropertyName("excluded")]
        public bool excluded { get; set; }
    }
}
