/*
 * Processes a grade-added sync message from the Daltedex interface by checking it against that
 * interface's mappings, creating a grade and recording the new grade-code mapping. Handle resolves
 * the active Daltedex interface, the property mapped by the message's property code and any mapped
 * position codes, then passes a GradeInfo to the overload taking GradeInfo, which yields the Grade
 * or an Error. Only after that succeeds is the interface loaded again through the writable
 * repository to add the grade mapping. Failures come back as a faulted Task carrying the error
 * message rather than being thrown. LinkGradePositions attaches a grade to positions and CanHandle
 * checks grade-name uniqueness.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class GradeAddedEvent
    {
        public sealed partial class Handler : INotificationHandler<EventEnvelope<GradeAddedMessage>>
        {
            /// <summary>
            /// Writable and read-only repositories are injected separately: the lookups in Handle
            /// and CanHandle use the read-only ones, while the steps that change entities use the
            /// writable ones.
            /// </summary>
            public Handler(
                IRepository<Domain.Interfaces.Interface> interfaceRepo,
                IRepository<Grade> gradeRepo,
                IRepository<Domain.Positions.Position> positionRepo,
                IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
                IReadOnlyRepository<Grade> gradeReadRepo,
                IReadOnlyRepository<Domain.Positions.Position> positionReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _interfaceRepo = interfaceRepo;
                _interfaceReadRepo = interfaceReadRepo;
                _gradeRepo = gradeRepo;
                _positionRepo = positionRepo;
                _gradeReadRepo = gradeReadRepo;
                _positionReadRepo = positionReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            /// <summary>
            /// Success is reported as a completed Task; every rejection returns early, so later
            /// steps never run on an invalid message.
            /// </summary>
            public Task Handle(EventEnvelope<GradeAddedMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;
                // TryFirst takes the first active Daltedex interface with its properties; if there
                // is none, the message fails as not found.
                var interfaceResult = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex)).TryFirst();
                if (interfaceResult.HasNoValue) return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", Domain.Interfaces.InterfaceType.Daltedex).Message));

                var interfaceProperty = interfaceResult.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
                // The inactive check runs first and applies only to a property that was found; an
                // unknown property code falls through to the not-found error below.
                if (interfaceProperty.HasValue && !interfaceProperty.Value.IsActive)
                    return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
                if (interfaceProperty.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

                // A grade code already mapped under this property is rejected, so the same message
                // delivered twice fails instead of creating a second grade.
                var isGradeAlreadyExist = interfaceProperty.Value.InterfaceGrades.Where(f => f.MappingCode == request_.GradeCode).TryFirst();
                if (isGradeAlreadyExist.HasValue) return Task.FromException(new Exception(Error.ValueAlreadyExist("InterfaceGradeMappings", request_.GradeCode).Message));

                var positionIds = new List<Id>();
                // A null or empty list leaves positionIds empty, and the grade is created with no
                // positions.
                if (request_.PositionCodes != null && request_.PositionCodes.Count > 0)
                {
                    // Every code must map to a position on this property; for codes ["A", "B"]
                    // with only "A" mapped, the message fails at "B" and no grade is created.
                    foreach (var positionCode in request_.PositionCodes!)
                    {
                        var positionResult = interfaceProperty.Value.InterfacePositions.Where(f => f.MappingCode == positionCode).TryFirst();
                        if (positionResult.HasNoValue) return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", positionCode).Message));
                        positionIds.Add(positionResult.Value.PositionId);
                    }
                }

                var gradeInfo = new GradeInfo
                {
                    PropertyId = interfaceProperty.Value.PropertyId,
                    GradeName = request_.GradeName,
                    GradeNameAlternate = request_.GradeNameAlternate,
                    PositionIds = positionIds
                };

                // The GradeInfo overload creates the grade; its GradeId is needed for the mapping
                // step below.
                Result<Grade, Error> result = Handle(gradeInfo);
                if (result.IsFailure)
                    return Task.FromException(new Exception(result.Error.Message));

                var daltedexInterface = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex)).TryFirst();
                // This links the incoming grade code to the new GradeId under the property; a
                // failure here comes after the grade was already created.
                var resultAddInterfaceGrade = daltedexInterface.Value.AddInterfaceGrade(gradeInfo.PropertyId, result.Value.GradeId, request_.GradeCode);
                if (resultAddInterfaceGrade.IsFailure) 
                    return Task.FromException(new Exception(resultAddInterfaceGrade.Error.Message));

                return Task.FromResult(true);
            }

            private void LinkGradePositions(GradeInfo gradeInfo, Grade grade)
            {
                // Only positions of the grade's property whose ids are listed are changed; ids
                // from other properties are ignored, and each position is visited once even if its
                // id repeats.
                if (gradeInfo.PositionIds != null && gradeInfo.PositionIds.Count > 0)
                {
                    var positions = _positionRepo.Find(new PositionPKSpecification(grade.PropertyId)).Where(f => gradeInfo.PositionIds.Contains(f.PositionId)).ToList();
                    foreach (var position in positions) position.AddGrade(grade.GradeId);
                }
            }

            private Result<bool, Error> CanHandle(GradeInfo gradeInfo, bool isUseAlternateNames)
            {
                // The incoming name is trimmed and lowered while stored names are only lowered, so
                // " senior " matches an existing "Senior" and is rejected.
                bool exists = _gradeReadRepo.Find(new GradePKSpecification(gradeInfo.PropertyId)).Any(p => p.GradeName.ToLower() == gradeInfo.GradeName.Trim().ToLower());
                if (exists)
                    return Error.ValueAlreadyExist("GradeName", "GradeName", gradeInfo.GradeName);

                // The alternate name is required and checked for uniqueness only when the caller
                // asks for alternate names; stored grades with no alternate name never match.
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(gradeInfo.GradeNameAlternate))
                        return Error.ValueRequired("GradeNameAlternate", "GradeNameAlternate");

                    exists = _gradeReadRepo.Find(new GradePKSpecification(gradeInfo.PropertyId)).Any(p => p.GradeNameAlternate != null && p.GradeNameAlternate.ToLower() == gradeInfo.GradeNameAlternate.Trim().ToLower());
                    if (exists)
                        return Error.ValueAlreadyExist("GradeNameAlternate", "GradeNameAlternate", gradeInfo.GradeNameAlternate);
                }

                // The bool converts implicitly to a successful Result.
                return true;
            }

            /// <summary>
            /// These writable repositories are the ones whose entities are changed: the interface
            /// receives the grade mapping and positions receive the grade.
            /// </summary>
            private IRepository<Domain.Interfaces.Interface> _interfaceRepo;
            private IRepository<Grade> _gradeRepo;
            private IRepository<Domain.Positions.Position> _positionRepo;
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
            private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
            private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;
            private GetClusterPreferences _getClusterPreferences;
        }
    }
}
