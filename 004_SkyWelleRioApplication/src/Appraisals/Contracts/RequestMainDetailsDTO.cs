/*
 * Header details of an appraisal request; VisibleActions is nullable but starts as an empty list.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class RequestMainDetailsDTO
{
    public string PropertyName { get; set; }
    public string PropertySymbol { get; set; }
    public string RequestReason { get; set; }
    public string RequesterName { get; set; }
    public DateOnly RequestedOn { get; set; }
    public DateOnly DueDate { get; set; }
    public List<RequestAction>? VisibleActions { get; set; } = [];
}
