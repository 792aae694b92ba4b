/*
 * Pairs a nullable state id with a name; both properties only read and write their private backing
 * fields.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class MsgStateItem {
        private Int32? _state_id;
        private string _name;

        public Int32? State_id {
            get => _state_id;
            set => _state_id = value;
        }

        public string Name {
            get => _name;
            set => _name = value;
        }
    }
}
