/*
 * Pairs a weighing method's id with its display name.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class WeighingMethodsDTO
{ 
    public int WeighingMethodId { get; set; }
    public string WeighingMethodName { get; set; } = null;
}
