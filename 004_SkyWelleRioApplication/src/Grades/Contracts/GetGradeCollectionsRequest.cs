/*
 * Request naming the property whose grade collections are wanted. The validator requires the
 * request itself, then hands PropertyId to Id.Create, labelled with the property's own name; each
 * rule stops at its first failed check.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GetGradeCollectionsRequest
    {
        public int PropertyId { get; set; }
    }

    public class GetGradeCollectionsRequestValidator : AbstractValidator<GetGradeCollectionsRequest>
    {
        public GetGradeCollectionsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId)
              .NotNull()
              .MustBeValueObject(id => Id.Create(id, nameof(GetGradeCollectionsRequest.PropertyId)));
        }
    }
}
