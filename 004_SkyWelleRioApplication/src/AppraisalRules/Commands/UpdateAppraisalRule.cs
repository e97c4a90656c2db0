using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.SystemCollections;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.AppraisalRules.Commands
{
    /// <summary>
    /// Groups the command and handler for updating an appraisal rule so the dispatcher can pair
    /// them by type.
    /// </summary>
    public static class UpdateAppraisalRule
    {
        #region Command
        /// <summary>
        /// Carries the property scope, the rule id and the new rule values; instances are built
        /// only through Create, so every field is set once.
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
                return new Command(propertyId, appraiserRuleId, appraiserRuleInfo);
            }
        }
        #endregion

        #region Handler
        /// <summary>
        /// Checks that every entity the new rule values point to exists within the same property
        /// before applying them, and returns an Error instead of throwing when one is missing.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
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

                // Lookups are scoped by property first, so a rule id from another property is
                // reported as not found.
                var appraisalRule =
                    _appraisalRuleRepo.Find(new AppraisalRulePKSpecification(command.PropertyId)).FirstOrDefault(x => x.AppraisalRuleId == command.AppraiserRuleId);

                if (appraisalRule is null)
                {
                    // The not-found message carries the incoming rule name, not the id that failed
                    // to match.
                    return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleInfo.Name}");
                }

                // The appraisee and appraiser employees are not checked for null; a missing
                // employee is passed on to SyncNavigations as null.
                var positionAppraiseeEmployee = _employeeReadRepo.Find(new EmployeePKSpecification(command.PropertyId))
                                                                 .FirstOrDefault(x => x.EmployeeNumber == command.AppraiserRuleInfo.AppraiseeEmployeeKey.Key);

                var positionAppraiserEmployee = _employeeReadRepo.Find(new EmployeePKSpecification(command.PropertyId))
                                                                 .FirstOrDefault(x => x.EmployeeNumber == command.AppraiserRuleInfo.AppraiserEmployeeNumber);

                // Designation, admin unit and admin unit level must exist; each missing one stops
                // the update before anything is changed.
                var designation = _designationReadRepo.Find(new DesignationPKSpecification(command.PropertyId))
                                                      .FirstOrDefault(x => x.DesignationId == command.AppraiserRuleInfo.DesignationKey.Key);


                if (designation is null) return Error.NotFound("Designation", "Designation", command.AppraiserRuleInfo.DesignationKey.Key.ToString());

                var adminUnit = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(command.PropertyId))
                                                  .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.AdminUnitId == command.AppraiserRuleInfo.AdminUnitId);

                if (adminUnit is null) return Error.NotFound("AdminUnit", "AdminUnit", command.AppraiserRuleInfo.AdminUnitId.ToString());

                // PositionKey may point to a single position or to a position collection, and
                // GradeKey works the same way for grades, so both tables are searched with the
                // same key.
                var position = _positionReadRepo.Find(new PositionPKSpecification(command.PropertyId))
                                                .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.PositionId == command.AppraiserRuleInfo.PositionKey.Key);

                var positionCollection = _positionCollectionReadRepo.Find(new PositionCollectionPKSpecification(command.PropertyId))
                                                      .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.CollectionId == command.AppraiserRuleInfo.PositionKey.Key);

                var grade = _gradeReadRepo.Find(new GradePKSpecification(command.PropertyId))
                                          .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.GradeId == command.AppraiserRuleInfo.GradeKey.Key);

                var gradeCollection = _gradeCollectionReadRepo.Find(new GradeCollectionPKSpecification(command.PropertyId))
                                                              .FirstOrDefault(x => x.PropertyId == command.PropertyId && x.CollectionId == command.AppraiserRuleInfo.GradeKey.Key);

                // Exactly one of position or position collection must match, and likewise for
                // grade. A key that matches in both tables is ambiguous and is rejected; a key
                // that matches in neither is reported as not found.
                if (position is not null && positionCollection is not null) return Error.RecordAlreadyExist("AppraisalRule", "AppraisalRule", $"the combination of position and position collection");
                if (grade is not null && gradeCollection is not null) return Error.RecordAlreadyExist("AppraisalRule", "AppraisalRule", $"the combination of grade and grade collection");
                if (position is null && positionCollection is null) return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleInfo.PositionKey}");
                if (grade is null && gradeCollection is null) return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleInfo.GradeKey}");

                if (_adminUnitLevelReadRepo.Find(new AdminUnitLevelPKSpecification(command.PropertyId))
                                           .FirstOrDefault(x => x.AdminUnitLevelId == command.AppraiserRuleInfo.AdminUnitLevelKey.Key) == null)
                {
                    return Error.NotFound("AppraisalRule", "AppraisalRule", $"{command.AppraiserRuleInfo.AdminUnitLevelKey.Key}");
                }

                #endregion
                #region Update Command
                // Values are applied only after all checks pass, so a failed check never leaves
                // the tracked entity half changed.
                appraisalRule.Update(command.AppraiserRuleInfo);
                #endregion

                #region Repository Updates
                // The repository result is kept but checked only after the navigations are synced,
                // so the navigations are synced even when the update fails.
                var updateResultAppraiseeEmployee = _appraisalRuleRepo.Update(appraisalRule);

                #endregion


                #region Resync Associations

                // Each navigation is synced with the entity just looked up. For position and
                // grade, one of the pair is always null, which keeps only the kind the key
                // matched.
                appraisalRule.SyncNavigations(positionAppraiseeEmployee, fa => fa.AppraiseeEmployee);
                appraisalRule.SyncNavigations(adminUnit, fa => fa.AdminUnit);
                appraisalRule.SyncNavigations(positionAppraiserEmployee, fa => fa.AppraiserEmployee);
                appraisalRule.SyncNavigations(designation, fa => fa.Designation);
                appraisalRule.SyncNavigations(position, fa => fa.Position);
                appraisalRule.SyncNavigations(positionCollection, fa => fa.PositionCollection);
                appraisalRule.SyncNavigations(grade, fa => fa.Grade);
                appraisalRule.SyncNavigations(gradeCollection, fa => fa.GradeCollection);

                #endregion

                if (updateResultAppraiseeEmployee.IsFailure)
                    return updateResultAppraiseeEmployee.Error;

                return true;
            }
        }
        #endregion
    }
}
