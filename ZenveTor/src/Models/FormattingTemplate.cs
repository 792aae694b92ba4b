/*
 * Plain data record for one formatting template of a delivery address, with its template text and
 * who last changed it and when.
 */
using System;

namespace ZenveTor.Models;

/// <summary>A formatting template of a delivery address (ucFormattingTemplates).</summary>
public class FormattingTemplate
{
    public int id { get; set; }
    public int deliveryAddressId { get; set; }
    public string name { get; set; }
    public string note { get; set; }
    public string template { get; set; }
    /// <summary>
    /// Nullable, so a template with no recorded change time holds null here.
    /// </summary>
    public DateTime? changed { get; set; }
    public string operatorName { get; set; }
}
