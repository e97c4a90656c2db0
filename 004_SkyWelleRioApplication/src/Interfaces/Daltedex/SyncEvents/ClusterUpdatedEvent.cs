/*
 * Handles a cluster-updated sync notification by checking it and then rewriting the cluster's main
 * preference data. Handle first requires an active interface of type Daltedex. It then needs a
 * cluster found by the message's ClusterCode that has a ClusterPreferences record. It copies the
 * message into a ClusterInfo, runs CanHandle against the system language list, and only then calls
 * UpdateMainInfo. Each rejection becomes a faulted task whose exception message is the Error
 * message, and success returns a completed task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Clusters.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static class ClusterUpdatedEvent
    {
        public sealed class Handler(
        IRepository<Cluster> clusterRepo,
        IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
        IReadOnlyRepository<SystemLanguage> systemLanguageReadRep) : INotificationHandler<EventEnvelope<ClusterUpdatedMessage>>
        {
            private readonly IReadOnlyRepository<SystemLanguage> _systemLanguageReadRepo = systemLanguageReadRep;
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo = interfaceReadRepo;
            private readonly IRepository<Cluster> _clusterRepo = clusterRepo;

            public Task Handle(EventEnvelope<ClusterUpdatedMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;

                //check if interfaces exist
                var activeInterface = _interfaceReadRepo
                                         .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex))
                                         .TryFirst();

                // The interface is not used after this point; it only has to exist, so the update
                // is rejected before the cluster is even looked up.
                if (activeInterface.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface), Domain.Interfaces.InterfaceType.Daltedex).Message));

                //check if cluster preferences exist
                var clusterPreferences = _clusterRepo
                                        .Find(new ClusterByCodePreferencesSpecification(request_.ClusterCode))
                                        .TryFirst();

                // Two distinct failures: no cluster for the code reports Cluster not found, while
                // a cluster without a preferences record reports ClusterPreferences not found.
                if (clusterPreferences.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound(nameof(Cluster), "ClusterCode", request_.ClusterCode).Message));
                else
                {
                    // A missing preferences record fails the task as well.
                    if (clusterPreferences.Value.ClusterPreferences == null)
                        return Task.FromException(new System.Exception(Error.NotFound(nameof(ClusterPreferences), nameof(ClusterPreferences)).Message));
                }

                ClusterInfo clusterInfo = new()
                {
                    ClusterCode = request_.ClusterCode,
                    ClusterName = request_.ClusterName,
                    ClusterNameAlternate = request_.ClusterNameAlternate,
                    AlternateLanguageCode = request_.AlternateLanguageCode,
                    DefaultLanguageCode = request_.DefaultLanguageCode,
                    UseAlternateNames = request_.UseAlternateNames
                };

                // Language codes are checked before any mutation, so an invalid code leaves the
                // preferences untouched.
                var isClusterHandled = CanHandle(clusterInfo);
                if (isClusterHandled.IsFailure)
                    return Task.FromException(new System.Exception(isClusterHandled.Error.Message));

                // The arguments are in a different order from ClusterInfo's properties: name,
                // flag, default code, alternate name, alternate code.
                var preferencesUpdateResult = clusterPreferences.Value.UpdateMainInfo(clusterInfo.ClusterName, clusterInfo.UseAlternateNames, clusterInfo.DefaultLanguageCode, clusterInfo.ClusterNameAlternate, clusterInfo.AlternateLanguageCode);

                if (preferencesUpdateResult.IsFailure)
                    return Task.FromException(new System.Exception(preferencesUpdateResult.Error.Message));

                // The result is returned as a plain Task, so the true value only marks success.
                return Task.FromResult(true);
            }

            /// <summary>
            /// Checks the language codes against every SystemLanguage loaded in one GetAll call.
            /// Example: if "en" is present and UseAlternateNames is false, the result is true
            /// without looking at AlternateLanguageCode, even when it is blank. If the flag is true
            /// and AlternateLanguageCode is " ", ValueRequired is returned before any lookup.
            /// </summary>
            private Result<bool, Error> CanHandle(ClusterInfo clusterInfo)
            {

                // Materialized once, so both Any checks scan the same list instead of querying the
                // repository twice.
                List<SystemLanguage> langs = [.. _systemLanguageReadRepo.GetAll()];

                var isDefaultValid = langs.Any(x => x.LanguageCode.Equals(clusterInfo.DefaultLanguageCode));

                if (!isDefaultValid)
                    return Error.NotFound(nameof(clusterInfo.DefaultLanguageCode), nameof(clusterInfo.DefaultLanguageCode));

                if (clusterInfo.UseAlternateNames)
                {
                    // A blank alternate code is reported as required rather than as not found.
                    if (string.IsNullOrWhiteSpace(clusterInfo.AlternateLanguageCode))
                        return Error.ValueRequired(nameof(clusterInfo.AlternateLanguageCode), nameof(clusterInfo.AlternateLanguageCode));

                    var isAltValid = langs.Any(x => x.LanguageCode.Equals(clusterInfo.AlternateLanguageCode));

                    if (!isAltValid)
                        return Error.NotFound(nameof(clusterInfo.AlternateLanguageCode), nameof(clusterInfo.AlternateLanguageCode));
                }

                return true;
            }
        }
    }
}
