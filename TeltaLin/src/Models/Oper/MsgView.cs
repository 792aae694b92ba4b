/*
 * Uses public fields rather than properties to hold a message's unit count, cost parts,
 * subtract_nds flag, notification and ChunkView list.
 */
using System;
using System.Collections.Generic;

namespace TeltaLin.Models.Oper {
    public class MsgView {
        public Int32 units;
        public decimal tarif_cost;
        public decimal extra_cost;
        public decimal nds_cost;
        public Int32 subtract_nds;
        public string notification;
        public List<ChunkView> chunks;
    }
}
