/*
 * Handles a Daltedex "position added" sync notification. It resolves the property mapping, rejects
 * a position code that is already mapped and turns every external grade code and admin unit code
 * into an internal id. It then creates the position through Handle(PositionInfo) and records a
 * mapping from the external code to the new PositionId. Lookups and validation run against
 * read-only repositories, and only the final mapping change goes through the writable interface
 * repository. The same partial class holds helpers that check whether a name is unique within a
 * property and that attach a new position to admin units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class PositionAddedEvent
    {
        public sealed partial class Handler : INotificationHandler<EventEnvelope<SyncMessages.PositionAddedMessage>>
        {
            /// <summary>
            /// Writable repository. Handle uses it to reload the interface before adding the new
            /// position mapping.
            /// </summary>
            private IRepository<Domain.Interfaces.Interface> _interfaceRepo;

            private IRepository<Position> _positionRepo;

            private IRepository<AdminUnit> _adminUnitRepo;

            private IReadOnlyRepository<Position> _positionReadRepo;

            private IReadOnlyRepository<Grade> _gradeReadRepo;

            private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;

            private IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;

            /// <summary>
            /// Provides the cluster preferences, whose UseAlternateNames flag decides whether an
            /// alternate name is required.
            /// </summary>
            private GetClusterPreferences _getClusterPreferences;

            public Handler(
            IRepository<Domain.Interfaces.Interface> interfaceRepo,
            IRepository<Position> positionRepo,
            IRepository<AdminUnit> adminUnitRepo,
             IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IReadOnlyRepository<Position> positionReadRepo, IReadOnlyRepository<Grade> gradeReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo, GetClusterPreferences getClusterPreferences
            )
            {
                _interfaceRepo = interfaceRepo;
                _interfaceReadRepo = interfaceReadRepo;
                _positionRepo = positionRepo;
                _adminUnitRepo = adminUnitRepo;
                _positionReadRepo = positionReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task Handle(EventEnvelope<SyncMessages.PositionAddedMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;

                // This first load goes through the read-only repository because it serves only the
                // lookups and checks that follow.
                var interfaceValue = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
                if (interfaceValue.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface), InterfaceType.Daltedex).Message));

                var property = interfaceValue.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
                if (property.HasValue && property.Value.IsActive == false)
                    return Task.FromException(new Exception(Error.InvalidEntityState(nameof(InterfaceProperty), request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));

                if (property.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), request_.PropertyCode).Message));

                var position = property.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode).TryFirst();
                // Unlike the activate and deactivate handlers, an existing mapping here is an
                // error. A redelivered event therefore fails with ValueAlreadyExist and creates no
                // second position.
                if (position.HasValue)
                    return Task.FromException(new Exception(Error.ValueAlreadyExist(nameof(InterfacePositionMappings), nameof(InterfacePositionMappings), request_.PositionCode).Message));

                #region Positions

                // A null or empty GradeCodes leaves gradeIds empty. The first unmapped code fails
                // the whole event before anything is created. For example, with codes A and B
                // where only A is mapped, the event fails with NotFound for B and no position is
                // added.
                var gradeIds = new List<Id>();
                if (request_.GradeCodes != null && request_.GradeCodes.Count > 0)
                {
                    foreach (var gradeCode in request_.GradeCodes)
                    {
                        var grade = property.Value.InterfaceGrades.Where(f => f.MappingCode == gradeCode).TryFirst();
                        if (grade.HasNoValue)
                            return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceGradeMappings), nameof(InterfaceGradeMappings), gradeCode).Message));

                        gradeIds.Add(grade.Value.GradeId);
                    }
                }


                // Admin unit codes follow the same all-or-nothing rule as grades and are resolved
                // only within the matched property's mappings.
                var adminUnitIds = new List<Id>();
                if (request_.AdminUnitCodes != null && request_.AdminUnitCodes.Count > 0)
                {
                    foreach (var adminUnitCode in request_.AdminUnitCodes)
                    {
                        var adminUnit = property.Value.InterfaceAdminUnits.Where(f => f.MappingCode == adminUnitCode)
                            .TryFirst();
                        if (adminUnit.HasNoValue)
                            return Task.FromException(new Exception(Error
                                .NotFound(nameof(InterfaceAdminUnitMappings), nameof(InterfaceAdminUnitMappings),
                                    adminUnitCode).Message));

                        adminUnitIds.Add(adminUnit.Value.AdminUnitId);
                    }
                }

                // From this point on, only internal ids are used. The names are passed as
                // received, and any trimming happens only inside the comparisons in CanHandle.
                var positionInfo = new PositionInfo()
                {
                    PropertyId = property.Value.PropertyId,
                    PositionName = request_.PositionName,
                    PositionNameAlternate = request_.PositionNameAlternate,
                    GradeIds = gradeIds,
                    AdminUnitIds = adminUnitIds,
                    IsActive = request_.IsActive,
                };

                // Calls the overload below. On success its value is the created Position, and its
                // PositionId becomes the target of the new mapping.
                var operation = Handle(positionInfo);
                if (operation.IsFailure)
                    return Task.FromException(new Exception(operation.Error.Message));

                #endregion


                //update interface-position mapping
                var interfaceToUpdt = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
                // The interface is reloaded through the writable repository so that the mapping
                // change is made on that repository's instance. The mapping stores the external
                // PositionCode with PositionState.Permanent.
                var interfaceActionResult = interfaceToUpdt.Value.AddInterfacePosition(positionInfo.PropertyId, operation.Value.PositionId, PositionState.Permanent, request_.PositionCode);
                if (interfaceActionResult.IsFailure)
                    return Task.FromException(new Exception(interfaceActionResult.Error.Message));


                return Task.FromResult(true);

            }

            /// <summary>
            /// Loads the cluster preferences first because Add needs UseAlternateNames. A failure
            /// in either step is returned as an Error result, not thrown.
            /// </summary>
            public Result<Position, Error> Handle(PositionInfo positionInfo)
            {
                //Cluster preferences
                var clusterPrefOperation = _getClusterPreferences.GetData();
                if (clusterPrefOperation.IsFailure)
                    return clusterPrefOperation.Error;

                var clusterPref = clusterPrefOperation.Value;

                var addOperation = Add(positionInfo, clusterPref.UseAlternateNames);
                if (addOperation.IsFailure)
                    return addOperation.Error;

                return addOperation.Value;
            }


            /// <summary>
            /// Does nothing when AdminUnitIds is null or empty. Otherwise it loads the admin units
            /// of the position's property, keeps those whose id is in the list and calls
            /// AddPosition on each. A listed id that belongs to another property finds no match and
            /// is skipped.
            /// </summary>
            private void LinkPositionAdminUnits(PositionInfo positionInfo, Position position)
            {
                if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0)
                {
                    var adminUnits = _adminUnitRepo
                        .Find(new AdminUnitPKSpecification(position.PropertyId))
                        .Where(f => positionInfo.AdminUnitIds.Contains(f.AdminUnitId)).ToList();
                    foreach (var item in adminUnits)
                    {
                        item.AddPosition(position.PositionId);
                    }
                }
            }

            /// <summary>
            /// Returns true when no clash is found, and otherwise returns the first clashing error.
            /// The comparison ignores case, and only the incoming name is trimmed. For example,
            /// with an existing "Chef", the input " chef " trims and lowercases to "chef" and is
            /// rejected. A stored "Chef " would not match "chef".
            /// </summary>
            private Result<bool, Error> CanHandle(PositionInfo positionInfo, bool isUseAlternateNames)
            {
                //name
                var isExist = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId)).Any(p => p.PositionName.ToLower() == positionInfo.PositionName.Trim().ToLower());

                if (isExist)
                    return Error.ValueAlreadyExist("PositionName", "PositionName", positionInfo.PositionName);

                // The alternate name must be present, and not just whitespace, only when the
                // preferences enable alternate names. Existing positions with a null alternate
                // name are skipped in the uniqueness query.
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(positionInfo.PositionNameAlternate))
                        return Error.ValueRequired(nameof(positionInfo.PositionNameAlternate),
                            nameof(positionInfo.PositionNameAlternate));
                    isExist = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId))
                        .Any(p => p.PositionNameAlternate != null &&
                                  p.PositionNameAlternate.ToLower() ==
                                  positionInfo.PositionNameAlternate.Trim().ToLower());
                    if (isExist)
                        return Error.ValueAlreadyExist("PositionNameAlternate", "PositionNameAlternate",
                            positionInfo.PositionNameAlternate);
                }

                return true;
            }
        }

    }
}
