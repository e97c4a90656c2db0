using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.CompetencyCategories.Commands
{
    /// <summary>
    /// Holds what is needed to add a site's default category: the site id, plus repositories and
    /// cluster preferences given by the constructor.
    /// </summary>
    public static class AddDefoultCategory
    {
        /// <summary>
        /// Carries only the site id; the category's names and order are not supplied by the caller.
        /// </summary>
        public sealed class Command : ICommand<Result<int, Error>>
        {
            private Command(Id propertyId)
            {
                PropertyId = propertyId;
            }

            public Id PropertyId { get; private set; }
            
            public static Command Create(Id propertyId) => new Command(propertyId);

        }
        public sealed class Handler :
            IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
        {
            private readonly IRepository<CompetencyCategory> _competencyCategoryRepo;
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            private readonly Application.Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;
            public Handler(IRepository<CompetencyCategory> competencyCategoryRepo, IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, Application.Clusters.Queries.Common.GetClusterPreferences getClusterPreferences)
            {
                _competencyCategoryRepo = competencyCategoryRepo;
                _competencyCategoryReadRepo = competencyCategoryReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
           
        }
    }
}
