/*
 * Returns every appraisal type with its display name, sorted by that name. The handler reads the
 * cluster preferences first and returns their error if they fail. Otherwise it projects each type
 * to Data, choosing NameAlternate only when the query flag, the cluster preference and a non-blank
 * alternate name all allow it. Data.ToAppraisalTypeDTO converts each row to the contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetAppraisalTypes
{
    /// <summary>
    /// Carries only the alternate-name flag; every type is returned without filtering.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }

        public bool DisplayAlternateNames { get; private set; }

        public static Query Create(bool displayAlternateNames) => new Query(displayAlternateNames);
    }

    public sealed class Data
    {
        public Id TypeId { get; set; } = null;
        public string TypeName { get; set; } = null;

        /// <summary>
        /// TypeId is converted to int with an explicit cast, so it must have been set before this
        /// call.
        /// </summary>
        public AppraisalTypeDTO ToAppraisalTypeDTO()
        {
            return new AppraisalTypeDTO
            {
                AppraisalTypeId = (int)TypeId,
                AppraisalTypeName = TypeName
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failed preference lookup ends the query before the types are read.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // The name is chosen before sorting, so the order follows the name shown. The id comes
            // from the type's ID property.
            var result = _appraisalTypeReadRepo
                .GetAll()
                .Select(appraisalType => new Data
                {
                    TypeId = appraisalType.ID,
                    TypeName = isUseAlternateNames == true && !string.IsNullOrWhiteSpace(appraisalType.NameAlternate)
                         ? appraisalType.NameAlternate
                         : appraisalType.Name
                })
                .OrderBy(x => x.TypeName)
                .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
