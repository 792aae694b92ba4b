/*
 * JSON shape of a service kind with its text parameters p1 to p3, label strings, dates and
 * f-prefixed flags, each bound to its key by JsonPropertyName. It carries the same fields as
 * SvcKind in jsonTlxService.cs, except that closed is DateTime? here and object there.
 */
using System;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    class jsonSvcKind
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string name { get; set; }
        [JsonPropertyName("required")]
        public bool required { get; set; }
        [JsonPropertyName("p1")]
        public string p1 { get; set; }
        [JsonPropertyName("p2")]
        public string p2 { get; set; }
        [JsonPropertyName("p3")]
        public string p3 { get; set; }
        /// <summary>
        /// created and changed are non-nullable: absent keys leave DateTime.MinValue and a JSON
        /// null throws; only closed accepts null.
        /// </summary>
        [JsonPropertyName("created")]
        public DateTime created { get; set; }
        [JsonPropertyName("changed")]
        public DateTime changed { get; set; }
        [JsonPropertyName("closed")]
        public DateTime? closed { get; set; }
        [JsonPropertyName("startLabel")]
        public string startLabel { get; set; }
        [JsonPropertyName("endLabel")]
        public string endLabel { get; set; }
        /// <summary>
        /// The key operator, not operatorId, binds to this int?.
        /// </summary>
        [JsonPropertyName("operator")]
        public int? operatorId { get; set; }
        /// <summary>
        /// The flags are plain bool, so absent keys read as false.
        /// </summary>
        [JsonPropertyName("fsecond")]
        public bool fsecond { get; set; }
        [JsonPropertyName("fserve")]
        public bool fserve { get; set; }
        [JsonPropertyName("fneedtg")]
        public bool fneedtg { get; set; }
        [JsonPropertyName("fnotification")]
        public bool fnotification { get; set; }
        [JsonPropertyName("fprintcopy")]
        public bool fprintcopy { get; set; }
        [JsonPropertyName("fneedrequest")]
        public bool fneedrequest { get; set; }
    }
}
