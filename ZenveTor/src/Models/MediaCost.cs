/*
 * A plain record of one cost row, linked to its service by serviceId. The amounts and the unit and
 * message limits are strings, fee is a flag, and the date range is optional.
 */
using System;

namespace ZenveTor.Models;

/// <summary>A cost of a tariff's service (ucCosts).</summary>
public class MediaCost
{
    public int id { get; set; }
    public int serviceId { get; set; }
    public string constant { get; set; }
    public string factor { get; set; }
    public bool fee { get; set; }
    public string minUnits { get; set; }
    public string maxUnits { get; set; }
    public string minMsgs { get; set; }
    public string maxMsgs { get; set; }
    public string comment { get; set; }
    public string category { get; set; }
    public DateTime? dateFrom { get; set; }
    public DateTime? dateTo { get; set; }
}
