/*
 * Request for the basic details of a property's grades together with their collections. Validation
 * requires the request, then passes PropertyId to Id.Create, labelled with its property name; each
 * rule stops after its first failing check.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GetGradesWithCollectionsBasicDetailsRequest
    {
        public int PropertyId { get; set; }
    }

    public class GetGradesWithCollectionsBasicDetailsRequestValidator : AbstractValidator<GetGradesWithCollectionsBasicDetailsRequest>
    {
        public GetGradesWithCollectionsBasicDetailsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId)
              .NotNull()
              .MustBeValueObject(id => Id.Create(id, nameof(GetGradesWithCollectionsBasicDetailsRequest.PropertyId)));
        }
    }
}
