/*
 * Request for a property's grades, with an IsActive flag and load options. Each rule stops at its
 * first failure. The validator checks that the request exists, that PropertyId passes Id.Create,
 * and that LoadOptions is present and accepted by BasicLoadOptionsValidator; IsActive has no rule.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GetGradesRequest
    {
        public int PropertyId { get; set; }
        public bool IsActive { get; set; }
        public BasicLoadOptions LoadOptions { get; set; } = null;
    }

    public class GetGradesRequestValidator : AbstractValidator<GetGradesRequest>
    {
        public GetGradesRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId)
              .NotNull()
              .MustBeValueObject(id => Id.Create(id, nameof(GetGradesRequest.PropertyId)));

            RuleFor(x => x.LoadOptions)
                .NotNull().SetValidator(new BasicLoadOptionsValidator());
        }
    }
}
