/*
 * A plain data record for an e-mail delivery address, with its template, formatting settings and
 * audit fields. lineLength and packSize are held as strings, not numbers, and templateId, created
 * and changed may be null.
 */
using System;

namespace ZenveTor.Models;

/// <summary>An e-mail delivery address (ucDeliveryAddress, ucBroadcasts); ads is the count of adverts waiting for it.</summary>
public class DeliveryAddress
{
    public int id { get; set; }
    public string name { get; set; }
    public string email { get; set; }
    public string copy { get; set; }
    public string encoding { get; set; }
    public string lineBreak { get; set; }
    public int? templateId { get; set; }
    public string templateName { get; set; }
    public bool secondary { get; set; }
    public bool attachment { get; set; }
    public string lineLength { get; set; }
    public string packSize { get; set; }
    public string subject { get; set; }
    public string extension { get; set; }
    public string comment { get; set; }
    public string text { get; set; }
    /// <summary>
    /// This count is not nullable, so it stays 0 unless it is set.
    /// </summary>
    public int ads { get; set; }
    public DateTime? created { get; set; }
    public DateTime? changed { get; set; }
    public string operatorName { get; set; }
}
