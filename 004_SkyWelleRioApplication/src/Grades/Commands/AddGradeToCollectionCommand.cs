/*
 * Adds one existing grade to an existing grade collection of the same property. Handle checks that
 * the grade exists for the property, then loads the collection by property and collection id. It
 * then lets the collection's AddGrade apply its own rules, returning the first failure as an
 * Error, or true on success.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Grades.Commands;

public static class AddGradeToCollectionCommand
{
    #region Command

    public sealed class Command : ICommand<Result<bool, Sky.NetCore.Exception.Error>>
    {
        private Command(Id propertyId, Id gradeId, Id collectionId)
        {
            PropertyId = propertyId;
            GradeId = gradeId;
            CollectionId = collectionId;
        }
        public Id PropertyId { get; set; }

        public Id CollectionId { get; set; }
        public Id GradeId { get; set; }
        public static Command Create(Id propertyId, Id gradeId,Id collectionId)
        {
            return new Command(propertyId, gradeId,collectionId);
        }
    }

    #endregion

    #region handler

    /// <summary>
    /// Each path ends in Task.FromResult, so the handler runs synchronously and stops at the first
    /// failed check.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>>,
        Result<bool , Sky.NetCore.Exception.Error>>
    {
        private readonly IRepository<GradeCollection> _gradeCollectionRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<GradeCollection> gradeCollectionRepo,
            IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
            IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _gradeCollectionRepo = gradeCollectionRepo;
            _propertyReadRepo = propertyReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task<Result<bool, Sky.NetCore.Exception.Error>> Handle(CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>> request,
            CancellationToken cancellationToken)
        {
      
                // The grade must belong to the command's property. A grade id that exists only
                // under another property counts as not found.
                var grade = _gradeReadRepo.GetAll()
                    .Where(grade => grade.PropertyId == request.Command.PropertyId && grade.GradeId== request.Command.GradeId)
                    .FirstOrDefault();
                if (grade == null) return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound(nameof(Grade),nameof(Grade.GradeId),(int)request.Command.GradeId));

            // The collection is looked up by the pair of property id and collection id, so the
            // same collection id under another property is not matched.
            var gradeCollection = _gradeCollectionRepo.Find(new GradeCollectionPKSpecificationWithItems(request.Command.PropertyId,request.Command.CollectionId)).TryFirst();  

            if (gradeCollection.HasNoValue)
                return Task.FromResult<Result<bool , Sky.NetCore.Exception.Error>>(Sky.NetCore.Exception.Error.NotFound("gradeCollection", "CollectionId", $"{request.Command.PropertyId} - {request.Command.CollectionId}"));
            // AddGrade on the loaded aggregate decides whether the grade may be added, and its
            // error is passed back unchanged. The handler itself makes no save call.
            var result = gradeCollection.Value.AddGrade(request.Command.GradeId);  
            if(result.IsFailure) return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(result.Error);
            return Task.FromResult<Result<bool, Sky.NetCore.Exception.Error>>(true);
        }
    }
    #endregion
}
