/*
 * Tarif record and the parts it nests. jsonTarif has a nullable id, a name, profit and nds
 * amounts, three timestamps, the subtractNds flag and telexHi and telexLo strings. It holds one
 * Unit, one DefService and one Msgtype. closed, operatorId and externalId are object-typed.
 */
using System;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    /// <summary>
    /// Carries an id, a name and times; closed, startLabel, endLabel and operatorId are object,
    /// while jsonTlxService types its labels as string.
    /// </summary>
    public class DefService {
        public int id { get; set; }
        public string name { get; set; }
        public DateTime created { get; set; }
        public object closed { get; set; }
        public DateTime changed { get; set; }
        public object startLabel { get; set; }
        public object endLabel { get; set; }
        public object operatorId { get; set; }
    }

    /// <summary>
    /// An id and name together with a groupId.
    /// </summary>
    public class Msgtype {
        public int id { get; set; }
        public string name { get; set; }
        public int groupId { get; set; }
    }

    /// <summary>
    /// A plain id and name pair.
    /// </summary>
    public class Unit {
        public int id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// The value-type members other than id are non-nullable, so they default to 0, false or
    /// DateTime.MinValue when unset.
    /// </summary>
    class jsonTarif {
        public int? id { get; set; }
        public string name { get; set; }
        public decimal profit { get; set; }
        public decimal nds { get; set; }
        public object closed { get; set; }
        public Unit unit { get; set; }
        public DateTime created { get; set; }
        public DateTime changed { get; set; }
        public DateTime opened { get; set; }
        public DefService defService { get; set; }
        public Msgtype msgtype { get; set; }
        public object operatorId { get; set; }
        public object externalId { get; set; }
        public bool subtractNds { get; set; }
        public string telexHi { get; set; }
        public string telexLo { get; set; }
    }
}
