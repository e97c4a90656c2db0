/*
 * Opens one appraisal request for a batch of employees and builds one appraisal per employee and
 * requested form. The handler loads the property's units, rules, collections and open appraisals
 * once, then checks each employee in turn. An employee can fail by not being current, by already
 * holding an open appraisal, by having no appraiser, or by having no matching competency rule;
 * each failing employee gets one BadRequest Feedback item, and each passing employee gets an OK
 * item and their appraisals. For non-self forms the appraiser comes from the first matching
 * appraisal rule, and when that yields no user, from the unit heads above the employee, found
 * through the nested-set extents of the admin unit tree. The request and the accepted appraisals
 * are added to their repositories together, and only when at least one appraisal was built. The
 * envelope is returned as a success even when every employee failed.
 */
#nullable disable

#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources.Localization;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Net;
using Sky.NetCore.Repository.Interfaces;
using MediatR;
using CSharpFunctionalExtensions;
using NinjaNye.SearchExtensions;
using Microsoft.Extensions.Localization;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

#endregion

namespace Sky.WelleRio.Application.Appraisals.Commands;

/// <summary>
/// Groups the command, its per-employee result item and its handler; the handler is tied to the
/// command through the CommandEnvelope request type it handles.
/// </summary>
public static class SubmitAppraisalRequest
{
    /// <summary>
    /// Carries the request inputs together with the localizer that the handler uses to turn error
    /// messages into Feedback reasons; every setter is private, so the values are fixed once Create
    /// returns.
    /// </summary>
    public sealed class Command
        : ICommand<Result<ResponseEnvelope<Feedback>, Error>>,
            IBatchCommand<Result<ResponseEnvelope<Feedback>, Error>>
    {
        private Command(
            Id propertyId, 
            Id requestedByUserId,
            string requestReason, 
            DateOnly dueDate, 
            List<Contracts.Form> forms, 
            List<string> employeeNumbers, 
            bool displayAlternateNames, 
            IStringLocalizer<Localization> stringLocalizer)
        {
            PropertyId = propertyId;
            RequestedByUserId = requestedByUserId;
            RequestReason = requestReason;
            DueDate = dueDate;
            Forms = forms;
            EmployeeNumbers = employeeNumbers;
            DisplayAlternateNames = displayAlternateNames;
            this.stringLocalizer = stringLocalizer;
        }

        /// <summary>
        /// Kept on the command so the handler and its helpers can localize each Feedback reason
        /// without a localizer of their own.
        /// </summary>
        public IStringLocalizer<Localization> stringLocalizer { get; private set; }
        public Id PropertyId { get; private set; }
        public Id RequestedByUserId { get; private set; }
        public string RequestReason { get; private set; }
        public DateOnly DueDate { get; private set; }
        /// <summary>
        /// Each form carries a FormId and a Weight; ValidateForms requires the weights to add up to
        /// exactly 100 and each form to belong to the property.
        /// </summary>
        public List<Contracts.Form> Forms { get; private set; }
        /// <summary>
        /// Every number here ends with at most one Feedback item; a number with no employee in the
        /// requester's units gets 'not under user authority'.
        /// </summary>
        public List<string> EmployeeNumbers { get; private set; }
        /// <summary>
        /// Takes effect only when the cluster preferences also enable alternate names; otherwise
        /// appraisals are created without them.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// Plain factory with no checks of its own; forms, reason, employees and appraisers are all
        /// checked later in Handler.
        /// </summary>
        public static Command Create(
            Id propertyId,
            Id requestedByUserId, 
            string requestReason, 
            DateOnly dueDate, 
            List<Contracts.Form> forms, 
            List<string> employeeNumbers,
            bool displayAlternateNames,
            IStringLocalizer<Localization> stringLocalizer)
        {
            return new Command(
                propertyId,
                requestedByUserId, 
                requestReason,
                dueDate, 
                forms, 
                employeeNumbers,
                displayAlternateNames,
                stringLocalizer);
        }
    }

    /// <summary>
    /// One result item per requested employee number: Reason is null when appraisals were built,
    /// and otherwise holds the localized failure message, while the HTTP status and error travel
    /// with the envelope item.
    /// </summary>
    public sealed class Feedback
    {
        private Feedback(string employeeNumber, string reason)
        {
            EmployeeNumber = employeeNumber;
            Reason = reason;
        }

        /// <summary>
        /// Accepts a null reason; the handler passes null for employees whose appraisals succeeded.
        /// </summary>
        public static Feedback Create(string employeeNumber, string reason)
        {
            return new Feedback(employeeNumber, reason);
        }

        public string EmployeeNumber { get; private set; }
        public string Reason { get; private set; }
    }

    /// <summary>
    /// Primary-constructor parameters are copied into readonly fields below. Only the appraisal and
    /// appraisal request repositories are written to, through Add and AddRange; every other
    /// repository is only read.
    /// </summary>
    public sealed class Handler(
            IRepository<Appraisal> appraisalRepo,
            IRepository<AppraisalRequest> appraisalRequestRepo,
            IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<Domain.Forms.Form> formReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<UserRole> userRoleReadRepo,
            IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo,
            IReadOnlyRepository<CompetencyIndicator> competencyIndicatorReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitsReadRepo,
            IReadOnlyRepository<RoleAdminUnit> roleAdminUnitReadRepo,
            IReadOnlyRepository<GradeCollectionItem> gradeCollectionItemReadRepo,
            IReadOnlyRepository<PositionCollectionItem> PositionCollectionItemReadRepo,
            IReadOnlyRepository<EmployeeCollectionItem> employeeCollectionItemReadRepo,
            IReadOnlyRepository<AppraisalRule> appraisalRuleReadRepo,
            GetClusterPreferences getClusterPreferences)
        : IRequestHandler<CommandEnvelope<Command, Result<ResponseEnvelope<Feedback>, Error>>, Result<ResponseEnvelope<Feedback>, Error>>
    {
        private readonly IRepository<AppraisalRequest> _appraisalRequestRepo = appraisalRequestRepo;
        private readonly IRepository<Appraisal> _appraisalRepo = appraisalRepo;
        /// <summary>
        /// Read-only view used just to find the requested employees' open appraisals;
        /// _appraisalRepo supplies the next id and takes the new appraisals.
        /// </summary>
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo =
            appraisalReadRepo;

        private readonly IReadOnlyRepository<Property> _propertyReadRepo = propertyReadRepo;
        private readonly IReadOnlyRepository<Domain.Forms.Form> _formReadRepo = formReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo = employeeReadRepo;
        private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo =
            competencyRuleReadRepo;
        private readonly IReadOnlyRepository<CompetencyIndicator>
            _competencyIndicatorReadRepo = competencyIndicatorReadRepo;

        private readonly IReadOnlyRepository<AdminUnit> _adminUnitsReadRepo = adminUnitsReadRepo;
        private readonly IReadOnlyRepository<RoleAdminUnit> _roleAdminUnitReadRepo =
            roleAdminUnitReadRepo;

        private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo = userRoleReadRepo;
        private readonly IReadOnlyRepository<GradeCollectionItem> _gradeCollectionItemReadRepo = gradeCollectionItemReadRepo;
        private readonly IReadOnlyRepository<PositionCollectionItem> _PositionCollectionItemReadRepo = PositionCollectionItemReadRepo;
        private readonly IReadOnlyRepository<EmployeeCollectionItem> _employeeCollectionItemReadRepo = employeeCollectionItemReadRepo;
        private readonly IReadOnlyRepository<AppraisalRule> _appraisalRuleReadRepo = appraisalRuleReadRepo;
        /// <summary>
        /// Supplies the cluster-wide UseAlternateNames flag that gates DisplayAlternateNames.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences = getClusterPreferences;

        /// <summary>
        /// Checks the forms, then for each requested employee under the requester's units finds an
        /// appraiser per form (self forms: the employee; other forms: the appraisal rules, then the
        /// unit heads) and builds the sections. An employee that fails gets one Feedback item and no
        /// appraisal; the others get theirs under one new request. Nothing is saved here.
        /// </summary>
        public Task<Result<ResponseEnvelope<Feedback>, Error>> Handle(
            CommandEnvelope<Command, Result<ResponseEnvelope<Feedback>, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;
            // Cluster preferences are read before anything else, and a failure ends the command
            // with that error before any other lookup runs.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<ResponseEnvelope<Feedback>, Error>>(clusterPreferences.Error);
            // Both flags must hold: a caller asking for alternate names in a cluster that
            // disallows them gets false.
            var useAlternateNames = command.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The property is loaded with its preferences because PrepareAppraisalSectionsInfo
            // needs its WeighingMethodId; a missing property returns NotFound with the id cast to
            // int.
            var property = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
            if (property.HasNoValue)
                return Task.FromResult<Result<ResponseEnvelope<Feedback>, Error>>(Error.NotFound("Property", "Property", (int)command.PropertyId));

            // Form problems fail the whole command, not single employees; the validated forms,
            // with their sections, are then reused for every employee.
            var formsResult = ValidateForms(command);
            if (formsResult.IsFailure)
                return Task.FromResult<Result<ResponseEnvelope<Feedback>, Error>>(formsResult.Error);

            // The request is made first, so a missing reason fails the whole command.
            var requestId = _appraisalRequestRepo.GetNextId(r => r.RequestId, r => r.PropertyId == command.PropertyId);
            // The request takes the next RequestId among this property's requests, and the same
            // number is stamped on every appraisal in the batch.
            var appraisalRequest = AppraisalRequest.Factory.Create(command.PropertyId, requestId, command.RequestedByUserId, command.RequestReason);
            if (appraisalRequest.IsFailure)
                return Task.FromResult<Result<ResponseEnvelope<Feedback>, Error>>(appraisalRequest.Error);

            // The requester's units come from the roles held today in this property, as in PostAppraisals.
            var currentDate = DateOnly.FromDateTime(DateTime.UtcNow);
            // A role counts when today falls inside its period: it must start on or before today
            // and have either no end date or an end on or after today, so a role that ended
            // yesterday is left out.
            var roleIds = _userRoleReadRepo.GetAll()
                .Where(x => x.PropertyId == command.PropertyId && x.UserId == command.RequestedByUserId && currentDate >= x.DatePeriod.StartDate &&
                            (!x.DatePeriod.EndDate.HasValue || currentDate <= x.DatePeriod.EndDate.Value)).Select(x => x.RoleId).ToList();
            // Only admin units linked directly to those roles are kept; their child units are not
            // added.
            var roleAdminUnitIds = _roleAdminUnitReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId && roleIds.Contains(x.RoleId)).Select(x => x.AdminUnitId).ToList();

            // Holds all of the property's units and serves as the tree for ancestor lookups;
            // authAdminUnits is the part the requester holds directly.
            var parentAdminUnits = _adminUnitsReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId).ToList();
            var authAdminUnits = parentAdminUnits.Where(x => roleAdminUnitIds.Contains(x.AdminUnitId)).ToList();
            // An employee must sit directly in one of the held units and be among the requested
            // numbers, so an employee of a child unit is not loaded and receives 'not under user
            // authority' from ValidateEmployees.
            var employeesList = _employeeReadRepo.GetAll()
                .Where(x => x.PropertyId == command.PropertyId && roleAdminUnitIds.Contains(x.AdminUnitId) && command.EmployeeNumbers.Contains(x.EmployeeNumber)).ToList();

            // Ordered by RuleNumber because ApplyAppraiserRule takes the first rule that matches.
            var appraiserRulesList = _appraisalRuleReadRepo.Find(new AppraisalRuleByPropertySpecification(command.PropertyId)).OrderBy(x => x.RuleNumber).ToList();
            // Unit heads and rule appraisers, the people an appraiser user id is taken from.
            var headNumbers = parentAdminUnits.Where(x => x.AdminUnitHeadNumber != null).Select(x => x.AdminUnitHeadNumber)
                .Concat(appraiserRulesList.Where(x => x.AppraiserEmployeeNumber != null).Select(x => x.AppraiserEmployeeNumber)).Distinct().ToList();
            // This query has no property filter, so heads and rule appraisers are found by number
            // alone; the helpers then match on both property id and number.
            var employeesParentAdminUnitsHeadNumbers = _employeeReadRepo.GetAll().Where(x => headNumbers.Contains(x.EmployeeNumber)).ToList();

            // Ordered by RuleNumber because GetMatchOutComes also takes the first matching
            // competency rule.
            var competencyRulesList = _competencyRuleReadRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(command.PropertyId)).OrderBy(x => x.RuleNumber).ToList();
            var competencyIndicatorsList = _competencyIndicatorReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId).ToList();
            var positionCollections = _PositionCollectionItemReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId).ToList();
            var gradeCollections = _gradeCollectionItemReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId).ToList();
            var employeeCollections = _employeeCollectionItemReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId).ToList();
            // Posted, Canceled and Discarded appraisals are finished; an appraisal in any other
            // state counts as in process and blocks a new one for that employee.
            var finalStates = new List<Id> { AppraisalState.Posted.StateId, AppraisalState.Canceled.StateId, AppraisalState.Discarded.StateId };
            // Only the requested numbers in this property are searched, and the result is a flat
            // list of numbers used for the in-process check.
            var inProcessNumbers = _appraisalReadRepo.GetAll()
                .Where(x => x.PropertyId == command.PropertyId && command.EmployeeNumbers.Contains(x.EmployeeNumber) && !finalStates.Contains(x.StateId))
                .Select(x => x.EmployeeNumber).ToList();

            // Collects one Feedback per requested number: failures from ValidateEmployees and from
            // the appraiser helpers, plus the result that this loop writes for each employee.
            var responseEnvelope = new ResponseEnvelope<Feedback>();
            // Runs before the loop, so numbers without a loaded employee already hold their
            // BadRequest item when the loop starts.
            ValidateEmployees(command, employeesList, responseEnvelope);

            var appraisals = new List<Appraisal>();
            foreach (var employee in employeesList)
            {
                Error employeeError = null;
                // Status checks come first, and a non-current employee is reported ahead of an
                // open appraisal; either error skips all form work through the break inside the
                // form loop.
                if (employee.EmployeeStateId != (Id)EmployeeState.Current)
                    employeeError = Appraisal.EmployeeNotCurrentEmployee(employee.EmployeeNumber);
                else if (inProcessNumbers.Contains(employee.EmployeeNumber))
                    employeeError = Appraisal.EmployeeHasAlreadyInProccessAppraisal(employee.EmployeeNumber);

                // Each employee's appraisals are held apart until every form succeeds, so one
                // failing form drops all of that employee's appraisals.
                var employeeAppraisals = new List<Appraisal>();
                foreach (var requestForm in command.Forms)
                {
                    // Checked inside the loop so that an employee already rejected adds nothing,
                    // and the form loop ends on its first pass.
                    if (employeeError != null)
                        break;
                    // First cannot miss here, because ValidateForms returned NotFound unless every
                    // requested FormId was found.
                    var form = formsResult.Value.First(x => x.FormId == requestForm.FormId);

                    // A self form is filled by the employee, so the employee's own user id becomes
                    // the appraiser and no rule or head lookup runs.
                    Id appraiserUserId = employee.UserId;
                    if (form.AppraisalTypeId != AppraisalType.Self.ID)
                    {
                        // Appraisal rules are tried first. A success holding null means the rules
                        // gave no user, and only then does the unit-head search run, with the
                        // heads list passed for both of its employee parameters and the property's
                        // units for both unit parameters.
                        var appraiserResult = ApplyAppraiserRule(command, employee, employeesParentAdminUnitsHeadNumbers, appraiserRulesList,
                            parentAdminUnits, parentAdminUnits, positionCollections, gradeCollections, employeeCollections, responseEnvelope);
                        if (appraiserResult.IsSuccess && appraiserResult.Value is null)
                            appraiserResult = GetAppraiserUserIdBasedOnAdminunit(command, employee, employeesParentAdminUnitsHeadNumbers,
                                employeesParentAdminUnitsHeadNumbers, parentAdminUnits, parentAdminUnits, responseEnvelope);
                        // A failure ends this employee; where a helper has already written the
                        // Feedback, the check after the form loop keeps a second one out.
                        if (appraiserResult.IsFailure)
                        {
                            employeeError = appraiserResult.Error;
                            break;
                        }
                        appraiserUserId = appraiserResult.Value;
                    }
                    // Null arrives here when a self form's employee has no user id, or when a
                    // lookup found no user for the named appraiser or unit head.
                    if (appraiserUserId is null)
                    {
                        employeeError = Appraisal.EmployeeDosentHaveHead(employee.EmployeeNumber);
                        break;
                    }

                    // Sections are rebuilt for each employee because the competency indicators
                    // depend on that employee's matched rule; the property's weighing method
                    // decides the indicator weights.
                    var sections = PrepareAppraisalSectionsInfo(form.FormSections, employee, authAdminUnits, parentAdminUnits, employeesList,
                        competencyRulesList, competencyIndicatorsList, positionCollections, gradeCollections, property.Value.PropertyPreferences.WeighingMethodId);
                    if (sections.IsFailure)
                    {
                        employeeError = sections.Error;
                        break;
                    }

                    // The id is the property's next AppraisalId plus the number of appraisals
                    // already built in this call, both this employee's and those already accepted.
                    // For example, with a next id of 50, three appraisals accepted earlier and
                    // this employee's second form, the id is 50 + 1 + 3 = 54. Appraisals of a
                    // rejected employee are dropped and do not count.
                    var appraisal = AppraisalInfo.Create(employee.EmployeeNumber, appraiserUserId, form.FormId, command.DueDate, requestForm.Weight, sections.Value)
                        .Bind(info => Appraisal.Factory.Create(command.PropertyId, requestId,
                            Id.Of(_appraisalRepo.GetNextId(a => a.AppraisalId, a => a.PropertyId == command.PropertyId) + employeeAppraisals.Count + appraisals.Count),
                            info, useAlternateNames));
                    // Any failure to build the appraisal info or the appraisal ends this employee
                    // like the other errors.
                    if (appraisal.IsFailure)
                    {
                        employeeError = appraisal.Error;
                        break;
                    }
                    employeeAppraisals.Add(appraisal.Value);
                }

                // At most one Feedback per employee: the helpers may already have added it.
                if (responseEnvelope.ResponseData.Any(x => x.Body.EmployeeNumber == employee.EmployeeNumber))
                    continue;
                // On failure the reason is the localized error message, and the error itself is
                // attached to the BadRequest item.
                if (employeeError != null)
                {
                    responseEnvelope.AddResponseItem(Feedback.Create(employee.EmployeeNumber, command.stringLocalizer[employeeError.Message]),
                        HttpStatusCode.BadRequest, employeeError);
                    continue;
                }
                // On success the employee's appraisals join the batch, and the item carries a null
                // reason with status OK.
                appraisals.AddRange(employeeAppraisals);
                responseEnvelope.AddResponseItem(Feedback.Create(employee.EmployeeNumber, null), HttpStatusCode.OK);
            }

            // The request is added only when at least one appraisal exists, so a batch in which
            // every employee failed leaves no request behind.
            if (appraisals.Count > 0)
            {
                _appraisalRequestRepo.Add(appraisalRequest.Value);
                _appraisalRepo.AddRange(appraisals);
            }

            // Failures of single employees do not fail the result; the caller reads the status of
            // each item in the envelope.
            return Task.FromResult<Result<ResponseEnvelope<Feedback>, Error>>(responseEnvelope);
        }

        /// <summary>
        /// Every form must be a form of the property, no two of the same appraisal type, and the
        /// weights must add up to 100.
        /// </summary>
        private Result<List<Domain.Forms.Form>, Error> ValidateForms(Command command)
        {
            // Weights are checked before any lookup. An empty form list sums to 0 and fails here;
            // weights of 60 and 40 pass, and 60 and 30 fail.
            if (command.Forms.Sum(x => x.Weight) != 100)
                return Appraisal.InvalidSummationOfWeight();
            var formIds = command.Forms.Select(x => x.FormId).ToList();
            // Only this property's forms are loaded, with their sections, so a FormId from another
            // property reads as missing.
            var forms = _formReadRepo.Find(new FormByPropertySpecificationWithSections(command.PropertyId)).Where(x => formIds.Contains(x.FormId)).ToList();
            // The first requested id with no loaded form is the one reported in the NotFound
            // error.
            var missing = formIds.Where(id => !forms.Any(x => x.FormId == id)).TryFirst();
            if (missing.HasValue)
                return Error.NotFound("Form", "Form", missing.Value);
            // Two loaded forms of the same appraisal type, such as two self forms, are rejected.
            if (forms.GroupBy(x => x.AppraisalTypeId).Any(g => g.Count() > 1))
                return Appraisal.DuplicatedFormApprisalType();
            return forms;
        }

        /// <summary>
        /// Returns a failure when the matched rule leads to the employee themself or to nobody
        /// usable. It returns a success holding null when no rule matches or the matched rule sets
        /// neither a named appraiser nor a unit-head level. Otherwise it returns the user id looked
        /// up among employeesParentAdminUnitsHeadNumbers, which can still be null. Each failure
        /// writes a BadRequest item unless the employee already has one; on the unit-head paths an
        /// existing item also skips the error return, and the method ends with null.
        /// </summary>
        public Result<Id, Error> ApplyAppraiserRule(
            Command command,
            Employee employee,
            List<Employee> employeesParentAdminUnitsHeadNumbers,
            List<AppraisalRule> appraiserRulesList,
            List<AdminUnit> adminUnits,
            List<AdminUnit> parentAdminUnits,
            List<PositionCollectionItem> positionCollections,
            List<GradeCollectionItem> gradeCollections,
            List<EmployeeCollectionItem> employeeCollections,
            ResponseEnvelope<SubmitAppraisalRequest.Feedback> responseEnvelope)
        {
            Id? appraiserUserId = null;

            // Each collection id is that of the first collection holding the employee's position,
            // grade or number, or the default when none does; a rule's collection condition can
            // match only that one collection.
            var positionCollectionId = positionCollections
                .Where(x => x.PositionId == employee.PositionId)
                .Select(x => x.CollectionId)
                .FirstOrDefault();

            var gradeCollectionId = gradeCollections
                .Where(x => x.GradeId == employee.GradeId)
                .Select(x => x.CollectionId)
                .FirstOrDefault();

            var employeeCollectionId = employeeCollections
                .Where(x => x.EmployeeNumber == employee.EmployeeNumber)
                .Select(x => x.CollectionId)
                .FirstOrDefault();

            // The employee's unit, found by id among the property's units, is the start of the
            // ancestor and level searches.
            var adminUnitEmployee = adminUnits
                .Where(x => x.AdminUnitId == employee.AdminUnitId)
                .FirstOrDefault();

            var adminUnitIds = new List<Id> { adminUnitEmployee.AdminUnitId };

            // When the unit has a parent, every unit whose extent encloses it is added, the unit
            // itself included again. For example, unit [4,9] under parent [2,12] under root [1,20]
            // collects the parent and the root, while a sibling [10,11] fails Left <= 4.
            if (adminUnitEmployee.ParentAdminUnitId != null)
                adminUnitIds.AddRange(
                    parentAdminUnits
                        .Where(
                            x =>
                                x.NestedSet.LeftExtent <=
                                    adminUnitEmployee.NestedSet.LeftExtent &&
                                !(
                                    x.NestedSet.RightExtent <
                                        adminUnitEmployee.NestedSet.RightExtent
                                )
                        )
                        .Select(x => x.AdminUnitId)
                        .ToList()
                );

            // appraiser match rule
            var appraiserRuleMatch = appraiserRulesList
                .Where(
                    r =>
                        r.AppraiseeEmployeeNumber == employee.EmployeeNumber ||
                        (
                            (r.PositionId == null || r.PositionId == employee.PositionId) &&
                            (r.GradeId == null || r.GradeId == employee.GradeId) &&
                            (
                                r.PositionStateId == null ||
                                r.PositionStateId == employee.PositionStateId
                            ) &&
                            (
                                r.AdminUnitId == null ||
                                adminUnitIds.Contains(r.AdminUnitId)
                            ) &&
                            (
                                r.PositionCollectionId == null ||
                                r.PositionCollectionId == positionCollectionId
                            ) &&
                            (
                                r.GradeCollectionId == null ||
                                r.GradeCollectionId == gradeCollectionId
                            ) &&
                            (
                                r.EmployeeCollectionId == null ||
                                r.EmployeeCollectionId == employeeCollectionId
                            ) &&
                            (r.AppraiseeEmployeeNumber == null)
                        )
                )
                .TryFirst();

            // The match above takes the first rule by RuleNumber that either names this employee
            // as appraisee, or has no appraisee and every other condition empty or equal to the
            // employee's. Order alone decides, so an earlier generic rule that fits wins over a
            // later rule naming the employee. With no match, the null success sends the handler to
            // the unit-head search.
            if (appraiserRuleMatch.HasNoValue)
                return appraiserUserId;

            // A rule with both an appraiser property and an appraiser number names its appraiser
            // outright, and its designation and level fields are not read on this path.
            if (
                appraiserRuleMatch.Value.AppraiserPropertyId is not null &&
                appraiserRuleMatch.Value.AppraiserEmployeeNumber is not null
            )
            {
                // An appraiser equal to the employee in both property and number is rejected, and
                // this error is returned even when the employee already has a Feedback item.
                if (
                    appraiserRuleMatch.Value.AppraiserPropertyId == employee.PropertyId &&
                    appraiserRuleMatch.Value.AppraiserEmployeeNumber ==
                        employee.EmployeeNumber
                )
                {
                    if (
                        !responseEnvelope.ResponseData.Any(
                            feedback => feedback.Body.EmployeeNumber == employee.EmployeeNumber
                        )
                    )
                    {
                        // The reason shown is the localized same-person message, while the error
                        // stored on the item is InvalidEmployeeForAppraisal.
                        var feedback = Feedback.Create(
                            employee.EmployeeNumber,
                            command
                                .stringLocalizer[
                                    Appraisal.AppraiserEmployeeNumberCannotBeSameAsAppraisee()
                                        .Message
                                ]
                        );

                        responseEnvelope.AddResponseItem(
                            feedback,
                            HttpStatusCode.BadRequest,
                            Appraisal.InvalidEmployeeForAppraisal()
                        );
                    }
                    return AppraisalRule.appriaserCantBeEqualappriasee();
                }
                else
                {
                    // The named appraiser must be among the loaded heads and rule appraisers. When
                    // that person is missing or has no user id, null comes back and the handler
                    // falls back to the unit heads.
                    appraiserUserId = employeesParentAdminUnitsHeadNumbers
                        .Where(
                            e =>
                                e.PropertyId ==
                                    appraiserRuleMatch.Value.AppraiserPropertyId &&
                                e.EmployeeNumber ==
                                    appraiserRuleMatch.Value.AppraiserEmployeeNumber
                        )
                        .Select(e => e.UserId)
                        .FirstOrDefault();
                }
            }
            else if (
                appraiserRuleMatch.Value.DesignationId == Designation.UnitHead &&
                appraiserRuleMatch.Value.AdminUnitLevelNumber is not null
            )
            {
                // On the unit-head path the rule picks the head of the unit at its level, taken
                // from the employee's unit and that unit's ancestors.
                var currentAdminUnit = adminUnits
                    .Where(d => d.AdminUnitId == employee.AdminUnitId)
                    .FirstOrDefault();

                // Only strict ancestors pass, because both extents must lie outside the unit's;
                // for unit [4,9], [2,12] qualifies and [4,9] itself does not, so the unit is added
                // after this check.
                var parentAdminUnitsWithHead = parentAdminUnits
                    .Where(
                        x =>
                            x.NestedSet.LeftExtent < currentAdminUnit.NestedSet.LeftExtent &&
                            x.NestedSet.RightExtent > currentAdminUnit.NestedSet.RightExtent
                    )
                    .ToList();

                // A unit with no ancestor fails at once when its item can be added; if the
                // employee already has an item, the search goes on with the unit alone.
                if (parentAdminUnitsWithHead.Count == 0)
                {
                    if (
                        !responseEnvelope.ResponseData.Any(
                            feedback =>
                                feedback.Body.EmployeeNumber == employee.EmployeeNumber
                        )
                    )
                    {
                        var feedback = Feedback.Create(
                            employee.EmployeeNumber,
                            command
                                .stringLocalizer[
                                    "no appraiser assigned for employee in appraiser rule number {0}",
                                    appraiserRuleMatch.Value.RuleNumber
                                ]
                        );
                        responseEnvelope.AddResponseItem(
                            feedback,
                            HttpStatusCode.BadRequest,
                            Appraisal.InvalidEmployeeForAppraisal()
                        );

                        return Appraisal.InvalidEmployeeForAppraisal();
                    }
                }
                // Adding the employee's own unit lets a rule level equal to that unit's level pick
                // its head, who may be the employee.
                parentAdminUnitsWithHead.Add(currentAdminUnit);

                // TryFirst takes the first candidate in list order whose NodeLevel equals the
                // rule's level number.
                var head = parentAdminUnitsWithHead
                    .Where(x => x.NestedSet.NodeLevel == appraiserRuleMatch.Value.AdminUnitLevelNumber)
                    .Select(
                        x =>
                            new
                            {
                                x.AdminUnitHeadPropertyId,
                                x.AdminUnitHeadNumber
                            }
                    )
                    .TryFirst();

                // When no candidate unit sits at the rule's level, the employee fails with a
                // message naming the rule number.
                if (head.HasNoValue)
                {
                    if (
                        !responseEnvelope.ResponseData.Any(
                            feedback =>
                                feedback.Body.EmployeeNumber == employee.EmployeeNumber
                        )
                    )
                    {
                        var feedback = Feedback.Create(
                            employee.EmployeeNumber,
                            command
                                .stringLocalizer[
                                    "no appraiser assigned for employee in appraiser rule number {0}",
                                    appraiserRuleMatch.Value.RuleNumber
                                ]
                        );
                        responseEnvelope.AddResponseItem(
                            feedback,
                            HttpStatusCode.BadRequest,
                            Appraisal.InvalidEmployeeForAppraisal()
                        );

                        return Appraisal.InvalidEmployeeForAppraisal();
                    }
                }
                else if (
                    head.HasValue &&
                    (
                        (
                            head.Value.AdminUnitHeadPropertyId == employee.PropertyId &&
                            head.Value.AdminUnitHeadNumber == employee.EmployeeNumber
                        )
                    )
                )
                {
                    if (
                        !responseEnvelope.ResponseData.Any(
                            feedback =>
                                feedback.Body.EmployeeNumber == employee.EmployeeNumber
                        )
                    )
                    {
                        // The chosen unit is headed by the employee, which gives the same message
                        // and error as a rule that names the employee as appraiser.
                        var feedback = Feedback.Create(
                            employee.EmployeeNumber,
                            command
                                .stringLocalizer[
                                    Appraisal.AppraiserEmployeeNumberCannotBeSameAsAppraisee()
                                        .Message
                                ]
                        );

                        responseEnvelope.AddResponseItem(
                            feedback,
                            HttpStatusCode.BadRequest,
                            Appraisal.InvalidEmployeeForAppraisal()
                        );

                        return AppraisalRule.appriaserCantBeEqualappriasee();
                    }
                }
                else
                {
                    // The head's user id is looked up by property and number among the loaded
                    // heads; a unit at that level with no head number finds nobody and fails
                    // below.
                    appraiserUserId = employeesParentAdminUnitsHeadNumbers
                        .Where(
                            x =>
                                x.PropertyId ==
                                    head.Value.AdminUnitHeadPropertyId &&
                                x.EmployeeNumber ==
                                    head.Value.AdminUnitHeadNumber
                        )
                        .Select(x => x.UserId)
                        .FirstOrDefault();

                    // No user for the head fails with the rule-numbered message, but only when the
                    // item is added here.
                    if (appraiserUserId == null)
                    {
                        if (
                            !responseEnvelope.ResponseData.Any(
                                feedback =>
                                    feedback.Body.EmployeeNumber ==
                                        employee.EmployeeNumber
                            )
                        )
                        {
                            var feedback = Feedback.Create(
                                employee.EmployeeNumber,
                                command
                                    .stringLocalizer[
                                        "no appraiser assigned for employee in appraiser rule number {0}",
                                        appraiserRuleMatch.Value.RuleNumber
                                    ]
                            );
                            responseEnvelope.AddResponseItem(
                                feedback,
                                HttpStatusCode.BadRequest,
                                Appraisal.InvalidEmployeeForAppraisal()
                            );
                            return Appraisal.InvalidEmployeeForAppraisal();
                        }
                    }
                }
            }
            // Null here means the rule set neither kind of appraiser, or a lookup or a guarded
            // path gave nobody; the handler treats it as no rule result.
            return appraiserUserId;
        }

        /// <summary>
        /// Finds the appraiser from the unit tree. It first tries the employee's own unit head when
        /// that is someone else, then the head of the parent unit, then the head of any ancestor.
        /// It fails when the unit has no ancestor or no ancestor has a head other than the
        /// employee.
        /// </summary>
        private Result<Id, Error> GetAppraiserUserIdBasedOnAdminunit(
            Command command,
            Employee employee,
            List<Employee> employeesList,
            List<Employee> employeesParentAdminUnitsHeadNumbers,
            List<AdminUnit> adminUnits,
            List<AdminUnit> parentAdminUnits,
            ResponseEnvelope<Feedback> responseEnvelope
        )
        {
            Id? appraiserUserId = null;
            var currentAdminUnit = adminUnits
                .Where(x => x.AdminUnitId == employee.AdminUnitId)
                .FirstOrDefault();

            // The own head is used only when it exists and differs from the employee, compared by
            // number alone. The user id may be null when that head is not among the loaded
            // employees, and the handler reports that as no head. A unit without a head, or headed
            // by the employee, goes up the tree.
            if (
                currentAdminUnit.AdminUnitHeadNumber is not null &&
                employee.EmployeeNumber != currentAdminUnit.AdminUnitHeadNumber
            )
                appraiserUserId = employeesList
                    .Where(
                        x =>
                            x.PropertyId == currentAdminUnit.AdminUnitHeadPropertyId &&
                            x.EmployeeNumber == currentAdminUnit.AdminUnitHeadNumber
                    )
                    .Select(x => x.UserId)
                    .FirstOrDefault();
            else
            {
                var result = responseEnvelope.ResponseData;
                // Strict ancestors only, with the same extent test as in ApplyAppraiserRule.
                var currentAdminUnits = parentAdminUnits
                    .Where(
                        x =>
                            x.NestedSet.LeftExtent < currentAdminUnit.NestedSet.LeftExtent &&
                            x.NestedSet.RightExtent > currentAdminUnit.NestedSet.RightExtent
                    )
                    .ToList();

                // no parent admin units found, employee nodeLevel = 1
                if (currentAdminUnits.Count == 0)
                {
                    if (
                        !result.Any(
                            feedback =>
                                feedback.Body.EmployeeNumber == employee.EmployeeNumber
                        )
                    )
                    {
                        var feedback = Feedback.Create(
                            employee.EmployeeNumber,
                            command.stringLocalizer["no appraiser assigned for employee"]
                        );
                        responseEnvelope.AddResponseItem(
                            feedback,
                            HttpStatusCode.BadRequest,
                            Appraisal.InvalidEmployeeForAppraisal()
                        );
                    }
                    // This failure is returned whether or not the item was added.
                    return Appraisal.InvalidEmployeeForAppraisal();
                }

                // fetch direct parent head for employee
                var directHead = currentAdminUnits
                    .Where(
                        x =>
                            x.AdminUnitId == currentAdminUnit.ParentAdminUnitId &&
                            x.AdminUnitHeadNumber != null &&
                            $"{x.AdminUnitHeadPropertyId}|{x.AdminUnitHeadNumber}" !=
                                $"{employee.PropertyId}|{employee.EmployeeNumber}"
                    )
                    .Select(
                        x =>
                            new
                            {
                                x.AdminUnitHeadPropertyId,
                                x.AdminUnitHeadNumber
                            }
                    )
                    .FirstOrDefault();

                // The parent unit's head counts only when that head is someone else, compared as
                // 'property|number' text; the user lookup may still return null.
                if (directHead is not null)
                    appraiserUserId = employeesParentAdminUnitsHeadNumbers
                        .Where(
                            x =>
                                x.PropertyId == directHead.AdminUnitHeadPropertyId &&
                                x.EmployeeNumber == directHead.AdminUnitHeadNumber
                        )
                        .Select(x => x.UserId)
                        .FirstOrDefault();
                else
                {
                    // check who is head from closest Extent [LeftExtent, RightExtent] or look for any parent with head
                    var parentHead = currentAdminUnits
                        .Where(
                            x =>
                                x.AdminUnitHeadNumber != null &&
                                $"{x.AdminUnitHeadPropertyId}|{x.AdminUnitHeadNumber}" !=
                                    $"{employee.PropertyId}|{employee.EmployeeNumber}"
                        )
                        .Select(
                            x =>
                                new
                                {
                                    x.AdminUnitHeadPropertyId,
                                    x.AdminUnitHeadNumber
                                }
                        )
                        .FirstOrDefault();

                    // Takes the first ancestor in list order whose head is someone else, and
                    // returns its lookup at once, even when that lookup is null.
                    if (parentHead is not null)
                    {
                        appraiserUserId = employeesParentAdminUnitsHeadNumbers
                            .Where(
                                x =>
                                    x.PropertyId == parentHead.AdminUnitHeadPropertyId &&
                                    x.EmployeeNumber ==
                                        parentHead.AdminUnitHeadNumber
                            )
                            .Select(x => x.UserId)
                            .FirstOrDefault();
                        return appraiserUserId;
                    }

                    //No parent head exist up in hierarchy, check if employee is first level head
                    // then look up for employee for admin unit with level 1 head
                    var head = currentAdminUnits
                        .Where(
                            x =>
                                x.NestedSet.NodeLevel == 1 &&
                                x.AdminUnitHeadNumber != null &&
                                $"{x.AdminUnitHeadPropertyId}|{x.AdminUnitHeadNumber}" ==
                                    $"{employee.PropertyId}|{employee.EmployeeNumber}"
                        )
                        .Select(
                            x =>
                                new
                                {
                                    x.AdminUnitHeadPropertyId,
                                    x.AdminUnitHeadNumber
                                }
                        )
                        .FirstOrDefault();

                    // Reached only when no ancestor has a head other than the employee; a level-1
                    // ancestor headed by the employee gives the same-person error when the item
                    // can still be added.
                    if (head != null)
                    {
                        result = responseEnvelope.ResponseData;
                        if (
                            !result.Any(
                                feedback =>
                                    feedback.Body.EmployeeNumber ==
                                        employee.EmployeeNumber
                            )
                        )
                        {
                            #region add error response

                            var feedback = Feedback.Create(
                                employee.EmployeeNumber,
                                command
                                    .stringLocalizer[
                                        Appraisal.AppraiserEmployeeNumberCannotBeSameAsAppraisee()
                                            .Message
                                    ]
                            );

                            responseEnvelope.AddResponseItem(
                                feedback,
                                HttpStatusCode.BadRequest,
                                Appraisal.InvalidEmployeeForAppraisal()
                            );

                            #endregion

                            return AppraisalRule.appriaserCantBeEqualappriasee();
                        }
                    }

                    // Always true here, because a found parentHead returned above; the path
                    // therefore ends with 'no appraiser assigned', also when the same-person item
                    // was skipped because the employee already had one.
                    if (parentHead == null)
                    {
                        if (
                            !result.Any(
                                feedback =>
                                    feedback.Body.EmployeeNumber ==
                                        employee.EmployeeNumber
                            )
                        )
                        {
                            #region add error response

                            var feedback = Feedback.Create(
                                employee.EmployeeNumber,
                                command
                                    .stringLocalizer["no appraiser assigned for employee"]
                            );
                            responseEnvelope.AddResponseItem(
                                feedback,
                                HttpStatusCode.BadRequest,
                                Appraisal.InvalidEmployeeForAppraisal()
                            );

                            #endregion
                        }
                        return Appraisal.InvalidEmployeeForAppraisal();
                    }
                }
            }

            // Carries the own-head or direct-parent lookup, which is null when that head was not
            // among the loaded employees.
            return appraiserUserId;
        }

        /// <summary>
        /// Turns each form section into an AppraisalSectionInfo in the form's order. Essay sections
        /// get one answer entry per question, competency sections get one weighted entry per
        /// indicator of the employee's matched outcomes, and sections of other methods get neither.
        /// A failed competency match fails the whole list, so the employee gets no appraisal for
        /// the form.
        /// </summary>
        private Result<List<AppraisalSectionInfo>, Error> PrepareAppraisalSectionsInfo(
            IReadOnlyList<FormSection> formSections,
            Employee employee,
            List<AdminUnit> authAdminUnits,
            List<AdminUnit> parentAdminUnits,
            List<Employee> employeesList,
            List<CompetencyRule> competencyRulesList,
            List<CompetencyIndicator> competencyIndicatorsList,
            List<PositionCollectionItem> positionCollections,
            List<GradeCollectionItem> gradeCollectionIds,
            Id weighingMethodId)
        {
            var sections = new List<AppraisalSectionInfo>();

            foreach (var formSection in formSections.ToList())
            {
                var questionAnswers = new List<AppraisalQuestionAnswerInfo>();

                if (formSection.AppraisalMethodId == AppraisalMethod.Essay)
                {
                    foreach (var question in formSection.FormSectionQuestions)
                    {
                        var questionAnswer = AppraisalQuestionAnswerInfo.Create(
                            formSection.SectionNumber,
                            question.QuestionId,
                            question.QuestionNumber
                        );
                        questionAnswers.Add(questionAnswer);
                    }
                }

                var indicatorAnswers = new List<AppraisalIndicatorAnswerInfo>();

                if (formSection.AppraisalMethodId == AppraisalMethod.Competency)
                {
                    // The match depends only on the employee, so every competency section of a
                    // form receives the same outcomes.
                    var matchOutComesResult = GetMatchOutComes(
                        employeesList,
                        competencyRulesList,
                        authAdminUnits,
                        parentAdminUnits,
                        positionCollections,
                        gradeCollectionIds,
                        employee.EmployeeNumber
                    );

                    if (matchOutComesResult.IsFailure)
                        return matchOutComesResult.Error;

                    // Taken once per section from the matched outcomes; the Share method divides
                    // each outcome's weight by this total.
                    var totalOutComeWeights = matchOutComesResult.Value.Sum(x => x.Weight);

                    foreach (var OutCome in matchOutComesResult.Value)
                    {
                        // The indicators are those defined for the outcome's competency at its
                        // proficiency level; an outcome with no such indicators adds no entries.
                        var competencyIndicators = competencyIndicatorsList
                            .Where(x =>
                                    x.CompetencyId == OutCome.CompetencyId &&
                                    x.ProficiencyLevelId == OutCome.ProficiencyLevelId)
                            .ToList();

                        var totalIndicatorWeights = competencyIndicators.Sum(x => x.Weight);

                        foreach (var competencyIndicator in competencyIndicators)
                        {
                            decimal weight;
                            // Share turns weights into fractions of their totals. For example,
                            // indicators weighted 2 and 3 under an outcome weighted 40 out of 80
                            // get 2/5 × 40/80 = 0.2 and 3/5 × 40/80 = 0.3.
                            if (weighingMethodId == WeighingMethod.Share)
                            {
                                weight = (competencyIndicator.Weight / totalIndicatorWeights) *
                                    (OutCome.Weight / totalOutComeWeights);
                            }
                            else
                            {
                                // Any other method reads weights as percentages, so indicator 30
                                // under outcome 50 gives 30/100 × 50/100 = 0.15.
                                weight = (competencyIndicator.Weight / 100) * (OutCome.Weight / 100);
                            }

                            var indicatorAnswer = AppraisalIndicatorAnswerInfo.Create(
                                formSection.SectionNumber,
                                OutCome.CompetencyId,
                                OutCome.ProficiencyLevelId,
                                competencyIndicator.IndicatorId,
                                competencyIndicator.IndicatorNumber,
                                weight);

                            indicatorAnswers.Add(indicatorAnswer);
                        }
                    }
                }

                // The method, title and alternate title are copied from the form section; both
                // answer lists stay empty for methods that are neither essay nor competency.
                var section = AppraisalSectionInfo.Create(
                    formSection.SectionNumber,
                    formSection.SectionTitle,
                    formSection.AppraisalMethodId,
                    formSection.SectionTitleAlternate,
                    indicatorAnswers,
                    questionAnswers
                );

                sections.Add(section);
            }

            return sections;
        }

        /// <summary>
        /// Picks the first competency rule, in RuleNumber order, whose conditions are each empty or
        /// equal to the employee's, and returns that rule's outcomes. No match is a failure naming
        /// the employee number. Unlike appraisal rules, there is no employee collection or
        /// appraisee condition here.
        /// </summary>
        private Result<List<CompetencyRuleOutcome>, Error> GetMatchOutComes(
            List<Employee> employees,
            List<CompetencyRule> competencyRules,
            List<AdminUnit> authAdminUnits,
            List<AdminUnit> parentAdminUnits,
            List<PositionCollectionItem> positionCollections,
            List<GradeCollectionItem> gradeCollections,
            string employeeNumber)
        {
            var outComes = new List<CompetencyRuleOutcome>();

            // The employee is found again by number in the loaded employees, which the handler
            // passes as employeesList.
            var employee = employees
                .Where(x => x.EmployeeNumber == employeeNumber)
                .FirstOrDefault();

            // Taken from the requester's own units, which contain the employee's unit because
            // employees were loaded only from those units.
            var adminUnitEmployee = authAdminUnits
                .Where(x => x.AdminUnitId == employee.AdminUnitId)
                .FirstOrDefault();

            var adminUnitIds = new List<Id> { adminUnitEmployee.AdminUnitId };

            var positionCollectionId = positionCollections
                .Where(x => x.PositionId == employee.PositionId)
                .Select(x => x.CollectionId)
                .FirstOrDefault();

            var gradeCollectionId = gradeCollections
                .Where(x => x.GradeId == employee.GradeId)
                .Select(x => x.CollectionId)
                .FirstOrDefault();

            // The unit's enclosing units are added with the same extent test as in
            // ApplyAppraiserRule, so the list holds the unit and its ancestors.
            if (adminUnitEmployee.ParentAdminUnitId != null)
                adminUnitIds.AddRange(
                    parentAdminUnits
                        .Where(
                            x =>
                                x.NestedSet.LeftExtent <=
                                    adminUnitEmployee.NestedSet.LeftExtent &&
                                !(
                                    x.NestedSet.RightExtent <
                                        adminUnitEmployee.NestedSet.RightExtent
                                )
                        )
                        .Select(x => x.AdminUnitId)
                        .ToList()
                );

            // The admin unit condition accepts the employee's unit or any unit that encloses it,
            // so a rule set on a parent unit also covers employees of its child units.
            var matchedRule = competencyRules.Where(c =>
                    (c.PositionId == null || c.PositionId == employee.PositionId) &&
                    (c.GradeId == null || c.GradeId == employee.GradeId) &&
                    (c.PositionStateId == null || c.PositionStateId == employee.PositionStateId) &&
                    (c.AdminUnitId == null || adminUnitIds.Contains(c.AdminUnitId) || c.AdminUnitId == employee.AdminUnitId) &&
                    (c.PositionCollectionId == null || c.PositionCollectionId == positionCollectionId) &&
                    (c.GradeCollectionId == null || c.GradeCollectionId == gradeCollectionId))
                .FirstOrDefault();

            if (matchedRule is null)
                return Appraisal.NoCompetencyMatchThisEmployeeNumber(employeeNumber);

            // Only the first matching rule's outcomes are used; later rules that also match add
            // nothing.
            outComes.AddRange(matchedRule.CompetencyRuleOutcomes);

            return outComes;
        }

        /// <summary>
        /// Adds a BadRequest 'not under user authority' item for each requested number with no
        /// loaded employee. This covers numbers that do not exist, numbers in another property,
        /// numbers in another unit and numbers in a child unit of the requester's units. A number
        /// repeated in the request gets one item.
        /// </summary>
        private void ValidateEmployees(
            Command command,
            List<Employee> employeesList,
            ResponseEnvelope<Feedback> responseEnvelope)
        {
            foreach (var number in command.EmployeeNumbers)
            {
                if (employeesList.Where(x => x.EmployeeNumber == number).TryFirst().HasNoValue)
                {
                    var result = responseEnvelope.ResponseData;

                    if (!result.Any(feedback => feedback.Body.EmployeeNumber == number))
                    {
                        var feedback = Feedback.Create(number, command.stringLocalizer["not under user authority"]);
                        responseEnvelope.AddResponseItem(
                            feedback,
                            HttpStatusCode.BadRequest,
                            Appraisal.InvalidEmployeeForAppraisal()
                        );
                    }
                }
            }
        }
    }
}
#nullable restore
