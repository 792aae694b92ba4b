using System;

namespace ZenveTor.Models;

/// <summary>A service of an advert tariff (ucServices).</summary>
public class MediaService
{
    public int id { get; set; }
    public int tariffId { get; set; }
    public string name { get; set; }
    public string mark { get; set; }
    public DateTime? changed { get; set; }
    public string operatorName { get; set; }
}
