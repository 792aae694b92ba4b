/*
 * Binds a JSON object's id, name and archive flag; archive reads false when absent, unlike the two
 * nullable properties.
 */
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    internal class jsonMsgState
    {
        [JsonPropertyName("id")]
        public int? id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        [JsonPropertyName("archive")]
        public bool archive { get; set; }
    }
}
