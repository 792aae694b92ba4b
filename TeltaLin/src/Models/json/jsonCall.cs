/*
 * Shapes for a call record and its restrictions. jsonCall holds caller and payer phones, contract,
 * place and abonent ids, timestamps, inn and kpp, addresses, flags, a limit sum, region and
 * operator ids, plus lists of bill charges and restrictions. Most members are nullable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace TeltaLin.Models.json {
    /// <summary>
    /// Ties a restriction string to a message type id.
    /// </summary>
    class jsonRestriction {
        public Int32 msgTypeId { get; set; }
        public string restriction { get; set; }
    }
    class jsonCall {
        public Int32? id { get; set; }
        public string aonPhone { get; set; }
        public string callPhone { get; set; }
        public bool? reverseCall { get; set; }
        public string abonentId { get; set; }
        public int? contractId { get; set; }
        public string contractNo { get; set; }
        public int? fgplaceId { get; set; }
        public int? fgabonentId { get; set; }
        public DateTime? created { get; set; }
        public DateTime? changed { get; set; }
        public bool? closed { get; set; }
        public string inn { get; set; }
        public string kpp { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string jAddress { get; set; }
        public string payPhone { get; set; }
        /// <summary>
        /// Typed object, like fgplaceNum, cdrCallId, keyWord and fAutoHeader, so whatever value it
        /// carries keeps no fixed type.
        /// </summary>
        public object phoneTown { get; set; }
        public bool? chargeNds { get; set; }
        public object fgplaceNum { get; set; }
        public object cdrCallId { get; set; }
        public object keyWord { get; set; }
        public int? userLoginId { get; set; }
        public int? operatorId { get; set; }
        public decimal? limitSum { get; set; }
        public int? regionId { get; set; }
        public int? receiveId { get; set; }
        public object fAutoHeader { get; set; }
        public bool? completed { get; set; }
        /// <summary>
        /// A plain bool, unlike the other flags, so it reads false when it is never set.
        /// </summary>
        public bool favance { get; set; }
        /// <summary>
        /// Uses the BillAbocharge type nested in MsgListRequestResult.
        /// </summary>
        public List<MsgListRequestResult.BillAbocharge> billAbocharges { get; set; }
        public List<jsonRestriction> restrictions { get; set; }
    }
}
