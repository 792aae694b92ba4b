/*
 * Maps one JSON object to typed properties with System.Text.Json. An attribute pins each property
 * to its snake_case key, so a naming policy cannot rename it. Nearly every value is nullable, so
 * an absent or null key stays null rather than becoming zero or false. Through chunks, an object
 * can also nest child objects of the same shape.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    internal class jsonArchiveItem
    {
        [JsonPropertyName("call_id")]
        public int? call_id { get; set; }
        [JsonPropertyName("chunk_id")]
        public int? chunk_id { get; set; }
        [JsonPropertyName("parent_id")]
        public int? parent_id { get; set; }
        [JsonPropertyName("aon_phone")]
        public string? aon_phone { get; set; }
        [JsonPropertyName("pay_phone")]
        public string? pay_phone { get; set; }
        [JsonPropertyName("message_id")]
        public int? message_id { get; set; }
        [JsonPropertyName("msgtype_id")]
        public int? msgtype_id { get; set; }
        [JsonPropertyName("tlgplace_no")]
        public int? tlgplace_no { get; set; }
        [JsonPropertyName("serial_no")]
        public int? serial_no { get; set; }
        [JsonPropertyName("full_serial")]
        public string? full_serial { get; set; }
        [JsonPropertyName("tlg_chanell")]
        public string? tlg_chanell { get; set; }
        [JsonPropertyName("sector")]
        public string? sector { get; set; }
        [JsonPropertyName("chanell_no")]
        public int? chanell_no { get; set; }
        [JsonPropertyName("tlindex")]
        public string? tlindex { get; set; }
        [JsonPropertyName("tarif_id")]
        public int? tarif_id { get; set; }
        [JsonPropertyName("tarif_name")]
        public string? tarif_name { get; set; }
        [JsonPropertyName("subtract_nds")]
        public bool? subtract_nds { get; set; }
        /// <summary>
        /// This is the only non-nullable flag here: a missing key leaves it false, and a JSON null
        /// for it makes deserialization throw.
        /// </summary>
        [JsonPropertyName("f_send_request")]
        public bool f_send_request { get; set; }
        /// <summary>
        /// All four amounts are decimal rather than double, so JSON numbers such as 0.1 are read
        /// without binary rounding; each stays null when its key is absent.
        /// </summary>
        [JsonPropertyName("tarif_cost")]
        public decimal? tarif_cost { get; set; }
        [JsonPropertyName("extra_cost")]
        public decimal? extra_cost { get; set; }
        [JsonPropertyName("nds_cost")]
        public decimal? nds_cost { get; set; }
        [JsonPropertyName("full_cost")]
        public decimal? full_cost { get; set; }
        /// <summary>
        /// System.Text.Json reads this from a date string in ISO 8601 form, and any other format
        /// makes deserialization throw.
        /// </summary>
        [JsonPropertyName("created")]
        public DateTime? created { get; set; }
        [JsonPropertyName("sended")]
        public DateTime? sended { get; set; }
        [JsonPropertyName("operator_id")]
        public int? operator_id { get; set; }
        [JsonPropertyName("operatorname")]
        public string? operatorname { get; set; }
        [JsonPropertyName("state_id")]
        public int? state_id { get; set; }
        [JsonPropertyName("state_name")]
        public string? state_name { get; set; }
        [JsonPropertyName("f_forward")]
        public int? f_forward { get; set; }
        [JsonPropertyName("place_id")]
        public int? place_id { get; set; }
        [JsonPropertyName("place_num")]
        public string? place_num { get; set; }
        [JsonPropertyName("chunk_text")]
        public string? chunk_text { get; set; }
        [JsonPropertyName("notification")]
        public string? notification { get; set; }
        /// <summary>
        /// It starts as an empty list, so an object without this key gives no null to guard
        /// against, though an explicit null in the JSON still replaces it; each entry is itself a
        /// full item and can hold its own chunks.
        /// </summary>
        [JsonPropertyName("chunks")]
        public List<jsonArchiveItem> chunks { get; set; } = new List<jsonArchiveItem>();
    }
}
