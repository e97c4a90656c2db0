/*
 * Validates and applies a change to the cluster's naming preferences. The Command carries whether
 * alternate names are used, a default language code and an optional alternate code. The Handler
 * loads the cluster with its preferences and checks both codes against the system language list
 * through CanHandle. Only after every check passes does it call UpdateCluster on the loaded
 * entity. Each failed check returns an Error result rather than throwing, and success yields true.
 */
using Sky.WelleRio.Domain.Clusters.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;
using MediatR;
using CSharpFunctionalExtensions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Clusters.Commands;
public static class UpdateClusterPreferences
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        /// <summary>
        /// The constructor is private, so instances come only through Create.
        /// </summary>
        private Command(bool useAlternateNames, string defaultLanguageCode, string? alternateLanguageCode)
        {

            UseAlternateNames = useAlternateNames;
            DefaultLanguageCode = defaultLanguageCode;
            AlternateLanguageCode = alternateLanguageCode;
        }

        public static Command Create(bool useAlternateName, string defaultLanguageCode, string? alternateLanguageCode)
        {
            return new Command(useAlternateName, defaultLanguageCode, alternateLanguageCode);
        }

        public bool UseAlternateNames { get; set; }
        public string DefaultLanguageCode { get; set; } = null!;
        public string? AlternateLanguageCode { get; set; }
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Domain.Clusters.Cluster> _clusterRepo;
        private readonly IReadOnlyRepository<Domain.Clusters.SystemLanguage> _systemLanguageReadRepo;

        public Handler(IRepository<Domain.Clusters.Cluster> clusterRepo,
                        IReadOnlyRepository<Domain.Clusters.SystemLanguage> systemLanguageReadRepo)
        {
            _clusterRepo = clusterRepo;
            _systemLanguageReadRepo = systemLanguageReadRepo;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // TryFirst wraps the first cluster matching ClusterWithPreferencesSpecification in a
            // Maybe, and that cluster is the one updated.
            var cluster = _clusterRepo.Find(new ClusterWithPreferencesSpecification()).TryFirst();
            if (cluster.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("Cluster", "Cluster"));

            // This check runs before the codes are validated, so a cluster without preferences
            // reports NotFound even when the codes are valid.
            if (cluster.Value.ClusterPreferences == null)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("ClusterPreferences", "ClusterPreferences"));

            var isAbleToHandle = CanHandle(command);

            if (isAbleToHandle.IsFailure)
                return Task.FromResult<Result<bool, Error>>(isAbleToHandle.Error);

            // This line is reached only when CanHandle succeeded, so the stored codes exist in the
            // system language list that CanHandle read.
            cluster.Value.UpdateCluster(command.UseAlternateNames, command.DefaultLanguageCode, command.AlternateLanguageCode);

            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Returns true, or the Error from the first rule that fails. For example,
        /// UseAlternateNames false with alternate code "x" gives ValueInvalid, and
        /// UseAlternateNames true with a blank alternate code gives ValueRequired.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command)
        {
            // The list is loaded once so that both code checks run against the same snapshot of
            // system languages.
            var systemLanguageList = _systemLanguageReadRepo.GetAll().ToList();

            // The default code must match some LanguageCode exactly, whatever the alternate-name
            // setting is.
            bool isDefaultLanguageExists = systemLanguageList.Any(x => x.LanguageCode.Equals(command.DefaultLanguageCode));
            if (!isDefaultLanguageExists)
                return Error.NotFound("DefaultLanguageCode", "DefaultLanguageCode");

            if (command.UseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(command.AlternateLanguageCode))
                    return Error.ValueRequired("AlternateLanguageCode", "AlternateLanguageCode");
                var isAlternateLanguageExists = systemLanguageList.Any(x => x.LanguageCode.Equals(command.AlternateLanguageCode));
                if (!isAlternateLanguageExists)
                {
                    return Error.NotFound("AlternateLanguageCode", "AlternateLanguageCode");
                }
            }
            else
            {
                // With alternate names switched off, any non-blank alternate code is rejected, so
                // disabled preferences carry no alternate language.
                if (!string.IsNullOrWhiteSpace(command.AlternateLanguageCode))
                    return Error.ValueInvalid("AlternateLanguageCode", "AlternateLanguageCode");
            }

            return true;
        }
    }
}
