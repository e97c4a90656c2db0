/*
 * Validates and creates a new grade collection under a property, and returns the new collection
 * id, which is numbered per property. Handle first reads the cluster preferences. Their
 * UseAlternateNames flag decides whether ValidateGradeCollection demands a unique alternate name,
 * and it is also passed to the factory that builds the collection. Validation checks that the name
 * is unique within the property and that each grade marked as added exists for that property. Only
 * after that is an id drawn, the aggregate built and the property's existence checked. Every
 * failure comes back as an Error inside a completed Task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Grades.Commands;

public static class AddGradeCollection
{
    #region Command

    /// <summary>
    /// Once built, the request does not change: the private constructor forces creation through
    /// Create, and the private setters keep PropertyId and the collection info fixed.
    /// </summary>
    public sealed class Command : ICommand<Result<int, Sky.NetCore.Exception.Error>>
    {
        private Command(Id propertyId, GradeCollectionInfo gradeCollectionInfo)
        {
            PropertyId = propertyId;
            GradeCollectionInfo = gradeCollectionInfo;
        }

        public Id PropertyId { get; private set; }
        public GradeCollectionInfo GradeCollectionInfo { get; private set; }

        public static Command Create(Id propertyId, GradeCollectionInfo gradeCollectionInfo)
        {
            return new(propertyId, gradeCollectionInfo);
        }
    }
    #endregion

    #region Handler
    /// <summary>
    /// The Task signature does not make this asynchronous: each path ends in Task.FromResult, and
    /// the first step that fails returns its Error without running the later steps.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Sky.NetCore.Exception.Error>>, Result<int , Sky.NetCore.Exception.Error>>
    {
        private readonly IRepository<GradeCollection> _gradeCollectionRepo;
        private readonly IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<GradeCollection> gradeCollectionRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo,
            IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _gradeCollectionRepo = gradeCollectionRepo;
            _propertyReadRepo = propertyReadRepo;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Returns true or the first rule that fails, checked in this order: duplicate name, then
        /// missing or duplicate alternate name, then unknown grade id.
        /// </summary>
        private Result<bool, Sky.NetCore.Exception.Error> ValidateGradeCollection(Command command,bool useAlternateNames)
        {
            // The match is case-insensitive and limited to the same property. The incoming name is
            // trimmed and lowered, but stored names are only lowered, so a stored "Core" matches
            // an input of " core ".
            var exist = _gradeCollectionReadRepo.GetAll()
                .Where(f => f.PropertyId == command.PropertyId)
                .Any(g => g.CollectionName.ToLower() == command.GradeCollectionInfo.CollectionName.Trim().ToLower());
            if (exist)
            {
                return Sky.NetCore.Exception.Error.ValueAlreadyExist( nameof(GradeCollection.CollectionName), nameof(GradeCollection.CollectionName),
                    command.GradeCollectionInfo.CollectionName);
            }
            // The alternate name is required and must be unique within the property when the
            // cluster uses alternate names.
            if (useAlternateNames)
                {
                if (string.IsNullOrWhiteSpace(command.GradeCollectionInfo.CollectionNameAlternate))
                    
                    return Sky.NetCore.Exception.Error.ValueRequired(nameof(GradeCollection.CollectionNameAlternate), nameof(GradeCollection.CollectionNameAlternate));
                // Stored collections with a null alternate name are skipped, so ToLower is never
                // called on null.
                var existAlt = _gradeCollectionReadRepo.GetAll()
                .Where(f => f.PropertyId == command.PropertyId)
                .Any(g => g.CollectionNameAlternate != null && g. CollectionNameAlternate.ToLower()==command.GradeCollectionInfo.CollectionNameAlternate.Trim().ToLower());
                if (existAlt)
                {
                    return Sky.NetCore.Exception.Error.ValueAlreadyExist(nameof(GradeCollection.CollectionNameAlternate), nameof(GradeCollection.CollectionNameAlternate),
                    command.GradeCollectionInfo.CollectionNameAlternate);
                }



            }

            // Only items in the Added state are checked against the grade table here; items in any
            // other state reach the factory without this check.
            var gradeIds = command.GradeCollectionInfo.GradeCollectionItemsInfo
                .Where(g => g.State==GradeCollectionInfo.EntityState.Added)
                .Select(g => g.GradeId).ToList();

            if (gradeIds.Any())
            {
                // A single query finds which of the requested ids exist for this property, rather
                // than one lookup per grade.
                var existingGrades = _gradeReadRepo.GetAll()
                    .Where(grade => grade.PropertyId == command.PropertyId && gradeIds.Contains(grade.GradeId))
                    .Select(grade => grade.GradeId).ToList();

                // Reports the first missing id in input order. For example, if [3, 7, 9] is
                // requested and only 3 and 9 are found, the error names 7.
                var missingGradeId = gradeIds.Where(g => !existingGrades.Contains(g)).TryFirst();

                if (missingGradeId.HasValue)
                    return Sky.NetCore.Exception.Error.NotFound(nameof(Grade), nameof(Grade.GradeId), (int)missingGradeId.Value);
            }

            return true;
        }
        public Task<Result<int , Sky.NetCore.Exception.Error>> Handle(CommandEnvelope<Command, Result<int, Sky.NetCore.Exception.Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The preferences are read first because UseAlternateNames feeds both the validation
            // and the factory.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<int, Sky.NetCore.Exception.Error>>(clusterPreferences.Error);

            var validationResult = ValidateGradeCollection(command, clusterPreferences.Value.UseAlternateNames);
            if (validationResult.IsFailure)
                return Task.FromResult<Result<int, Sky.NetCore.Exception.Error>>(validationResult.Error);

            // The id is drawn only among collections of this property, using the CollectionId
            // selector and a PropertyId filter.
            var collectionId = _gradeCollectionRepo.GetNextId(c => c.CollectionId, c => c.PropertyId == command.PropertyId);
            var gradeCollection = GradeCollection.Factory.Create(command.PropertyId, collectionId, command.GradeCollectionInfo, clusterPreferences.Value.UseAlternateNames);
            if (gradeCollection.IsFailure)
                return Task.FromResult<Result<int, Sky.NetCore.Exception.Error>>(gradeCollection.Error);

            // The property lookup runs after the id and aggregate are made. If it fails, nothing
            // has been added to the repository.
            if (_propertyReadRepo.Find(new PropertyPKSpecification(command.PropertyId)).TryFirst().HasNoValue)
                return Task.FromResult<Result<int, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound(nameof(Property), nameof(Property.PropertyId), (int)command.PropertyId));

            // Registers the new aggregate with the repository and returns the id cast to int; this
            // handler makes no save call.
            _gradeCollectionRepo.Add(gradeCollection.Value);
            return Task.FromResult<Result<int, Sky.NetCore.Exception.Error>>((int)collectionId);
        }
    }
}
#endregion
