using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.AppraisalRules.Specifications;

/// <summary>
/// The designation with the given id.
/// </summary>
public class DesignationPKSpecification : Specification<Designation>
{
    public DesignationPKSpecification(Id designationId) : base(x => x.ID == designationId)
    {
    }
}
