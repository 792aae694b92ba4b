/*
 * A plain data record for one media outlet. tariffId and regionId are optional links, outCount and
 * vat are held as strings, and closed and changed stay null until they are set.
 */
using System;

namespace ZenveTor.Models;

/// <summary>A media outlet (ucMassMediaInfo); tariffName, regionName and operatorName come from the server.</summary>
public class MassMedia
{
    public int id { get; set; }
    public string name { get; set; }
    public string screenName { get; set; }
    public string legalName { get; set; }
    public int? tariffId { get; set; }
    public string tariffName { get; set; }
    public int? regionId { get; set; }
    public string regionName { get; set; }
    public string outCount { get; set; }
    public string vat { get; set; }
    public string note { get; set; }
    public DateTime? closed { get; set; }
    public DateTime? changed { get; set; }
    public string operatorName { get; set; }
}
