/*
 * Holds one kind record with flags and an optional service link, which sorts and prints by its
 * name.
 */
using System;

namespace GarbeTec.Models;
public class KindReq : IComparable<KindReq>
{
    public int svckind_id { get; set; }
    public string name { get; set; }
    public bool required { get; set; }
    public bool f_serve { get; set; }
    public bool f_notification { get; set; }
    public bool f_printcopy { get; set; }
    public int? service_id { get; set; }

    public override string ToString() => name;

    /// <summary>
    /// Orders by name with culture-sensitive string comparison, and a null argument sorts before
    /// this instance.
    /// </summary>
    public int CompareTo(KindReq compareKindReq)
    {
        if (compareKindReq == null)
            return 1;

        else
            return name.CompareTo(compareKindReq.name);
    }
}
