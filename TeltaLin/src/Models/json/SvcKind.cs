/*
 * Holds one service kind deserialized from JSON: its name, the string parameters p1, p2 and p3,
 * start and end labels, dates and a set of boolean flags.
 */
namespace TeltaLin.Models.json;

public class SvcKind
{
    public int id { get; set; }
    public string? name { get; set; }
    public bool required { get; set; }
    public string? p1 { get; set; }
    public string? p2 { get; set; }
    public string? p3 { get; set; }
    public DateTime created { get; set; }
    public DateTime changed { get; set; }
    /// <summary>
    /// closed is object, so it arrives as a raw JsonElement rather than a DateTime like created and
    /// changed.
    /// </summary>
    public object? closed { get; set; }
    public string? startLabel { get; set; }
    public string? endLabel { get; set; }
    public int? operatorId { get; set; }
    public bool fneedtg { get; set; }
    public bool fnotification { get; set; }
    public bool fprintcopy { get; set; }
    public bool fserve { get; set; }
    public bool fsecond { get; set; }
    public bool fneedrequest { get; set; }
   
}
