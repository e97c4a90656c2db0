/*
 * Holds and validates the editable details of an external user: name, email, mobile number and
 * photo.
 */
using FluentValidation;
using Microsoft.AspNetCore.Http;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ExternalUsers.Contracts;

public class UpdateExternalUserRequest
{
	public string UserName { get; set; } = default!;

	public string Email { get; set; } = default!;

	public string MobileNumber { get; set; } = default!;

	public UserPhoto UserPhoto { get; set; }
}

public class UpdateExternalUserRequestValidator : AbstractValidator<UpdateExternalUserRequest>
{
	public UpdateExternalUserRequestValidator()
	{
		RuleLevelCascadeMode = CascadeMode.Stop;

		RuleFor(x => x).NotEmpty();

		RuleFor(x => x.UserName).NotEmpty().MaximumLength(50);

		// After the length checks, the text must also build a valid Email value object.
		RuleFor(x => x.Email).NotEmpty().MaximumLength(50).MustBeValueObject(x => Email.Create(x));
		
		// The When condition covers the whole chain, so an empty number passes. The 13-character
		// cap together with the 13-character pattern means a given number must be exactly '+'
		// followed by 12 digits.
		RuleFor(x => x.MobileNumber).NotEmpty().MaximumLength(13).Matches(@"[+][0-9]{12}")
							     .WithMessage("Please enter a valid mobile number in the format '+' followed by 12 digits, e.g., +123456789012.")
								 .When(x => !string.IsNullOrEmpty(x.MobileNumber));
	}
}
