/*
 * Binds a JSON object and its nested role object by camelCase key. Every property in both types is
 * nullable, so absent keys leave null rather than default values.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    public class jsonOperator
    {
        [JsonPropertyName("id")]
        public int? id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("created")]
        public DateTime? created { get; set; }
        /// <summary>
        /// Unlike closed in the place and settings types, this one is a typed nullable date, so a
        /// non-date JSON value here makes deserialization throw.
        /// </summary>
        [JsonPropertyName("closed")]
        public DateTime? closed { get; set; }
        [JsonPropertyName("changed")]
        public DateTime? changed { get; set; }
        [JsonPropertyName("externalId")]
        public int? externalId { get; set; }
        [JsonPropertyName("login")]
        public string? login { get; set; }
        [JsonPropertyName("password")]
        public string? password { get; set; }
        [JsonPropertyName("placeId")]
        public int? placeId { get; set; }
        [JsonPropertyName("placeNum")]
        public string? placeNum { get; set; }
        [JsonPropertyName("parentId")]
        public int? parentId { get; set; }
        /// <summary>
        /// It holds the nested role object and is null when that key is missing or null.
        /// </summary>
        [JsonPropertyName("userRole")]
        public UserRole? userRole { get; set; }
    }
    public class UserRole
    {
        [JsonPropertyName("id")]
        public int? id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
    }
}
