/*
 * Defines the request for a property's basic question details, filtered by a required appraisal
 * method, and its validator. The validator checks that the property id forms a valid Id, that the
 * method is a defined enum member, and that load options are present and valid.
 */
using FluentValidation;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Questions.Contracts;

public class GetQuestionsBasicDetailsRequest
{
    public int PropertyId { get; set; }
    public AppraisalMethods AppraisalMethod { get; set; }
    public  BasicLoadOptions? LoadOptions { get; set; }
}

public class GetQuestionsBasicDetailsRequestValidator : AbstractValidator<GetQuestionsBasicDetailsRequest>
{
    public GetQuestionsBasicDetailsRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x =>  x)
        .NotEmpty();

        // For an int PropertyId, the check that matters is whether Id.Create accepts the value;
        // its error is reported under the name PropertyId.
        RuleFor(x =>  x.PropertyId)
        .NotNull().MustBeValueObject(id => Id.Create(id, nameof(GetQuestionsBasicDetailsRequest.PropertyId)));

         // AppraisalMethod is required and must be a defined AppraisalMethods member, so a cast
         // such as (AppraisalMethods)999 is rejected.
         RuleFor(x =>  x.AppraisalMethod)
        .NotNull().IsInEnum();

        RuleFor(x => x.LoadOptions).NotNull().SetValidator(new BasicLoadOptionsValidator());
    }
}
