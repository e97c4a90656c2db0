/*
 * Request for basic grade details of one property, optionally narrowed by IsActive; no rule
 * applies to that flag, so null passes. Validation requires the request, then checks PropertyId
 * through Id.Create, stopping each rule at its first failure.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GetGradesBasicDetailsRequest
    {
        public int PropertyId { get; set; }
        public bool? IsActive { get; set; } = null;
    }

    public class GetGradesBasicDetailsRequestValidator : AbstractValidator<GetGradesBasicDetailsRequest>
    {
        public GetGradesBasicDetailsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId)
              .NotNull()
              .MustBeValueObject(id => Id.Create(id, nameof(GetGradesBasicDetailsRequest.PropertyId)));
        }
    }
}
