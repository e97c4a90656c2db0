/*
 * Applies a grade-updated sync message from the Daltedex interface to the local grade and its
 * position links. The notification Handle resolves the active interface, maps the message's
 * property, grade and position codes to local ids and passes them to the second Handle. That
 * method reads cluster preferences, rejects names already used by another grade of the property,
 * renames the grade and reconciles which positions carry it. A position that loses the grade has
 * the link deleted, or only deactivated while an employee still holds that position and grade.
 * Failures reach the caller as a faulted task carrying the error message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Interfaces;
using System;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static class GradeUpdatedEvent
    {
        /// <summary>
        /// Handles the enveloped message as a MediatR notification; all repositories and the
        /// preferences query come in through the constructor.
        /// </summary>
        public sealed class Handler : INotificationHandler<EventEnvelope<GradeUpdatedMessage>>
        {
            private IRepository<Grade> _gradeRepo;
            private IRepository<Position> _positionRepo;
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
            private readonly IReadOnlyRepository<Position> _positionReadRepo;
            private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private GetClusterPreferences _getClusterPreferences;

            public Handler(IRepository<Grade> gradeRepo, IRepository<Position> positionRepo, IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, IReadOnlyRepository<Position> positionReadRepo, IReadOnlyRepository<Grade> gradeReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _interfaceReadRepo = interfaceReadRepo;
                _gradeRepo = gradeRepo;
                _positionRepo = positionRepo;
                _positionReadRepo = positionReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task Handle(EventEnvelope<GradeUpdatedMessage> request, System.Threading.CancellationToken cancellationToken)
            {
                GradeUpdatedMessage request_ = request.Event;

                // Only the active Daltedex interface is used. Its property, grade and position
                // mappings turn external codes into local ids.
                var i = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
                if (i.HasNoValue) return Task.FromException(new Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface), InterfaceType.Daltedex).Message));

                // Only the property mapping whose code matches the message is used, and its grade
                // and position mappings scope all later lookups.
                var f = i.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
                // The HasValue guard lets the inactive-mapping check run before the not-found
                // check without reading a missing value.
                if (f.HasValue && !f.Value.IsActive) return Task.FromException(new Exception(Error.InvalidEntityState(nameof(InterfaceProperty), request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));
                if (f.HasNoValue) return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), request_.PropertyCode).Message));

                // Grade codes are matched only among the mappings of the matched property, so the
                // same code under another property is not found here.
                var g = f.Value.InterfaceGrades.Where(g => g.MappingCode == request_.GradeCode).TryFirst();
                if (g.HasNoValue) return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceGradeMappings), nameof(InterfaceGradeMappings), request_.GradeCode).Message));

                // A null or empty code list leaves this list empty, which makes the second Handle
                // remove the grade from every position of the property.
                var positionIds = new List<Id>();
                if (request_.PositionCodes != null && request_.PositionCodes.Count > 0)
                {
                    foreach (var positionCode in request_.PositionCodes)
                    {
                        // Every code must have a mapping; the first one without a mapping aborts
                        // the whole update before anything is changed.
                        var p = f.Value.InterfacePositions.Where(f => f.MappingCode == positionCode).TryFirst();
                        if (p.HasNoValue) return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), positionCode).Message));
                        positionIds.Add(p.Value.PositionId);
                    }
                }


                GradeInfo gradeInfo = new GradeInfo
                {
                    PropertyId = f.Value.PropertyId,
                    GradeName = request_.GradeName,
                    GradeNameAlternate = request_.GradeNameAlternate,
                    PositionIds = positionIds
                };

                // A failed result becomes a faulted task with the error message; success completes
                // the task with true.
                var r = Handle(g.Value.GradeId, gradeInfo);
                if (r.IsFailure) return Task.FromException(new Exception(r.Error.Message));

                return Task.FromResult(true);
            }

            /// <summary>
            /// Steps run in order: preferences, duplicate-name check, grade lookup, rename, then
            /// position reconciliation; any failure before the lookup stops without changes.
            /// </summary>
            public Result<bool, Error> Handle(Id gradeId, GradeInfo gradeInfo)
            {
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure) return clusterPreferences.Error;
                bool useAlternateName = clusterPreferences.Value.UseAlternateNames;

                var res = CanHandle(gradeId, gradeInfo, useAlternateName);
                if (res.IsFailure) return res.Error;

                // The grade is looked up by property and grade id together, so a mapped grade that
                // belongs to another property is reported as not found.
                var grade = _gradeRepo.Find(new GradePKSpecification(gradeInfo.PropertyId, gradeId)).FirstOrDefault();
                if (grade == null) return Error.NotFound(nameof(Grade), nameof(Grade), gradeId.ToString());
                var updateMainInfoResult = grade.UpdateMainInfo(gradeInfo.GradeName, gradeInfo.GradeNameAlternate, useAlternateName);
                if (gradeInfo.PositionIds != null && gradeInfo.PositionIds.Count > 0)
                {
                    // Requested ids that match no position of the property are dropped here
                    // without an error.
                    List<Position> reqGradePositions = _positionRepo.Find(new PositionWithGradesSpecification(grade.PropertyId))
                        .Where(f => gradeInfo.PositionIds.Contains(f.PositionId)).ToList();

                    List<Position> existingGradePositions = _positionRepo.Find(new PositionWithGradesSpecification(grade.PropertyId))
                        .Where(f => f.PositionGrades.Any(w => w.GradeId == grade.GradeId)).ToList();

                    // Example: requested positions {A, B} and positions already holding the grade
                    // {B, C} give toAdd {A} and toDelete {C}, and B is left as it is.
                    var toAdd = reqGradePositions
                        .Where(p1 => !existingGradePositions.Any(p2 => p2.PropertyId == p1.PropertyId && p2.PositionId == p1.PositionId))
                        .ToList();

                    foreach (var p in toAdd)
                        p.AddGrade(grade.GradeId);

                    // This query is not materialised, so it is evaluated while the loop below
                    // runs.
                    var toDelete = existingGradePositions
                        .Where(p => !reqGradePositions
                            .Any(p2 => p2.PropertyId == p.PropertyId && p2.PositionId == p.PositionId));

                    foreach (var p in toDelete)
                    {
                        // A failure here means some employee still has this position and grade, so
                        // the link is only deactivated instead of deleted.
                        if (CanDeletePositionGrade(gradeInfo.PropertyId, p.PositionId, gradeId).IsFailure)
                            p.DeactivateGrade(grade.GradeId);
                        else
                            p.DeleteGrade(grade.GradeId);
                    }
                }
                else
                {
                    // With no requested positions, every position of the property holding this
                    // grade loses it, by the same delete-or-deactivate rule.
                    var r = ClearPositionGrades(gradeInfo.PropertyId, gradeId);
                    if (r.IsFailure) return r;
                }

                // A failed rename is reported only after the position changes above have already
                // been applied.
                if (updateMainInfoResult.IsFailure)
                    return updateMainInfoResult.Error;

                return true;
            }

            /// <summary>
            /// Strips the grade from every position of the property that holds it, deactivating
            /// rather than deleting where employees depend on the link; it always returns true.
            /// </summary>
            public Result<bool, Error> ClearPositionGrades(Id propertyId, Id gradeId)
            {
                var positions = _positionRepo.Find(new PositionWithGradesSpecification(propertyId))
                    .Where(f => f.PositionGrades.Any(w => w.GradeId == gradeId)).ToList();

                foreach (var p in positions)
                {
                    if (CanDeletePositionGrade(propertyId, p.PositionId, gradeId).IsFailure)
                        p.DeactivateGrade(gradeId);
                    else
                        p.DeleteGrade(gradeId);
                }

                return true;
            }

            /// <summary>
            /// Deletion is blocked when any employee of the property has exactly this position and
            /// grade; the error names that employee's property and number.
            /// </summary>
            private Result<bool, Error> CanDeletePositionGrade(Id propertyId, Id positionId, Id gradeId)
            {
                var emp = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId)).Where(e => e.PositionId == positionId && e.GradeId == gradeId).TryFirst();
                if (emp.HasValue)
                    return Error.InvalidEntityState(nameof(Employee), $"{emp.Value.PropertyId} - {emp.Value.EmployeeNumber}", $"{nameof(Employee.PositionId)} - {nameof(Employee.GradeId)}");

                return true;
            }

            /// <summary>
            /// Rejects a name used by another grade of the same property, comparing
            /// case-insensitively; the grade itself is excluded so keeping its current name passes.
            /// The requested name is trimmed but stored names are not, so "Senior " matches a
            /// stored "senior" while "senior " stored does not match "Senior".
            /// </summary>
            private Result<bool, Error> CanHandle(Id gradeId, GradeInfo gradeInfo, bool isUseAlternateNames)
            {
                var grades = _gradeReadRepo.GetAll()
                    .Where(p => p.PropertyId == gradeInfo.PropertyId);
                bool any = grades.Any(p => p.GradeId != gradeId && p.GradeName.ToLower() == gradeInfo.GradeName.Trim().ToLower());
                if (any)
                    return Error.BadRequest();

                // Alternate names are checked only when the cluster uses them and one is given;
                // grades without a stored alternate name are skipped.
                if (isUseAlternateNames && !string.IsNullOrWhiteSpace(gradeInfo.GradeNameAlternate))
                {
                    bool any2 = grades.Any(p => p.GradeId != gradeId && p.GradeNameAlternate != null
                        && p.GradeNameAlternate.ToLower() == gradeInfo.GradeNameAlternate.Trim().ToLower());
                    if (any2)
                        return Error.BadRequest();
                }

                return true;
            }
        }
    }
}
