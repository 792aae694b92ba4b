/*
 * Holds one service kind's requirement flags and orders instances alphabetically by name.
 */
using System;

namespace TeltaLin.Models.Oper
{
    public class KindReq : IComparable<KindReq>
    {
        public int svckind_id { get; set; }
        public string? name { get; set; }
        public bool required { get; set; }
        public bool f_serve { get; set; }
        public bool f_notification { get; set; }
        public bool f_printcopy { get; set; }
        public int? service_id { get; set; }

        public override string ToString()
        {
            return name!;
        }

        public int CompareTo(KindReq compareKindReq)
        {
            // A null argument ranks below any instance, so nulls sort first.
            if (compareKindReq == null)
                return 1;

            else
                return this.name!.CompareTo(compareKindReq.name);
        }
    }
}
