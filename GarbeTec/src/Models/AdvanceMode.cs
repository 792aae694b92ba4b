/*
 * Pairs a name with an optional flag; both may be null.
 */
using System.Text.Json.Serialization;

namespace GarbeTec.Models
{
    internal class AdvanceMode
    {
        public string? name { get; set; }
        public bool? value { get; set; }
    }
}
