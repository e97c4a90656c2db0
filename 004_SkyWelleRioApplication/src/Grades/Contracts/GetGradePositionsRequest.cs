/*
 * Request holding only the load options for grade positions. Validation requires the options
 * object, then applies BasicLoadOptionsValidator to it, stopping at the first failure.
 */
using FluentValidation;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GetGradePositionsRequest
    {
        public BasicLoadOptions LoadOptions { get; set; } = null;
    }

    public class GetGradePositionsRequestValidator : AbstractValidator<GetGradePositionsRequest>
    {
        public GetGradePositionsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.LoadOptions)
                .NotNull().SetValidator(new BasicLoadOptionsValidator());
        }

    }
}
