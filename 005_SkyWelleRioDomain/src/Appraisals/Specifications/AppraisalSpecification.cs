/*
 * A specification over Appraisal whose constructor sets no criteria of its own.
 */
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

public class AppraisalSpecification : Specification<Appraisal>
{
    public AppraisalSpecification()
    {
    }
}
