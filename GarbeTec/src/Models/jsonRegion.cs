/*
 * JSON shape of a region: the key abc_code binds to abcCode, the other keys match their property
 * names, and every value-type field is nullable, so absent or null values read as null.
 */
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    class jsonRegion
    {
        [JsonPropertyName("id")]
        public int? id { get; set; }
        [JsonPropertyName("abc_code")]
        public string? abcCode { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("billingProc")]
        public object? billingProc { get; set; }
        [JsonPropertyName("note")]
        public string? note { get; set; }
        [JsonPropertyName("locationId")]
        public int? locationId { get; set; }
        [JsonPropertyName("timeZone")]
        public object? timeZone { get; set; }
    }
}
