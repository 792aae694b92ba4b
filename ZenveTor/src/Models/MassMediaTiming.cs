/*
 * A plain record of an outlet's timing: an optional date range, plus day bounds and block and
 * forbid times held as strings. It is linked to the outlet by outletId.
 */
using System;

namespace ZenveTor.Models;

/// <summary>An outlet's release timing (ucMassMediaTiming).</summary>
public class MassMediaTiming
{
    public int id { get; set; }
    public int outletId { get; set; }
    public DateTime? dateFrom { get; set; }
    public DateTime? dateTo { get; set; }
    public string dayFrom { get; set; }
    public string dayTo { get; set; }
    public string blockBefore { get; set; }
    public string blockAt { get; set; }
    public string forbidAt { get; set; }
    public string note { get; set; }
    public string operatorName { get; set; }
}
