/*
 * Defines the request for a property's questions, optionally filtered by appraisal method, and its
 * validator. The property id must form a valid Id, and load options must be present and pass
 * BasicLoadOptionsValidator.
 */
using FluentValidation;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Questions.Contracts;

public class GetQuestionsRequest
{
    public int PropertyId { get; set; }
    public AppraisalMethods? AppraisalMethod { get; set; }
    public  BasicLoadOptions? LoadOptions { get; set; }
}

public class GetQuestionsRequestValidator : AbstractValidator<GetQuestionsRequest>
{
    public GetQuestionsRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x =>  x)
        .NotEmpty();

        RuleFor(x =>  x.PropertyId)
        .NotNull().MustBeValueObject(id => Id.Create(id, nameof(GetQuestionsRequest.PropertyId)));

         // The method is optional: null skips the enum check, and only a value that is present
         // must be a defined member.
         RuleFor(x =>  x.AppraisalMethod)
        .IsInEnum().When(x => x.AppraisalMethod.HasValue);

        RuleFor(x => x.LoadOptions).NotNull().SetValidator(new BasicLoadOptionsValidator());
    }
}
