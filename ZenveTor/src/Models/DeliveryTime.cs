namespace ZenveTor.Models;

/// <summary>A send time of a delivery address (ucDeliveryTime).</summary>
public class DeliveryTime
{
    public int id { get; set; }
    public int deliveryAddressId { get; set; }
    public string day { get; set; }
    public string time { get; set; }
    public string note { get; set; }
}
