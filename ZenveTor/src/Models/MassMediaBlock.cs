/*
 * A plain record of an outlet's block over an optional date range, linked to the outlet by
 * outletId.
 */
using System;

namespace ZenveTor.Models;

/// <summary>An outlet's release block (ucMassMediaBlocks).</summary>
public class MassMediaBlock
{
    public int id { get; set; }
    public int outletId { get; set; }
    public DateTime? dateFrom { get; set; }
    public DateTime? dateTo { get; set; }
    public string note { get; set; }
}
