/*
 * Entity that links a position to a grade within a property. It starts active, and Activate or
 * Deactivate only set the flag, so repeated calls have no further effect.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Positions;

public class PositionGrade(Id propertyId, Id positionId, Id gradeId) : Entity
{
    public bool IsActive { get; private set; } = true;

    public Id PropertyId { get; private set; } = propertyId;
    public Id PositionId { get; private set; } = positionId;
    public Id GradeId { get; private set; } = gradeId;

    public void Deactivate()
    {
        IsActive = false;
    }

    public void Activate()
    {
        IsActive = true;
    }
}
