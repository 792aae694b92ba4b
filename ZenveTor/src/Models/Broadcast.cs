using System;

namespace ZenveTor.Models;

/// <summary>An advert sent to a delivery address (ucBroadcasts).</summary>
public class Broadcast
{
    public int id { get; set; }
    public int deliveryAddressId { get; set; }
    public string message { get; set; }
    public string outletName { get; set; }
    public string rubricName { get; set; }
    public DateTime? created { get; set; }
}
