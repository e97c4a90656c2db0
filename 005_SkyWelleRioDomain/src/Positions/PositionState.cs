/*
 * Fixed enumeration of three position states with ids 1 to 3. It also supplies the resource
 * manager used for localized names and the database column names for the id, name and alternate
 * name.
 */
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Positions;

public class PositionState : Enumeration, ISystemTable
{
    public static readonly PositionState Probation = new PositionState(Id.Of(1), nameof(Probation));
    /// <summary>
    /// The display name here is a literal with a hyphen, while the other two states use nameof.
    /// </summary>
    public static readonly PositionState InCharge = new PositionState(Id.Of(2), "In-Charge");
    public static readonly PositionState Permanent = new PositionState(Id.Of(3), nameof(Permanent));

    private PositionState()
    { }

    private PositionState(Id id, string name) : base(id, name)
    { }

    /// <summary>
    /// Localized state names are looked up from the PositionStates resources.
    /// </summary>
    public override System.Resources.ResourceManager GetResourceManager()
    {
        return Sky.WelleRio.Resources.Resx.PositionStates.ResourceManager;
    }

    public override string GetIdDatabaseField()
    {
        return "PositionStateId";
    }

    public override string GetNameDatabaseField()
    {
        return "PositionStateName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "PositionStateNameAlternate";
    }
}
