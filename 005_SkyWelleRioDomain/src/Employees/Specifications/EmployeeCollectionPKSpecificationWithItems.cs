/*
 * Selects one employee collection by property and collection id, with its items included.
 */
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Domain.Employees.Specifications;

/// <summary>
/// The employee collection with its items.
/// </summary>
public class EmployeeCollectionPKSpecificationWithItems : Specification<EmployeeCollection>
{
    /// <summary>
    /// Both ids must match, so a collection id from another property finds nothing.
    /// </summary>
    public EmployeeCollectionPKSpecificationWithItems(Id propertyId, Id collectionId) : base(x => x.PropertyId == propertyId && x.CollectionId == collectionId)
    {
        AddInclude(x => x.EmployeeCollectionItems);
    }
}
