/*
 * Lists every appraisal method with its id and display name, with no filter by property or
 * anything else. Handler reads the cluster preferences, decides whether alternate names apply,
 * projects each method into Data sorted by the name shown, and ToAppraisalMethodDTO maps a row to
 * the outgoing contract.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;
public static class GetAppraisalMethods
{
    /// <summary>
    /// Carries only the caller's wish for alternate names; Create is the only way to build it, and
    /// the value cannot change afterwards.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, NetCore.Exception.Error>>
    {
        private Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }
        public bool DisplayAlternateNames { get; private set; }
        public static Query Create(bool displayAlternateNames)
        {
            return new Query(displayAlternateNames: displayAlternateNames);
        }
    }
    public sealed class Data
    {
        public AppraisalMethodDTO ToAppraisalMethodDTO()
        {
            return new AppraisalMethodDTO
            {
                AppraisalMethodId = MethodId,
                AppraisalMethodName = MethodName
            };
        }
        public Id MethodId { get; set; } = null!;
        public string MethodName { get; set; } = null!;
    }
    public sealed class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<List<Data>, NetCore.Exception.Error>>, Result<List<Data>, NetCore.Exception.Error>>
    {
        private IReadOnlyRepository<AppraisalMethod> _appraisalMethodReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<Domain.Appraisals.AppraisalMethod> appraisalMethodReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _appraisalMethodReadRepo = appraisalMethodReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, NetCore.Exception.Error>> Handle(QueryEnvelope<Query, Result<List<Data>, NetCore.Exception.Error>> request, CancellationToken cancellationToken)
        {
            Query c = request.Query;

            Result<Domain.Clusters.ClusterPreferences, NetCore.Exception.Error> clusterPreferences = _getClusterPreferences.GetData();
            // A preferences failure is returned as is, before any method is read.
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(clusterPreferences.Error);
            // Alternate names apply only when both the request and the cluster preference allow
            // them; a method whose alternate is null or whitespace keeps its primary name.
            var isUseAlternateNames = c.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // Sorting comes after the projection and uses whichever name was chosen, so the order
            // can differ between primary and alternate names.
            var data = _appraisalMethodReadRepo.GetAll()
                .Select(appraisalMethod => new Data()
                {
                    MethodId = appraisalMethod.ID,
                    MethodName = isUseAlternateNames && !string.IsNullOrWhiteSpace(appraisalMethod.NameAlternate) ? appraisalMethod.NameAlternate : appraisalMethod.Name
                })
                .OrderBy(x => x.MethodName)
                .ToList();

            return Task.FromResult<Result<List<Data>, NetCore.Exception.Error>>(data);
        }
    }
}
