/*
 * Value object for one requested change to a collection: a position id plus the add or delete
 * state that ReplacePositions and Factory.Create read.
 */
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Positions;

public class PositionCollectionItemInfo : ValueObject
{
    /// <summary>
    /// PositionId has a public setter while State can only be set at creation.
    /// </summary>
    public Id PositionId { get; set; }
    public GradeCollectionInfo.EntityState State { get; private set; }

    private PositionCollectionItemInfo(Id positionId, GradeCollectionInfo.EntityState state)
    {
        PositionId = positionId;
        State = state;
    }

    public static PositionCollectionItemInfo Create(Id positionId, GradeCollectionInfo.EntityState state)
    {
        return new PositionCollectionItemInfo(positionId, state);
    }

    /// <summary>
    /// Both fields count toward equality, which is what lets Factory.Create's GroupBy detect
    /// repeated rows.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return PositionId;
        yield return State;
    }
}
