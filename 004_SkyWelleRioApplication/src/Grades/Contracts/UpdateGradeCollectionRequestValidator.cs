/*
 * Validates an update to a grade collection. The name is required and capped at 50 characters, and
 * the alternate name is optional with the same cap. Each grade entry needs a non-zero id that
 * Id.Create accepts and a state defined by its enum.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class UpdateGradeCollectionRequestValidator : AbstractValidator<UpdateGradeCollectionRequest>
    {
        public UpdateGradeCollectionRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty()
                ;

            RuleFor(x => x.CollectionName)
                .NotEmpty()
                .MaximumLength(50)
                ;

            RuleFor(x => x.CollectionNameAlternate)
                .MaximumLength(50)
                .When(x => x.CollectionNameAlternate != null)
                ;

            RuleForEach(x => x.Grades).SetValidator(new GradeCollectionItemValidator());
        }
    }


    public class GradeCollectionItemValidator : AbstractValidator<Grade>
    {
        public GradeCollectionItemValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x.GradeId)
                .NotEmpty()
                .MustBeValueObject(x => Id.Create(x, nameof(Grade.GradeId)))
                ;

            // The zero value of State fails NotEmpty, so IsInEnum never runs for it.
            RuleFor(x => x.State)
                .NotEmpty()
                .IsInEnum()
                ;
        }
    }

}
