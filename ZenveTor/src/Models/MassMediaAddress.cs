/*
 * A plain record of one address, tied to its outlet through outletId.
 */
namespace ZenveTor.Models;

/// <summary>An outlet's address (ucMassMediaAddress).</summary>
public class MassMediaAddress
{
    public int id { get; set; }
    public int outletId { get; set; }
    public string name { get; set; }
}
