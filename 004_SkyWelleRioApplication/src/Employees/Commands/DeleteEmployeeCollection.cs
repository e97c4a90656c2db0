/*
 * Deletes one employee collection of a property after three guard checks, returning a Result
 * instead of throwing. The Command carries the property and collection ids. The Handler, reached
 * through a CommandEnvelope, checks in order that the property exists, that the collection exists
 * under it, and that no appraisal rule still points at the collection; only then does it remove
 * the collection through the writable repository. Each failing check ends the call with its own
 * Error, so later checks never run. All work is synchronous, and the result is wrapped in a
 * completed Task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;

namespace Sky.WelleRio.Application.Employees.Commands
{
    public class DeleteEmployeeCollection
    {
        public sealed class Command : ICommand<Result<bool, Sky.NetCore.Exception.Error>>
        {
            /// <summary>
            /// Private, so instances are built only through Create.
            /// </summary>
            private Command(Id propertyId, Id collectionId)
            {
                PropertyId = propertyId;
                CollectionId = collectionId;
            }

            public Id PropertyId { get; private set; }
            public Id CollectionId { get; private set; }
            public static Command Create(Id propertyId, Id collectionId)
            {
                return new Command(propertyId, collectionId);
            }
        };
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>>, Result<bool, Sky.NetCore.Exception.Error>>
        {
            /// <summary>
            /// This is the only writable dependency; the other three repositories serve only
            /// lookups.
            /// </summary>
            private IRepository<EmployeeCollection> _employeeCollectionRepo;
            private IReadOnlyRepository<AppraisalRule> _appraisalRuleReadRepo;
            private IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;

            public Handler(IRepository<EmployeeCollection> employeeCollectionRepo, IReadOnlyRepository<AppraisalRule> appraisalRuleReadRepo, IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo, IReadOnlyRepository<Property> propertyReadRepo)
            {
                _employeeCollectionRepo = employeeCollectionRepo;
                _appraisalRuleReadRepo = appraisalRuleReadRepo;
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
                _propertyReadRepo = propertyReadRepo;
            }

            public Task<Result<bool, Sky.NetCore.Exception.Error>> Handle(CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // The property is checked first, so a missing property is reported as not found
                // even when the collection id is also wrong.
                var existingProperty = _propertyReadRepo.Find(new PropertyPKSpecification(command.PropertyId)).TryFirst();
                if (existingProperty.HasNoValue)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound(nameof(Property), nameof(Property), (int)command.PropertyId));
                }

                // A collection is matched on the pair of property id and collection id, so the
                // same collection id under another property does not match.
                var existingEmployeeCollection = _employeeCollectionReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId && x.CollectionId == command.CollectionId).TryFirst();
                if (existingEmployeeCollection.HasNoValue)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound(nameof(EmployeeCollection), nameof(EmployeeCollection), $"{command.PropertyId} - {command.CollectionId}"));
                }

                // Take(3) caps the rule ids gathered for the InUse error. With five referencing
                // rules only three ids are listed, yet any count above zero blocks the delete.
                var existingAppraisalRules = _appraisalRuleReadRepo.GetAll().Where(r => r.PropertyId == command.PropertyId && r.EmployeeCollectionId == command.CollectionId).Select(r => r.RuleId).Take(3).ToList();
                if (existingAppraisalRules.Count > 0)
                {
                    return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.InUse(nameof(EmployeeCollection), nameof(EmployeeCollection), nameof(Sky.WelleRio.Domain.AppraisalRules.AppraisalRule), existingAppraisalRules.Select(r => r.ToString()).ToArray()));
                }

                // The entity passed here came from the read-only repository, not from
                // _employeeCollectionRepo.
                _employeeCollectionRepo.Remove(existingEmployeeCollection.Value);

                return Task.FromResult(Result.Success<bool, Sky.NetCore.Exception.Error>(true));

            }
        }
    }
}
