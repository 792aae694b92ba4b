using System;

namespace ZenveTor.Models;

/// <summary>An outlet's rubric and the internal rubric it maps to (ucMassMediaRubrics).</summary>
public class MassMediaRubric
{
    public int id { get; set; }
    public int outletId { get; set; }
    public string name { get; set; }
    public string mark { get; set; }
    public int? rubricId { get; set; }
    public string rubricName { get; set; }
    public DateTime? changed { get; set; }
    public string operatorName { get; set; }
}
