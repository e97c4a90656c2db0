/*
 * Position states numbered 1 to 3, matching Appraisals.Contracts.PositionStates name for name.
 */
namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public enum PositionStates
    {
        Probation = 1,
        InCharge = 2,
        Permanent = 3,
    }
}
