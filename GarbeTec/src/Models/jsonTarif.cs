/*
 * Models a tariff read from JSON with its Unit, its service as a DefService and its Msgtype. The
 * Unit and Msgtype used here are the namespace-level types with non-nullable ids, distinct from
 * the nested types of the same names in MsgListRequestResult.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    public class jsonTarif
    {
        [JsonPropertyName("id")]
        public int? id { get; set; }
        [JsonPropertyName("name")]
        public string? name { get; set; }
        /// <summary>
        /// Non-nullable decimal: an absent profit or nds reads as 0, and a JSON null throws.
        /// </summary>
        [JsonPropertyName("profit")]
        public decimal profit { get; set; }
        [JsonPropertyName("nds")]
        public decimal nds { get; set; }
        [JsonPropertyName("closed")]
        public object? closed { get; set; }
        [JsonPropertyName("unit")]
        public Unit? unit { get; set; }
        /// <summary>
        /// created, changed and opened are non-nullable, so absence leaves DateTime.MinValue and
        /// null throws, while closed, typed object?, takes any value.
        /// </summary>
        [JsonPropertyName("created")]
        public DateTime created { get; set; }
        [JsonPropertyName("changed")]
        public DateTime changed { get; set; }
        [JsonPropertyName("opened")]
        public DateTime opened { get; set; }
        /// <summary>
        /// The key service binds to defService, and the key operator below binds to operatorid.
        /// </summary>
        [JsonPropertyName("service")]
        public DefService? defService { get; set; }
        [JsonPropertyName("msgtype")]
        public Msgtype? msgtype { get; set; }
        [JsonPropertyName("operator")]
        public object? operatorid { get; set; }
        [JsonPropertyName("externalId")]
        public object? externalId { get; set; }
        /// <summary>
        /// Plain bool, so an absent subtractNds reads as false.
        /// </summary>
        [JsonPropertyName("subtractNds")]
        public bool subtractNds { get; set; }
        [JsonPropertyName("telexHi")]
        public string telexHi { get; set; }
        [JsonPropertyName("telexLo")]
        public string telexLo { get; set; }
    }

    /// <summary>
    /// Service embedded in a tariff; its id and dates are non-nullable, so a null in any of them
    /// throws.
    /// </summary>
    public class DefService
    {
        [JsonPropertyName("id")]
        public int id { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }

        [JsonPropertyName("created")]
        public DateTime created { get; set; }

        [JsonPropertyName("closed")]
        public object closed { get; set; }

        [JsonPropertyName("changed")]
        public DateTime changed { get; set; }

        [JsonPropertyName("startLabel")]
        public object startLabel { get; set; }

        [JsonPropertyName("endLabel")]
        public object endLabel { get; set; }

        [JsonPropertyName("operator")]
        public object operatorId { get; set; }
    }

    /// <summary>
    /// id and groupId are non-nullable int here, so absence gives 0 and null throws.
    /// </summary>
    public class Msgtype
    {
        [JsonPropertyName("id")]
        public int id { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }

        [JsonPropertyName("groupId")]
        public int groupId { get; set; }
    }

    /// <summary>
    /// Unit of a tariff with a non-nullable id.
    /// </summary>
    public class Unit
    {
        [JsonPropertyName("id")]
        public int id { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }
    }
}
