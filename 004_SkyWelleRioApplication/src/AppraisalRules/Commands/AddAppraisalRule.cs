/*
 * Adds an appraisal rule to a property at a chosen rule number and moves the later rules back to
 * make room. Handle loads the property's rules sorted by number and passes them to CanHandle.
 * CanHandle checks that the number can take a new rule and that each employee, admin unit,
 * position and grade the rule names exists. Only after that does Handle renumber the rules and add
 * the new one. Failures come back as an Error inside the Result rather than as exceptions, and the
 * Task is built synchronously.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.AppraisalRules.Commands
{
    public static class AddAppraisalRule
    {
        /// <summary>
        /// An immutable request: the setters are private and Create is the only way to build one.
        /// RuleNumber is the 1-based place the new rule takes; the rule now at that place and every
        /// rule after it move up by one.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            public Id PropertyId { get; private set; }
            public int RuleNumber { get; private set; }
            public AppraisalRuleInfo AppraisalRuleInfo { get; private set; }
            private Command(Id propertyId, AppraisalRuleInfo appraisalRuleInfo, int ruleNumber)
            {
                PropertyId = propertyId;
                AppraisalRuleInfo = appraisalRuleInfo;
                RuleNumber = ruleNumber;
            }
            public static Command Create(Id propertyId, AppraisalRuleInfo appraisalRuleInfo, int ruleNumber)
            {
                return new Command(propertyId, appraisalRuleInfo, ruleNumber);
            }
        }

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            /// <summary>
            /// This is the only writable repository in the handler: rules are read, renumbered and
            /// added through it, and the other repositories are read-only.
            /// </summary>
            private readonly IRepository<AppraisalRule> _appraisalRuleRepo;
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
            public Handler(IRepository<AppraisalRule> appraisalRuleRepo,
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
                _appraisalRuleRepo = appraisalRuleRepo;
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

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;
                // Loaded through the writable repository so that the renumbering below applies
                // to tracked entities. Sorting by number keeps the shift loop working in list order.
                var appraiserRules = _appraisalRuleRepo.Find(new AppraisalRuleByPropertySpecification(command.PropertyId))
                                                                    .OrderBy(p => p.RuleNumber).ToList();
                //appraiser Rules are sorted
                var valResult = CanHandle(command, appraiserRules);
                if (valResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(valResult.Error);
                // Null in the append case that CanHandle allows, where the number is one past the
                // last rule.
                var appraiserRule = appraiserRules.Where(x => x.RuleNumber == command.RuleNumber).FirstOrDefault();
                if (appraiserRule?.RuleNumber >= command.RuleNumber || appraiserRule is null)
                {
                    // Shifts the rule at the requested number and every later rule up by one. For
                    // example, with rules 1, 2, 3 and RuleNumber 2, rules 2 and 3 become 3 and 4,
                    // which leaves 2 for the new rule. In an append no rule matches, so nothing
                    // moves.
                    foreach (var appraiserRuleToPush in appraiserRules.Where(x => x.RuleNumber >= command.RuleNumber))
                        appraiserRuleToPush.UpdateRuleNumber(appraiserRuleToPush.RuleNumber + 1);
                    var appraisalRule = AppraisalRule.Factory.Create(command.PropertyId,
                        _appraisalRuleRepo.GetNextId(r => r.RuleId, r => r.PropertyId == command.PropertyId), command.RuleNumber, command.AppraisalRuleInfo);
                    // The renumbering above runs before this check, so when the factory refuses
                    // the rule info, the loaded rules keep their shifted numbers while no new rule
                    // is added.
                    if (appraisalRule.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(appraisalRule.Error);
                    _appraisalRuleRepo.Add(appraisalRule.Value);
                    return Task.FromResult<Result<bool, Error>>(true);
                }
                else
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound("AppraisalRule", "AppraisalRule", command.RuleNumber));
            }
            /// <summary>
            /// Runs before any change is made and returns the first failure in this order: rule
            /// number, appraisee, appraiser, admin unit, position, grade. The list must hold this
            /// property's rules sorted by number, as Handle loads them.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, List<AppraisalRule> appraiserRules)
            {
                // The requested number must already be in use by this property, or be the next
                // number after the last rule (an append, as Handle expects when no rule holds it).
                if (!appraiserRules.Where(x => x.RuleNumber == command.RuleNumber).Any() && command.RuleNumber != appraiserRules.Count + 1)
                    return Result.Failure<bool, Error>(Error.NotFound("AppraisalRule", "AppraisalRule", command.RuleNumber));
                // The appraisee is looked up by the Key of its employee key. The error reports the
                // whole key as JSON so that every part of it can be seen.
                // Each part of the rule is checked only when the rule gives it: a rule names either
                // an appraisee or a scope, and either an appraiser employee or a unit level.
                // The appraisee must be of the rule's property and the appraiser of AppraiserPropertyId.
                var appraisee = _employeeReadRepo.Find(new EmployeePKSpecification(command.PropertyId, command.AppraisalRuleInfo.AppraiseeEmployeeKey?.Key)).TryFirst();
                // The employee must exist only when the key is of type Item. Any other key type,
                // or no key at all, skips this check, although the lookup above still runs, with a
                // null Key when no key is given.
                if (command.AppraisalRuleInfo.AppraiseeEmployeeKey?.Type == KeyType.Item && appraisee.HasNoValue)
                    return Result.Failure<bool, Error>(Error.NotFound("Employee", "Employee", JsonConvert.SerializeObject(command.AppraisalRuleInfo.AppraiseeEmployeeKey)));
                var appraiser = _employeeReadRepo.Find(new EmployeePKSpecification(command.AppraisalRuleInfo.AppraiserPropertyId, command.AppraisalRuleInfo.AppraiserEmployeeNumber)).TryFirst();
                // A null AppraiserEmployeeNumber means no appraiser employee is named, so an empty
                // lookup result is ignored.
                if (command.AppraisalRuleInfo.AppraiserEmployeeNumber != null && appraiser.HasNoValue)
                    return Result.Failure<bool, Error>(Error.NotFound("Employee", "Employee", command.AppraisalRuleInfo.AppraiserEmployeeNumber));
                var adminunit = _adminUnitReadRepo.Find(new AdminUnitByPropertyAdminUnitIdSpecification(command.PropertyId, command.AppraisalRuleInfo.AdminUnitId)).TryFirst();
                // The admin unit follows the same pattern: only a given AdminUnitId has to match a
                // unit of this property.
                if (command.AppraisalRuleInfo.AdminUnitId != null && adminunit.HasNoValue)
                    return Result.Failure<bool, Error>(Error.NotFound("AdminUnit", "AdminUnit", command.AppraisalRuleInfo.AdminUnitId));
                // A missing PositionKey falls back to 0 so that the two lookups can still run; the
                // check below then ignores their result.
                var positionKey = command.AppraisalRuleInfo.PositionKey?.Key ?? 0;
                // The key is matched against both single positions and position collections of the
                // property, and either match is enough.
                var position = _positionReadRepo.Find(new PositionByPropertySpecification(command.PropertyId)).Where(x => x.PositionId == positionKey).TryFirst();
                var positionCollection = _positionCollectionReadRepo.Find(new PositionCollectionByPropertySpecification(command.PropertyId)).Where(x => x.CollectionId == positionKey).TryFirst();

                // Fails only when a key was given and neither a position nor a collection carries
                // it. For example, key 7 passes if a collection with CollectionId 7 exists, even
                // though no position has PositionId 7.
                if (command.AppraisalRuleInfo.PositionKey != null && position.HasNoValue && positionCollection.HasNoValue)
                    return Result.Failure<bool, Error>(Error.NotFound("Position/PositionCollection", "Position/PositionCollection", command.AppraisalRuleInfo.PositionKey.ToString()));
                // Grades follow the position pattern: the key is 0 when no GradeKey is given, and
                // a given key passes if it matches a grade or a grade collection of the property.
                var gradeKey = command.AppraisalRuleInfo.GradeKey?.Key ?? 0;
                var grade = _gradeReadRepo.Find(new GradeByPropertySpecification(command.PropertyId)).Where(x => x.GradeId == gradeKey).TryFirst();
                var gradeCollection = _gradeCollectionReadRepo.Find(new GradeCollectionByPropertySpecification(command.PropertyId)).Where(x => x.CollectionId == gradeKey).TryFirst();

                if (command.AppraisalRuleInfo.GradeKey != null && grade.HasNoValue && gradeCollection.HasNoValue)
                    return Result.Failure<bool, Error>(Error.NotFound("Grade/GradeCollection", "Grade/GradeCollection", command.AppraisalRuleInfo.GradeKey.ToString()));

                // Reached only when every reference the rule gives has resolved.
                return Result.Success<bool, Error>(true);
            }
        }
    }
}
