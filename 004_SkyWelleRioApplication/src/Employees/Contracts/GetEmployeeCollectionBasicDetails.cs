/*
 * Request carrying the property whose employee collections are wanted, with a validator on that
 * id.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class GetEmployeeCollectionBasicDetailsRequest
    {
        public int PropertyId { get; set; }
    }

    #region GetEmployeeCollectionBasicDetails Validator
    public class GetEmployeeCollectionBasicDetailsRequestValidator : AbstractValidator<GetEmployeeCollectionBasicDetailsRequest>
    {
        public GetEmployeeCollectionBasicDetailsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            // NotNull never fails for an int, so a PropertyId of 0 goes on to MustBeValueObject
            // and stands or falls by Id.Create.
            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, $"{nameof(GetEmployeeCollectionBasicDetailsRequest.PropertyId)}"));
        }
    }
    #endregion GetEmployeeCollectionBasicDetails Validator
}
