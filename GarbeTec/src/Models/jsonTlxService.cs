/*
 * JSON shape of a telex service with its service kinds, read from the key svcKindLists into
 * svcKinds. Each SvcKind carries the same fields as jsonSvcKind, but closed is typed object, so
 * any JSON value, null included, is accepted there. Flags are plain bool and read as false when
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    /// <summary>
    /// id is int, so an absent id gives 0 and a JSON null throws.
    /// </summary>
    class jsonTlxService
    {
        [JsonPropertyName("id")]
        public int id { get; set; }
        [JsonPropertyName("name")]
        public string name { get; set; }
        [JsonPropertyName("startLabel")]
        public string startLabel { get; set; }
        [JsonPropertyName("endLabel")]
        public string endLabel { get; set; }
        /// <summary>
        /// The key svcKindLists differs from the property name; the list stays null when the key is
        /// absent.
        /// </summary>
        [JsonPropertyName("svcKindLists")]
        public List<SvcKind> svcKinds { get; set; }
    }

    public class SvcKind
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
        /// created and changed are non-nullable: absence leaves DateTime.MinValue, and null throws.
        /// </summary>
        [JsonPropertyName("created")]
        public DateTime created { get; set; }

        [JsonPropertyName("changed")]
        public DateTime changed { get; set; }

        [JsonPropertyName("closed")]
        public object closed { get; set; }

        [JsonPropertyName("startLabel")]
        public string startLabel { get; set; }

        [JsonPropertyName("endLabel")]
        public string endLabel { get; set; }

        /// <summary>
        /// Bound to the key operator; nullable, so a missing operator stays null.
        /// </summary>
        [JsonPropertyName("operator")]
        public int? operatorId { get; set; }

        /// <summary>
        /// The flags are plain bool: absent keys read as false, and a JSON null throws.
        /// </summary>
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
