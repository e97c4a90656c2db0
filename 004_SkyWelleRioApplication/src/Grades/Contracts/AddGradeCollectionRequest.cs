/*
 * Request to create a grade collection for a property from a name, an optional alternate name and
 * grade ids, with its validator. Each rule stops at its first failure. PropertyId and each grade
 * id must be non-zero and accepted by Id.Create. CollectionName is required, and both names allow
 * at most 50 characters.
 */
using FluentValidation;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class AddGradeCollectionRequest
    {
        public int PropertyId { get; set; }
        public string CollectionName { get; set; } = null;
        public string CollectionNameAlternate { get; set; }
        public List<int> GradeIds { get; set; } = null;
    }

    public class AddPositionCollectionRequestValidator : AbstractValidator<AddGradeCollectionRequest>
    {
        public AddPositionCollectionRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId).NotEmpty().MustBeValueObject(x => Sky.NetCore.Model.ValueObjects.Id.Create(x, "PropertyId"));

            RuleFor(x => x.CollectionName).NotEmpty().MaximumLength(50); ;
            RuleFor(x => x.CollectionNameAlternate).MaximumLength(50); ;
            RuleForEach(x => x.GradeIds).NotEmpty().MustBeValueObject(x => Sky.NetCore.Model.ValueObjects.Id.Create(x, "GradeId"));
        }
    }
}
