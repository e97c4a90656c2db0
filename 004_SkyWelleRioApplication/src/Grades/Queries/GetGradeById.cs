/*
 * Looks up one grade by property id and grade id for a MediatR pipeline. Callers build a Query
 * through Create, and Handler receives it wrapped in a QueryEnvelope and reads it from the grade
 * repository. A match is projected into Data, which ToGradeDTO turns into the outward contract.
 * When nothing matches, Handler returns a not-found Error rather than throwing.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Grades.Contracts;
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Grade = Sky.WelleRio.Domain.Grades.Grade;


namespace Sky.WelleRio.Application.Grades.Queries;

public static class GetGradeById
{
    // QUERY
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        /// <summary>
        /// Both ids are set only in the private constructor, so a Query built through Create keeps
        /// the ids it was given.
        /// </summary>
        public Id PropertyId { get; private set; }
        public Id GradeId { get; private set; }
        private Query(
            Id propertyId,
            Id gradeId)
        {
            PropertyId = propertyId;
            GradeId = gradeId;
        }
        public static Query Create(
            Id propertyId,
            Id gradeId)
            => new Query(propertyId, gradeId);
    }

    // DATA
    public sealed class Data
    {
        public Id? PropertyId { get; set; }
        public string? GradeName { get; set; }
        public string? GradeNameAlternate { get; set; } = null;
        public bool IsActive { get; set; }
        /// <summary>
        /// Copies the four fields one to one; Data carries no grade id, so none is passed on to the
        /// DTO.
        /// </summary>
        public GradeDTO ToGradeDTO()
           => new GradeDTO()
           {
               PropertyId = PropertyId,
               GradeName = GradeName,
               GradeNameAlternate = GradeNameAlternate,
               IsActive = IsActive
           };
    }


    // QUERY HANDLER
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<Grade> _gradeReadRepo;

        public Handler(
            IReadOnlyRepository<Grade> gradeReadRepo)
        {
            _gradeReadRepo = gradeReadRepo;
        }
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;


            // Both ids must match. TryFirst yields the first match as a Maybe, so an empty filter
            // gives no value instead of an exception.
            var getResult = _gradeReadRepo
                .GetAll()
                .Where(grade => grade.PropertyId == query.PropertyId && grade.GradeId == query.GradeId)
                .Select(grade => new Data()
                {
                    PropertyId = grade.PropertyId,
                    GradeName = grade.GradeName,
                    GradeNameAlternate = grade.GradeNameAlternate,
                    IsActive = grade.IsActive

                })
                .TryFirst();

            // The Error converts implicitly to a failed Result, and its key text joins both ids
            // with " - ".
            if (getResult.HasNoValue) return Task.FromResult<Result<Data, Error>>(Error.NotFound("Grade", "Grade", $"{query.PropertyId} - {query.GradeId}"));

            // All the work is synchronous, so the value is wrapped in an already completed task.
            return Task.FromResult<Result<Data, Error>>(getResult.Value);
        }
    }

}
