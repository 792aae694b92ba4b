/*
 * Kind record with id, name, a required flag, the strings p1 to p3, timestamps, start and end
 * labels and an optional operatorId. The six f-prefixed flags are plain bools that default to
 * false. closed is object, so its value keeps no fixed type.
 */
using System;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonKindReq {
        public int id { get; set; }
        public string name { get; set; }
        public bool required { get; set; }
        public string p1 { get; set; }
        public string p2 { get; set; }
        public string p3 { get; set; }
        public DateTime created { get; set; }
        public DateTime changed { get; set; }
        public object closed { get; set; }
        public string startLabel { get; set; }
        public string endLabel { get; set; }
        public int? operatorId { get; set; }
        public bool fneedtg { get; set; }
        public bool fnotification { get; set; }
        public bool fprintcopy { get; set; }
        public bool fserve { get; set; }
        public bool fsecond { get; set; }
        public bool fneedrequest { get; set; }
    }
}
