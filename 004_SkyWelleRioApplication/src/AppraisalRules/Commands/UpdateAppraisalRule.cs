/*
 * Updates an existing appraisal rule of a property from a command that carries the property id,
 * the rule id and the new rule info. The Command can only be built through Create, and the Handler
 * receives it wrapped in a CommandEnvelope. Handle first loads the rule. It then checks that each
 * reference the new info gives exists: appraisee, appraiser, designation, admin unit, position or
 * position collection, grade or grade collection, and admin unit level. It returns a NotFound
 * error at the first one that does not. Only after every check passes does it apply the info
 * through the domain method and hand the rule to the writable repository.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.SystemCollections;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.AppraisalRules.Commands
{
    /// <summary>
    /// Groups the command and its handler under one static class, so callers refer to them as
    /// UpdateAppraisalRule.Command and UpdateAppraisalRule.Handler.
    /// </summary>
    public static class UpdateAppraisalRule
    {
        #region Command
        /// <summary>
        /// The constructor and all setters are private, so Create is the only way to build a
        /// command and its values cannot be changed afterwards.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            /// <summary>
            /// ctor
            /// </summary>
            /// <param name="propertyId"></param>
            /// <param name="appraiserRuleId"></param>
            /// <param name="appraiserRuleInfo"></param>
            private Command(Id propertyId,
                           Id appraiserRuleId,
                           AppraisalRuleInfo appraiserRuleInfo)
            {
                PropertyId = propertyId;
                AppraiserRuleId = appraiserRuleId;
                AppraiserRuleInfo = appraiserRuleInfo;
            }

            /// <summary>
            /// The property that owns the rule; the handler also uses it to scope the appraisee,
            /// admin unit, position, grade and level lookups, while the appraiser is looked up
            /// under AppraiserPropertyId from the info.
            /// </summary>
            public Id PropertyId { get; private set; }
            /// <summary>
            /// Entity Id
            /// </summary>
            public Id AppraiserRuleId { get; private set; }
            /// <summary>
            /// Entity ValueObject
            /// </summary>
            public AppraisalRuleInfo AppraiserRuleInfo { get; private set; }

            /// <summary>
            /// The Method To Create the Update Appraiser Rule Command
            /// </summary>
            /// <param name="propertyId"></param>
            /// <param name="appraiserRuleId"></param>
            /// <param name="appraiserRuleInfo"></param>
            /// <returns></returns>
            public static Command
                Create(Id propertyId,
                       Id appraiserRuleId,
                       AppraisalRuleInfo appraiserRuleInfo)
            {
                // No values are checked here; unknown or null ids are only caught when the handler
                // runs.
                return new Command(propertyId, appraiserRuleId, appraiserRuleInfo);
            }
        }
        #endregion

        #region Handler
        /// <summary>
        /// The request type is the envelope, not the bare command, so the Command must be sent
        /// wrapped in a CommandEnvelope for MediatR to route it to this handler.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            /// <summary>
            /// The rule is both loaded from and saved through this repository; the rest serve only
            /// existence checks.
            /// </summary>
            private readonly IRepository<AppraisalRule> _appraisalRuleRepo;
            private readonly IReadOnlyRepository<AppraisalRule> _appraisalRuleReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly IReadOnlyRepository<Designation> _designationReadRepo;
            private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
            private readonly IReadOnlyRepository<AdminUnitLevel> _adminUnitLevelReadRepo;
            private readonly IReadOnlyRepository<Position> _positionReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
            private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
            private readonly IReadOnlyRepository<PositionState> _positionStateReadRepo;
            private readonly IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
            private readonly IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
            public Handler(IRepository<AppraisalRule> appraiserRuleRepo,
                           IReadOnlyRepository<AppraisalRule> appraiserRuleReadRepo,
                           IReadOnlyRepository<Property> propertyReadRepo,
                           IReadOnlyRepository<Employee> employeeReadRepo,
                           IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo,
                           IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
                           IReadOnlyRepository<AdminUnitLevel> adminUnitLevelReadRepo,
                           IReadOnlyRepository<Position> positionReadRepo,
                           IReadOnlyRepository<Designation> designationReadRepo,
                           IReadOnlyRepository<Grade> gradeReadRepo,
                           IReadOnlyRepository<PositionState> positionStateReadRepo,
                           IReadOnlyRepository<PositionCollection> positionCollectionReadRepo,
                           IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo)
            {
                _appraisalRuleRepo = appraiserRuleRepo;
                _appraisalRuleReadRepo = appraiserRuleReadRepo;
                _propertyReadRepo = propertyReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
                _adminUnitLevelReadRepo = adminUnitLevelReadRepo;
                _positionReadRepo = positionReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _positionStateReadRepo = positionStateReadRepo;
                _positionCollectionReadRepo = positionCollectionReadRepo;
                _gradeCollectionReadRepo = gradeCollectionReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _designationReadRepo = designationReadRepo;
            }

            /// <summary>
            /// The method to handle Update Request for Appraiser Rule
            /// </summary>
            /// <param name="request"></param>
            /// <param name="cancellationToken"></param>
            /// <returns></returns>
            public async Task<Result<bool, Error>>
                           Handle(CommandEnvelope<Command, Result<bool, Error>> request,
                                  CancellationToken cancellationToken)
            {
                var command = request.Command;

                #region Checks

                // The specification narrows the search to the rules of the property, and the rule
                // id is then matched in memory, so a rule id that exists only under another
                // property is treated as not found.
                var appraisalRule =
                    _appraisalRuleRepo.Find(new AppraisalRulePKSpecification(command.PropertyId)).FirstOrDefault(x => x.RuleId == command.AppraiserRuleId);

                if (appraisalRule is null)
                {
                    // The Error converts implicitly to a failed Result<bool, Error>, which is how
                    // each early return in this method reports failure.
                    return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleId}");
                }

                // The appraisee must be of the rule's property and the appraiser of
                // AppraiserPropertyId; a missing one is refused as the add job refuses it.
                var appraiseeNumber = command.AppraiserRuleInfo.AppraiseeEmployeeKey?.Key;
                // A null appraisee key gives a null number; the lookup still runs, but its result
                // only matters when the key type is Item.
                var positionAppraiseeEmployee = _employeeReadRepo.Find(new EmployeePKSpecification(command.PropertyId))
                                                                 .FirstOrDefault(x => x.EmployeeNumber == appraiseeNumber);

                // Only an Item key needs a matching employee; a key of any other type, or no key
                // at all, passes without one. The error detail is the key serialized as JSON.
                if (command.AppraiserRuleInfo.AppraiseeEmployeeKey?.Type == KeyType.Item && positionAppraiseeEmployee is null) return Error.NotFound("Employee", "Employee", JsonConvert.SerializeObject(command.AppraiserRuleInfo.AppraiseeEmployeeKey));

                // The appraiser may belong to another property, so this search is scoped by
                // AppraiserPropertyId rather than by the command's PropertyId.
                var positionAppraiserEmployee = _employeeReadRepo.Find(new EmployeePKSpecification(command.AppraiserRuleInfo.AppraiserPropertyId))
                                                                 .FirstOrDefault(x => x.EmployeeNumber == command.AppraiserRuleInfo.AppraiserEmployeeNumber);

                // A null AppraiserEmployeeNumber skips the check, so an update with no appraiser
                // is accepted.
                if (command.AppraiserRuleInfo.AppraiserEmployeeNumber != null && positionAppraiserEmployee is null) return Error.NotFound("Employee", "Employee", command.AppraiserRuleInfo.AppraiserEmployeeNumber);

                // Designation, admin unit and admin unit level must exist when the rule gives them;
                // each missing one stops the update before anything is changed.
                var designation = command.AppraiserRuleInfo.DesignationId == null ? null :
                                  _designationReadRepo.Find(new DesignationPKSpecification(command.AppraiserRuleInfo.DesignationId)).FirstOrDefault();


                if (command.AppraiserRuleInfo.DesignationId != null && designation is null) return Error.NotFound("Designation", "Designation", command.AppraiserRuleInfo.DesignationId.ToString());

                // The admin unit is queried even when AdminUnitId is null, but the result is
                // checked only when an id is given.
                var adminUnit = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(command.PropertyId))
                                                  .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.AdminUnitId == command.AppraiserRuleInfo.AdminUnitId);

                if (command.AppraiserRuleInfo.AdminUnitId != null && adminUnit is null) return Error.NotFound("AdminUnit", "AdminUnit", command.AppraiserRuleInfo.AdminUnitId.ToString());

                // A missing key falls back to 0, but that value is never searched: a null key also
                // has a null Type, which matches neither Item nor Collection below.
                var positionKey = command.AppraiserRuleInfo.PositionKey?.Key ?? 0;
                var gradeKey = command.AppraiserRuleInfo.GradeKey?.Key ?? 0;

                // PositionKey points to a single position or to a position collection, as its Type
                // says, and GradeKey works the same way for grades, so only the table the Type
                // names is searched.
                var position = command.AppraiserRuleInfo.PositionKey?.Type != KeyType.Item ? null : _positionReadRepo.Find(new PositionPKSpecification(command.PropertyId))
                                                .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.PositionId == positionKey);

                // Example: a PositionKey of Type Collection and Key 7 leaves position null and
                // searches the property's position collections for CollectionId 7.
                var positionCollection = command.AppraiserRuleInfo.PositionKey?.Type != KeyType.Collection ? null : _positionCollectionReadRepo.Find(new PositionCollectionPKSpecification(command.PropertyId))
                                                      .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.CollectionId == positionKey);

                // Grade and grade collection are resolved the same way, from GradeKey and
                // gradeKey.
                var grade = command.AppraiserRuleInfo.GradeKey?.Type != KeyType.Item ? null : _gradeReadRepo.Find(new GradePKSpecification(command.PropertyId))
                                          .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.GradeId == gradeKey);

                var gradeCollection = command.AppraiserRuleInfo.GradeKey?.Type != KeyType.Collection ? null : _gradeCollectionReadRepo.Find(new GradeCollectionPKSpecification(command.PropertyId))
                                                              .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.CollectionId == gradeKey);

                // A key that matches nothing in the table its Type names is reported as not found.
                if (command.AppraiserRuleInfo.PositionKey != null && position is null && positionCollection is null) return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleInfo.PositionKey}");
                // For either key, a Type that is neither Item nor Collection searches no table, so
                // both lookups stay null and the key is reported as not found; the error detail is
                // the key's ToString text.
                if (command.AppraiserRuleInfo.GradeKey != null && grade is null && gradeCollection is null) return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleInfo.GradeKey}");

                // The level is matched by LevelNumber among the property's admin unit levels; a
                // null number skips this check.
                if (command.AppraiserRuleInfo.AdminUnitLevelNumber != null && _adminUnitLevelReadRepo.Find(new AdminUnitLevelPKSpecification(command.PropertyId))
                                           .FirstOrDefault(x => x.LevelNumber == command.AppraiserRuleInfo.AdminUnitLevelNumber) == null)
                {
                    return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleInfo.AdminUnitLevelNumber}");
                }

                #endregion
                #region Update Command
                // The domain method can still refuse the info under its own rules; its Error is
                // returned unchanged and the rule is not saved.
                var updateResult = appraisalRule.UpdateAppraisalRule(command.AppraiserRuleInfo);
                if (updateResult.IsFailure)
                    return updateResult.Error;
                #endregion

                #region Repository Updates
                // Reached only when every check and the domain update succeed, so a failed request
                // never writes the rule.
                _appraisalRuleRepo.Update(appraisalRule);
                #endregion

                // The bool converts implicitly to a successful Result<bool, Error>.
                return true;
            }
        }
        #endregion
    }
}
