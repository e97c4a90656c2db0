/*
 * Carries the identifiers needed to submit one appraisal: the property, the appraisal within that
 * property, and the user making the request. Instances are built only through Create, and handling
 * yields either true or an Error.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Commands;

public static partial class SubmitAppraisal
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id appraisalId, Id loggedInUserId)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            LoggedInUserId = loggedInUserId;
        }

        public Id PropertyId { get; private set; }
        public Id AppraisalId { get; private set; }
        public Id LoggedInUserId { get; private set; }

        public static Command Create(Id propertyId, Id appraisalId, Id loggedInUserId) => new Command(propertyId, appraisalId, loggedInUserId);
    }
}
