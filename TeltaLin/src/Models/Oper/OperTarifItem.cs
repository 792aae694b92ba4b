/*
 * Pairs a nullable Tarif_id with a Name; both properties only pass values through to private
 * backing fields.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class OperTarifItem {
        private Int32? _tarif_id;
        private string _name;

        public Int32? Tarif_id {
            get => _tarif_id;
            set => _tarif_id = value;
        }

        public string Name {
            get => _name;
            set => _name = value;
        }
    }
}
