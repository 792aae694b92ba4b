/*
 * Holds a tariff id and a name in plain backing fields; with default options, JSON keys must read
 * Tarif_id and Name exactly.
 */
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    public class OperTarifItem
    {
        private int? _tarif_id;
        private string _name;


        public int? Tarif_id
        {
            get => _tarif_id;
            set => _tarif_id = value;
        }

        public string? Name
        {
            get => _name;
            set => _name = value;
        }
    }
}
