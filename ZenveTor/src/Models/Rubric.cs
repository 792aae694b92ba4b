/*
 * A plain record of an internal rubric, with its last change and its operator name.
 */
using System;

namespace ZenveTor.Models;

/// <summary>An internal rubric (ucRubrics).</summary>
public class Rubric
{
    public int id { get; set; }
    public string name { get; set; }
    public DateTime? changed { get; set; }
    public string operatorName { get; set; }
}
