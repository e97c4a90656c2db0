/*
 * Request to create appraisals for one property from a list of request and employee pairs, with a
 * validator that checks the property id and each pair.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class PostAppraisalRequest
{
    public int PropertyId { get; set; }
    public List<RequestKeys> RequestKeys { get; set; }
}

public class RequestKeys
{
    public int RequestId { get; set; }
    public string EmployeeNumber { get; set; }
}

/// <summary>
/// No cascade mode is set, so each chain runs all its validators and may report several errors for
/// one property.
/// </summary>
public class AppraisalPostRequestValidator : AbstractValidator<PostAppraisalRequest>
{
    public AppraisalPostRequestValidator()
    {
        RuleFor(x => x).NotEmpty()
            .NotNull();

        RuleFor(x => x.PropertyId)
            .MustBeValueObject(id => Id.Create(id, nameof(PostAppraisalRequest.PropertyId)))
            .NotNull();

        RuleForEach(x => x.RequestKeys)
            .NotNull()
            .ChildRules(rule =>
            {
                rule.RuleFor(x => x).NotEmpty();
                rule.RuleFor(x => x.RequestId)
                    .MustBeValueObject(id => Id.Create(id, nameof(RequestKeys.RequestId)))
                    .NotNull();

                // NotEmpty rejects null, empty and whitespace employee numbers in each pair.
                rule.RuleFor(x => x.EmployeeNumber)
                    .NotEmpty();
            });
    }
}
