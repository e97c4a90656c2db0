/*
 * Request for fetching the forms of a property, with an optional appraisal type and load options,
 * together with its validator. Checking of the load options is handed to
 * BasicLoadOptionsValidator.
 */
using FluentValidation;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Forms.Contracts
{
    public class GetFromsRequest
    {
        public int PropertyId { get; set; }
        public AppraisalTypes? AppraisalType { get; set; }
        public BasicLoadOptions LoadOptions { get; set; } = null!;
    }
    public class GetFromsRequestValidator : AbstractValidator<GetFromsRequest>
    {
        public GetFromsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x) 
                .NotEmpty();


            RuleFor(x => x.PropertyId)
                .NotNull().MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, nameof(GetFromsRequest.PropertyId)));

            RuleFor(x => x.LoadOptions)
                .NotNull()
                .SetValidator(new BasicLoadOptionsValidator());

            // IsInEnum passes a null value, so leaving AppraisalType out is accepted; only a set
            // value outside the enum fails.
            RuleFor(x => x.AppraisalType)
                .IsInEnum();


        }
    }
}
