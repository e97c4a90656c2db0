/*
 * Holds only the level number that a level is to be moved to.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class MoveProficiencyLevelRequest
    {
        public int MoveToLevelNumber { get; set; }
    }
}
