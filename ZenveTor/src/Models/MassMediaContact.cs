/*
 * A plain record of one outlet contact, with two phones, fio and e-mail, linked to the outlet by
 * outletId.
 */
namespace ZenveTor.Models;

/// <summary>An outlet's contact (ucMassMediaContact).</summary>
public class MassMediaContact
{
    public int id { get; set; }
    public int outletId { get; set; }
    public string phone1 { get; set; }
    public string phone2 { get; set; }
    public string fio { get; set; }
    public string email { get; set; }
}
