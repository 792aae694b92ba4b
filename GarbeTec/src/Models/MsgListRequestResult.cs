/*
 * Describes the JSON shape of a paged message list: the root holds the messages and the total
 * element and page counts. Each Message nests its Operator, its Service with Tariff, Unit and
 * Msgtype, its Call with BillAbocharge entries, its Chunk list and its State. Each property is
 * bound to a JSON key by JsonPropertyName, so the C# names, some in snake_case, can differ from
 * the camelCase keys. Properties typed object receive a JsonElement when System.Text.Json fills
 * them, and value-type properties without ? reject a JSON null with a JsonException.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    /// <summary>
    /// Root of one page: the messages on it, plus totals that stay null when the response leaves
    /// them out.
    /// </summary>
    public class MsgListRequestResult
    {
        [JsonPropertyName("messages")]
        public List<Message> messages { get; set; }

        /// <summary>
        /// int? so an absent or null count stays null rather than becoming 0.
        /// </summary>
        [JsonPropertyName("totalElements")]
        public int? totalElements { get; set; }

        [JsonPropertyName("totalPages")]
        public int? totalPages { get; set; }

        /// <summary>
        /// Charge entry attached to a Call. Its amounts are double, unlike the decimal amounts on
        /// Message, so a value such as 0.1 is held only approximately here.
        /// </summary>
        public class BillAbocharge
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("cost")]
            public double? cost { get; set; }

            [JsonPropertyName("extracost")]
            public double? extracost { get; set; }

            [JsonPropertyName("ndscost")]
            public double? ndscost { get; set; }

            [JsonPropertyName("note")]
            public string note { get; set; }

            [JsonPropertyName("created")]
            public DateTime? created { get; set; }

            [JsonPropertyName("operatorId")]
            public int? operatorId { get; set; }

            [JsonPropertyName("terminal")]
            public string terminal { get; set; }

            [JsonPropertyName("chargeStateId")]
            public int? chargeStateId { get; set; }

            [JsonPropertyName("ourCost")]
            public double? ourCost { get; set; }

            [JsonPropertyName("tarifId")]
            public int? tarifId { get; set; }

            /// <summary>
            /// Typed object, so whatever JSON value arrives is kept as a JsonElement without a
            /// fixed type; a JSON null leaves it null.
            /// </summary>
            [JsonPropertyName("accountNo")]
            public object accountNo { get; set; }

            [JsonPropertyName("billContract")]
            public object billContract { get; set; }

            [JsonPropertyName("ourNds")]
            public double? ourNds { get; set; }

            [JsonPropertyName("chgtypeId")]
            public int? chgtypeId { get; set; }
        }

        /// <summary>
        /// Call data linked to a message. Many identifiers are object or string, so both numeric
        /// and textual JSON values deserialize into them.
        /// </summary>
        public class Call
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("aonPhone")]
            public string aonPhone { get; set; }

            [JsonPropertyName("callPhone")]
            public string callPhone { get; set; }

            [JsonPropertyName("reverseCall")]
            public object reverseCall { get; set; }

            [JsonPropertyName("abonentId")]
            public string abonentId { get; set; }

            [JsonPropertyName("contractId")]
            public object contractId { get; set; }

            [JsonPropertyName("contractNo")]
            public object contractNo { get; set; }

            [JsonPropertyName("fgplaceId")]
            public object fgplaceId { get; set; }

            [JsonPropertyName("fgabonentId")]
            public object fgabonentId { get; set; }

            [JsonPropertyName("created")]
            public DateTime? created { get; set; }

            [JsonPropertyName("changed")]
            public DateTime? changed { get; set; }

            [JsonPropertyName("closed")]
            public DateTime? closed { get; set; }

            [JsonPropertyName("inn")]
            public string inn { get; set; }

            [JsonPropertyName("kpp")]
            public string kpp { get; set; }

            [JsonPropertyName("name")]
            public string name { get; set; }

            [JsonPropertyName("address")]
            public string address { get; set; }

            [JsonPropertyName("jAddress")]
            public string jAddress { get; set; }

            [JsonPropertyName("payPhone")]
            public string payPhone { get; set; }

            [JsonPropertyName("phoneTown")]
            public object phoneTown { get; set; }

            /// <summary>
            /// Non-nullable bool: a missing key reads as false, and a JSON null throws.
            /// </summary>
            [JsonPropertyName("chargeNds")]
            public bool chargeNds { get; set; }

            [JsonPropertyName("fgplaceNum")]
            public object fgplaceNum { get; set; }

            [JsonPropertyName("cdrCallId")]
            public object cdrCallId { get; set; }

            [JsonPropertyName("keyWord")]
            public object keyWord { get; set; }

            [JsonPropertyName("userLoginId")]
            public int? userLoginId { get; set; }

            [JsonPropertyName("operatorId")]
            public int? operatorId { get; set; }

            [JsonPropertyName("limitSum")]
            public object limitSum { get; set; }

            [JsonPropertyName("regionId")]
            public int? regionId { get; set; }

            [JsonPropertyName("receiveId")]
            public int? receiveId { get; set; }

            [JsonPropertyName("fAutoHeader")]
            public object fAutoHeader { get; set; }

            [JsonPropertyName("completed")]
            public DateTime? completed { get; set; }

            [JsonPropertyName("fAvance")]
            public object fAvance { get; set; }

            /// <summary>
            /// Null when the key is absent; an empty JSON array gives an empty list.
            /// </summary>
            [JsonPropertyName("billAbocharges")]
            public List<BillAbocharge> billAbocharges { get; set; }
        }

        /// <summary>
        /// One piece of a message's text, held in Message.chunks in the order the JSON array lists
        /// them.
        /// </summary>
        public class Chunk
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("text")]
            public string text { get; set; }

            [JsonPropertyName("fullText")]
            public string fullText { get; set; }

            [JsonPropertyName("header")]
            public string header { get; set; }

            [JsonPropertyName("serialNo")]
            public int? serialNo { get; set; }

            [JsonPropertyName("units")]
            public int? units { get; set; }

            [JsonPropertyName("words")]
            public int? words { get; set; }

            [JsonPropertyName("chars")]
            public int? chars { get; set; }

            [JsonPropertyName("sent")]
            public DateTime? sent { get; set; }

            /// <summary>
            /// String here, while State.tlgChanell under the same key is int?, so a value that is
            /// not a JSON number fails there but not here.
            /// </summary>
            [JsonPropertyName("tlgChanell")]
            public string tlgChanell { get; set; }

            [JsonPropertyName("sector")]
            public string sector { get; set; }

            [JsonPropertyName("chanellNo")]
            public int? chanellNo { get; set; }

            [JsonPropertyName("fullSerial")]
            public string fullSerial { get; set; }

            [JsonPropertyName("msgRawtelex")]
            public object msgRawtelex { get; set; }

            [JsonPropertyName("resolvedFullText")]
            public string resolvedFullText { get; set; }
        }

        /// <summary>
        /// A single message. C# names often differ from their keys: operator_id reads operatorId
        /// and our_cost reads ourCost.
        /// </summary>
        public class Message
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("note")]
            public string note { get; set; }

            /// <summary>
            /// Non-nullable: a message without a created key keeps DateTime.MinValue, and a null
            /// value throws.
            /// </summary>
            [JsonPropertyName("created")]
            public DateTime created { get; set; }

            [JsonPropertyName("closed")]
            public object closed { get; set; }

            /// <summary>
            /// The @ prefix lets the keyword operator serve as the property name; this holds the
            /// nested object, while operator_id holds only the bare id.
            /// </summary>
            [JsonPropertyName("operator")]
            public Operator @operator { get; set; }

            [JsonPropertyName("operatorId")]
            public int? operator_id { get; set; }

            [JsonPropertyName("units")]
            public int? units { get; set; }

            [JsonPropertyName("terminal")]
            public string terminal { get; set; }

            [JsonPropertyName("service")]
            public Service service { get; set; }

            [JsonPropertyName("cost")]
            public decimal? cost { get; set; }

            /// <summary>
            /// With default case-sensitive options, extracost here and extraCost further down are
            /// separate keys read into separate properties; the same holds for ndscost and ndsCost.
            /// </summary>
            [JsonPropertyName("extracost")]
            public decimal? extracost { get; set; }

            [JsonPropertyName("ndscost")]
            public decimal? ndscost { get; set; }

            [JsonPropertyName("msgtypeId")]
            public int? msgtype_id { get; set; }

            [JsonPropertyName("ourCost")]
            public decimal? our_cost { get; set; }

            [JsonPropertyName("ourNds")]
            public decimal? our_nds { get; set; }

            [JsonPropertyName("discount")]
            public decimal? discount { get; set; }

            [JsonPropertyName("discountExtra")]
            public decimal? discount_extra { get; set; }

            [JsonPropertyName("changed")]
            public DateTime? changed { get; set; }

            [JsonPropertyName("call")]
            public Call call { get; set; }

            [JsonPropertyName("notification")]
            public string notification { get; set; }

            /// <summary>
            /// The f-prefixed flags are plain bool, so absent keys read as false and nulls throw.
            /// </summary>
            [JsonPropertyName("fRequest")]
            public bool f_request { get; set; }

            [JsonPropertyName("copyDestId")]
            public object copy_dest_id { get; set; }

            [JsonPropertyName("fSendRequest")]
            public bool f_send_request { get; set; }

            [JsonPropertyName("parentId")]
            public object parent_id { get; set; }

            [JsonPropertyName("fMessageCopy")]
            public bool f_message_copy { get; set; }

            [JsonPropertyName("fAutoHeader")]
            public bool f_auto_header { get; set; }

            [JsonPropertyName("fForward")]
            public bool f_forward { get; set; }

            [JsonPropertyName("tlgplaceNo")]
            public object tlgplace_no { get; set; }

            [JsonPropertyName("fgnote")]
            public string fgnote { get; set; }

            [JsonPropertyName("tarifCost")]
            public decimal? tarif_cost { get; set; }

            [JsonPropertyName("extraCost")]
            public decimal? extra_cost { get; set; }

            [JsonPropertyName("ndsCost")]
            public decimal? nds_cost { get; set; }

            /// <summary>
            /// Null when chunks is absent; otherwise one Chunk per array element.
            /// </summary>
            [JsonPropertyName("chunks")]
            public List<Chunk> chunks { get; set; }

            /// <summary>
            /// The message's State object, itself able to hold a further State.
            /// </summary>
            [JsonPropertyName("state")]
            public State state { get; set; }
        }

        /// <summary>
        /// Nested Msgtype with nullable id and groupId; inside this class the name resolves to this
        /// type, not to GarbeTec.Models.Msgtype, whose fields are non-nullable int.
        /// </summary>
        public class Msgtype
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("name")]
            public string name { get; set; }

            [JsonPropertyName("groupId")]
            public int? groupId { get; set; }
        }

        /// <summary>
        /// Service of a message, carrying its Tariff; closed, the labels and operatorId are object
        /// and accept any JSON value.
        /// </summary>
        public class Service
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("name")]
            public string name { get; set; }

            [JsonPropertyName("created")]
            public DateTime? created { get; set; }

            [JsonPropertyName("closed")]
            public object closed { get; set; }

            [JsonPropertyName("tariff")]
            public Tariff tariff { get; set; }

            [JsonPropertyName("changed")]
            public DateTime? changed { get; set; }

            [JsonPropertyName("startLabel")]
            public object startLabel { get; set; }

            [JsonPropertyName("endLabel")]
            public object endLabel { get; set; }

            [JsonPropertyName("operatorId")]
            public object operatorId { get; set; }
        }

        /// <summary>
        /// Status record of a message. It holds another State under the key state, so the JSON can
        /// nest states to any depth, and each level is deserialized as this same type.
        /// </summary>
        public class State
        {
            /// <summary>
            /// messageId and id are non-nullable int: absence gives 0, and a JSON null throws.
            /// </summary>
            [JsonPropertyName("messageId")]
            public int messageId { get; set; }

            [JsonPropertyName("state")]
            public State state { get; set; }

            [JsonPropertyName("prepared")]
            public DateTime? prepared { get; set; }

            [JsonPropertyName("sended")]
            public DateTime? sended { get; set; }

            [JsonPropertyName("destId")]
            public object destId { get; set; }

            [JsonPropertyName("operatorId")]
            public int? operatorId { get; set; }

            [JsonPropertyName("locked")]
            public DateTime? locked { get; set; }

            /// <summary>
            /// int? here but string in Chunk under the same key, so the two types are not
            /// interchangeable.
            /// </summary>
            [JsonPropertyName("tlgChanell")]
            public int? tlgChanell { get; set; }

            [JsonPropertyName("sector")]
            public string sector { get; set; }

            [JsonPropertyName("created")]
            public object created { get; set; }

            [JsonPropertyName("msgtypeId")]
            public object msgtypeId { get; set; }

            [JsonPropertyName("parentId")]
            public object parentId { get; set; }

            [JsonPropertyName("tlgprio")]
            public object tlgprio { get; set; }

            [JsonPropertyName("outtelexId")]
            public object outtelexId { get; set; }

            [JsonPropertyName("id")]
            public int id { get; set; }

            [JsonPropertyName("name")]
            public string name { get; set; }

            [JsonPropertyName("archive")]
            public bool archive { get; set; }
        }

        /// <summary>
        /// Tariff of a Service; profit and nds stay null when absent, unlike jsonTarif, where they
        /// are non-nullable decimal and read as 0.
        /// </summary>
        public class Tariff
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("name")]
            public string name { get; set; }

            [JsonPropertyName("profit")]
            public decimal? profit { get; set; }

            [JsonPropertyName("nds")]
            public decimal? nds { get; set; }

            [JsonPropertyName("closed")]
            public DateTime? closed { get; set; }

            [JsonPropertyName("unit")]
            public Unit unit { get; set; }

            [JsonPropertyName("created")]
            public DateTime? created { get; set; }

            [JsonPropertyName("changed")]
            public DateTime? changed { get; set; }

            [JsonPropertyName("opened")]
            public DateTime? opened { get; set; }

            [JsonPropertyName("msgtype")]
            public Msgtype msgtype { get; set; }

            [JsonPropertyName("operatorId")]
            public int? operatorId { get; set; }

            [JsonPropertyName("externalId")]
            public int? externalId { get; set; }

            /// <summary>
            /// Three states: true, false, or null when the key is absent or null.
            /// </summary>
            [JsonPropertyName("subtractNds")]
            public bool? subtractNds { get; set; }
        }

        /// <summary>
        /// Nested Unit with a nullable id; inside this class it takes precedence over
        /// GarbeTec.Models.Unit.
        /// </summary>
        public class Unit
        {
            [JsonPropertyName("id")]
            public int? id { get; set; }

            [JsonPropertyName("name")]
            public string name { get; set; }
        }

        /// <summary>
        /// id is non-nullable here, unlike most ids in this file, so a null id throws.
        /// </summary>
        public class Operator
        {
            [JsonPropertyName("id")]
            public int id { get; set; }

            [JsonPropertyName("name")]
            public string name { get; set; }

            [JsonPropertyName("login")]
            public string login { get; set; }

            /// <summary>
            /// object, so a number, a string or null is accepted alike.
            /// </summary>
            [JsonPropertyName("placeId")]
            public object placeId { get; set; }

            [JsonPropertyName("placeNum")]
            public object placeNum { get; set; }
        }
    }
}
