/*
 * Models one page of a message list received as JSON: totalElements and totalPages describe the
 * paging, and messages holds the entries. Each jsonMessage nests its service (with tariff, unit
 * and message type), the call with its charges, the text chunks, the processing state, charge
 * details and telex data. The classes hold only data and carry no logic. Binding goes by property
 * name, so under the case-sensitive default matching of System.Text.Json, renaming a property
 * changes which JSON key fills it.
 */
namespace TeltaLin.Models.json;

public partial class MsgListRequestResult
{
    /// <summary>
    /// Money fields here are double while jsonMessage uses decimal, so combining the two needs an
    /// explicit conversion.
    /// </summary>
    public class BillAbocharge
    {
        public int? id { get; set; }
        public double? cost { get; set; }
        public double? extracost { get; set; }
        public double? ndscost { get; set; }
        public string? note { get; set; }
        public DateTime? created { get; set; }
        public int? operatorId { get; set; }
        public string? terminal { get; set; }
        public int? chargeStateId { get; set; }
        public double? ourCost { get; set; }
        public int? tarifId { get; set; }
        /// <summary>
        /// Declared as object, so System.Text.Json fills it with a JsonElement holding whatever
        /// value arrives; read it through JsonElement methods, not by casting.
        /// </summary>
        public object? accountNo { get; set; }
        public object? billContract { get; set; }
        public double? ourNds { get; set; }
        public int? chgtypeId { get; set; }
    }

    public class Call
    {
        public int? id { get; set; }
        public string? aonPhone { get; set; }
        public string? callPhone { get; set; }
        public object? reverseCall { get; set; }
        public string? abonentId { get; set; }
        public object? contractId { get; set; }
        public object? contractNo { get; set; }
        public object? fgplaceId { get; set; }
        public object? fgabonentId { get; set; }
        public DateTime? created { get; set; }
        public DateTime? changed { get; set; }
        public DateTime? closed { get; set; }
        public string? inn { get; set; }
        public string? kpp { get; set; }
        public string? name { get; set; }
        public string? address { get; set; }
        public string? jAddress { get; set; }
        public string? payPhone { get; set; }
        public object? phoneTown { get; set; }
        /// <summary>
        /// Non-nullable: an absent key leaves false, but a JSON null here makes deserialization
        /// fail.
        /// </summary>
        public bool chargeNds { get; set; }
        public object? fgplaceNum { get; set; }
        public object? cdrCallId { get; set; }
        public object? keyWord { get; set; }
        public int? userLoginId { get; set; }
        public int? operatorId { get; set; }
        public object? limitSum { get; set; }
        public int? regionId { get; set; }
        public int? receiveId { get; set; }
        public object? fAutoHeader { get; set; }
        public DateTime? completed { get; set; }
        public object? fAvance { get; set; }
        /// <summary>
        /// Null when the key is absent or null, so check it before iterating.
        /// </summary>
        public List<BillAbocharge>? billAbocharges { get; set; }
    }

    /// <summary>
    /// Holds one text piece of a message with its counters and channel data; the list keeps the
    /// order of the JSON array.
    /// </summary>
    public class Chunk
    {
        public int? id { get; set; }
        public string? text { get; set; }
        public string? fullText { get; set; }
        public string? header { get; set; }
        public int? serialNo { get; set; }
        public int? units { get; set; }
        public int? words { get; set; }
        public int? chars { get; set; }
        public DateTime? sent { get; set; }
        public string? tlgChanell { get; set; }
        public string? sector { get; set; }
        public int? chanellNo { get; set; }
        public string? fullSerial { get; set; }
        public object? msgRawtelex { get; set; }
        public string? resolvedFullText { get; set; }
    }

    /// <summary>
    /// created is a non-nullable DateTime: a missing key yields DateTime.MinValue, while a JSON
    /// null or a non-ISO 8601 string fails the whole page.
    /// </summary>
    public class jsonMessage
    {
        public int? id { get; set; }
        public string? note { get; set; }
        public DateTime created { get; set; }
        /// <summary>
        /// closed is typed object while changed is DateTime?, so a closing time stays a raw
        /// JsonElement and must be parsed by the reader.
        /// </summary>
        public object? closed { get; set; }
        public int? operator_id { get; set; }
        public int? units { get; set; }
        public string? terminal { get; set; }
        public Service? service { get; set; }
        /// <summary>
        /// Money amounts use decimal?, which keeps exact values from the JSON numbers; null means
        /// the key was absent or null.
        /// </summary>
        public decimal? cost { get; set; }
        public decimal? extracost { get; set; }
        public decimal? ndscost { get; set; }
        public int? msgtype_id { get; set; }
        public decimal? our_cost { get; set; }
        public decimal? our_nds { get; set; }
        public decimal? discount { get; set; }
        public decimal? discount_extra { get; set; }
        public DateTime? changed { get; set; }
        public Call? call { get; set; }
        public string? notification { get; set; }
        public bool f_request { get; set; }
        public object? copy_dest_id { get; set; }
        public bool f_send_request { get; set; }
        public object? parent_id { get; set; }
        public bool f_message_copy { get; set; }
        public bool f_auto_header { get; set; }
        public bool f_forward { get; set; }
        public string? fgnote { get; set; }
        public decimal? tarif_cost { get; set; }
        public decimal? extra_cost { get; set; }
        public decimal? nds_cost { get; set; }
        public List<Chunk>? chunks { get; set; }
        public State? state { get; set; }
        public List<BillChargeDetail>? bill_charge_details { get; set; }
        public Telex? telex { get; set; }
    }
    /// <summary>
    /// The int fields here are non-nullable, so a JSON null in any of them aborts deserialization,
    /// while tlgplaceNo alone accepts null.
    /// </summary>
    public class Telex
    {
        public int id { get; set; }
        public string sign { get; set; }
        public string tlindex { get; set; }
        public string tlgend { get; set; }
        public string street { get; set; }
        public string addressee { get; set; }
        public string country { get; set; }
        public string postend { get; set; }
        public int townId { get; set; }
        public string firstAddress { get; set; }
        public string secondAddress { get; set; }
        /// <summary>
        /// Kept as a string, so any date format passes through unparsed.
        /// </summary>
        public string serveDate { get; set; }
        public int firstTlgprio { get; set; }
        public int secondTlgprio { get; set; }
        public string condAddress { get; set; }
        public int? tlgplaceNo { get; set; }
    }
    public class Msgtype
    {
        public int? id { get; set; }
        public string? name { get; set; }
        public int? groupId { get; set; }
    }

    public class Service
    {
        public int? id { get; set; }
        public string? name { get; set; }
        public DateTime? created { get; set; }
        public object? closed { get; set; }
        public Tariff? tariff { get; set; }
        public DateTime? changed { get; set; }
        public object? startLabel { get; set; }
        public object? endLabel { get; set; }
        public object? operatorId { get; set; }
    }

    /// <summary>
    /// The state property is itself a State, so nesting depth is bounded only by the payload and by
    /// the default maximum depth of 64 in the serializer.
    /// </summary>
    public class State
    {
        public int? messageId { get; set; }
        public State? state { get; set; }
        public DateTime? prepared { get; set; }
        public DateTime? sended { get; set; }
        public object? destId { get; set; }
        public int? operatorId { get; set; }
        public DateTime? locked { get; set; }
        public int? tlgChanell { get; set; }
        public string? sector { get; set; }
        public object? created { get; set; }
        public object? msgtypeId { get; set; }
        public object? parentId { get; set; }
        public object? tlgprio { get; set; }
        public object? outtelexId { get; set; }
        public int? id { get; set; }
        public string? name { get; set; }
        /// <summary>
        /// Non-nullable bool: a missing key gives false, and a JSON null fails deserialization.
        /// </summary>
        public bool archive { get; set; }
    }

    public class Tariff
    {
        public int? id { get; set; }
        public string? name { get; set; }
        public decimal? profit { get; set; }
        public decimal? nds { get; set; }
        public DateTime? closed { get; set; }
        public Unit? unit { get; set; }
        public DateTime? created { get; set; }
        public DateTime? changed { get; set; }
        public DateTime? opened { get; set; }
        public Msgtype? msgtype { get; set; }
        public int? operatorId { get; set; }
        public int? externalId { get; set; }
        /// <summary>
        /// bool? here, unlike the plain bools elsewhere, so null stays a third value distinct from
        /// false.
        /// </summary>
        public bool? subtractNds { get; set; }
    }

    public class Unit
    {
        public int? id { get; set; }
        public string? name { get; set; }
    }

    public class BillChargeDetail
    {
        public int? abochargeId { get; set; }
        /// <summary>
        /// Both flags are non-nullable bools bound by their exact names, so a missing key reads as
        /// false.
        /// </summary>
        public bool getfSubstract { get; set; }
        public decimal? billCost { get; set; }
        public int? billingCode { get; set; }
        public int? priceId { get; set; }
        public int? operatorId { get; set; }
        public bool getfCanceled { get; set; }
    }

    /// <summary>
    /// Both totals are nullable, so code computing further pages must handle a missing value.
    /// </summary>
    public int? totalElements { get; set; }
    public int? totalPages { get; set; }
    /// <summary>
    /// Null rather than empty when the key is absent, so check it before counting.
    /// </summary>
    public List<jsonMessage>? messages { get; set; }
}
