/*
 * Loads one property of the current cluster together with its preferences. It resolves the stored
 * time zone id against the host's system time zones and fetches the logo from storage as a data
 * URI. The handler stops early with a failure in six cases: the cluster preferences fail, no
 * property with that id exists in the cluster, there is no preferences record, the time zone id is
 * unknown, storage creation fails, or the logo fetch fails. The access token in the query is read
 * only to create the storage client. The returned Data carries the primary name, the alternate
 * name and a preferences DTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Providers;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Properties.Queries;

public static class GetPropertyById
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id propertyId, bool displayAlternateNames, string awsAccessToken)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            AWSAccessToken = awsAccessToken;
        }

        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        /// <summary>
        /// Read only when the property has a logo key, where it is passed to Storage.Create.
        /// </summary>
        public string AWSAccessToken { get; private set; }

        public static Query Create(Id propertyId, bool displayAlternateNames, string awsAccessToken)
        {
            return new Query(propertyId, displayAlternateNames, awsAccessToken);
        }
    }

    public sealed class Data
    {
        public string PropertyCode { get; set; } = null!;
        public string PropertyName { get; set; } = null!;
        public string? PropertyNameAlternate { get; set; }
        public string PropertySymbol { get; set; } = null!;
        public string? Logo { get; set; }
        public PropertyPreferencesDTO PropertyPreferences { get; set; } = null!;

        public PropertyDTO ToPropertyDTO()
        {
            return new PropertyDTO
            {
                PropertyCode = PropertyCode,
                PropertyName = PropertyName,
                PropertyNameAlternate = PropertyNameAlternate,
                PropertySymbol = PropertySymbol,
                Logo = Logo,
                PropertyPreferences = PropertyPreferences
            };
        }
    }

    public sealed class Handler
            : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<Property> propertyReadRepo,
                       GetClusterPreferences getClusterPreferences)
        {
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var queryModel = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));

            var useAlternateNames = queryModel.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
            var spec = new PropertyPkWithPreferencesSpecification(queryModel.PropertyId);

            // Finds the property through the specification, then filters by the cluster id from
            // the preferences. A property that belongs to another cluster therefore gives the same
            // NotFound, with the requested id, as an id that does not exist. TryFirst gives an
            // empty Maybe when nothing matches.
            var result = _propertyReadRepo.Find(spec).Where(p => p.ClusterId == clusterPreferences.Value.ClusterId).TryFirst();
            if (result.HasNoValue)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("Property", "Property", (int)(queryModel.PropertyId))));

            // A property with no preferences record is reported as NotFound for
            // PropertyPreferences instead of being returned with empty preferences.
            var propertyPreferences = result.Value.PropertyPreferences;
            if (propertyPreferences is null)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("PropertyPreferences", "PropertyPreferences", (int)(queryModel.PropertyId))));
            // Stays null when TimeZoneID is blank, so TimeZoneId and TimeZoneName in the DTO come
            // out null. A non-blank id must exactly equal the Id of one of the host's system time
            // zones. Otherwise the handler fails with NotFound carrying that id.
            TimeZoneInfo? selectedTimeZoneInfo = null;
            if (!string.IsNullOrWhiteSpace(propertyPreferences.TimeZoneID))
            {
                selectedTimeZoneInfo = TimeZoneInfo.GetSystemTimeZones()
                                                   .Where(t => t.Id == propertyPreferences.TimeZoneID)
                                                   .FirstOrDefault();
                if (selectedTimeZoneInfo is null)
                    return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("TimeZoneID", propertyPreferences.TimeZoneID)));
            }

            // Stays null when the property has no logo key. Otherwise a storage client is created
            // from the query token and the object at "Property/" plus the key is fetched.
            string? logoData = null;
            if (!string.IsNullOrWhiteSpace(result.Value.LogoKey))
            {
                var storage = Storage.Create(queryModel.AWSAccessToken);
                if (storage.IsFailure)
                    return Task.FromResult(Result.Failure<Data, Error>(storage.Error));

                // The task is read through Result, so the handler waits for the fetch to finish
                // before checking it. All later reads use the same completed task.
                var getLogoResult = storage.Value.GetAsync("Property/" + result.Value.LogoKey);

                if (getLogoResult.Result.IsFailure)
                    return Task.FromResult(Result.Failure<Data, Error>(getLogoResult.Result.Error));
                // Builds a data URI from the stored content type and text. For example, content
                // type image/png gives "data:image/png;base64," followed by TextData, inserted as
                // is.
                logoData = "data:" + getLogoResult.Result.Value.Data.ContentType + ";base64," + getLogoResult.Result.Value.Data.TextData;

            }

            // Both the primary and the alternate name are copied unchanged. From the preferences,
            // only DefaultPageSize and the resolved time zone's Id and DisplayName are passed on.
            var data = new Data
            {
                PropertyCode = result.Value.PropertyCode,
                PropertyName = result.Value.PropertyName, 
                PropertyNameAlternate = result.Value.PropertyNameAlternate,
                PropertySymbol = result.Value.PropertySymbol,
                Logo = logoData , 
                PropertyPreferences = new PropertyPreferencesDTO
                {
                    DefaultPageSize = propertyPreferences.DefaultPageSize,
                    TimeZoneId = selectedTimeZoneInfo?.Id,
                    TimeZoneName = selectedTimeZoneInfo?.DisplayName,
                }
            };

            return Task.FromResult(Result.Success<Data, Error>(data));
        }
    }
}
