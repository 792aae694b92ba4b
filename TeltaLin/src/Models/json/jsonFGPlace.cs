/*
 * Place record with id, name, created and changed times, operator and region ids, and a nullable
 * receiveId. closed, telexTown and telexIndex are object, so their values keep no fixed type.
 */
using System;
using System.Runtime.CompilerServices;

namespace TeltaLin.Models.json {
    class jsonFGPlace {
        public int id { get; set; }
        public string name { get; set; }
        public DateTime created { get; set; }
        public DateTime changed { get; set; }
        public object closed { get; set; }
        public int operatorId { get; set; }
        public object telexTown { get; set; }
        public object telexIndex { get; set; }
        public int? receiveId { get; set; }
        public int regionId { get; set; }
    }
}
