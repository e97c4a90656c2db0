/*
 * Updates a property's symbol, alternate name, logo, default page size and time zone. The handler
 * loads the current cluster preferences and validates the command through CanHandle before
 * changing anything. It then syncs the logo with external storage: replace, delete or upload,
 * chosen by whether the property already has a logo key and whether a new logo was sent. Only
 * after that does it apply the values and save the property. Any failure along the way returns its
 * Error at once and leaves the property unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Providers;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Properties.Commands;

public static class UpdateProperty
{
    public sealed class Command : ICommand<Result<bool, Sky.NetCore.Exception.Error>>
    {
        public int DefaultPageSize { get; private set; } = 20;
        public string TimeZoneID { get; private set; } = null;
        /// <summary>
        /// The constructor is private, so Create is the only way in, and every value is assigned
        /// from its arguments.
        /// </summary>
        private Command(Id propertyId, string propertySymbol, string logo, string logoType, string propertyNameAlternate, int defaultPageSize, string timeZoneID, bool displayAlternateNames, string awsAccessToken)
        {
            PropertyId = propertyId;
            PropertySymbol = propertySymbol;
            Logo = logo;
            LogoType = logoType;
            PropertyNameAlternate = propertyNameAlternate;
            DefaultPageSize = defaultPageSize;
            TimeZoneID = timeZoneID;
            AWSAccessToken = awsAccessToken;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public string PropertyNameAlternate { get; private set; }
        public string PropertySymbol { get; private set; }
        public string Logo { get; private set; }
        public string LogoType { get; private set; }
        public string AWSAccessToken { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        public static Command Create(Id propertyId, string propertySymbol, string logo, string logoType, string propertyNameAlternate, int defaultPageSize, string timeZoneID, bool displayAlternateNames, string awsAccessToken)
        {
            return new Command(propertyId, propertySymbol, logo, logoType, propertyNameAlternate, defaultPageSize, timeZoneID, displayAlternateNames, awsAccessToken);
        }
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>>, Result<bool, Sky.NetCore.Exception.Error>>
    {
        private readonly IRepository<Property> _propertyRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Domain.Competencies.CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Domain.Competencies.Competency> _competencyReadRepo;
        /// <summary>
        /// Supplies the current cluster's preferences. Its ClusterId limits which properties may be
        /// updated, and its UseAlternateNames decides whether the alternate name is required.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(
            IRepository<Property> propertyRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<Domain.Competencies.CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo,
            IReadOnlyRepository<Domain.Competencies.Competency> competencyReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _propertyRepo = propertyRepo;
            _propertyReadRepo = propertyReadRepo;
            _competencyProficiencyLevelReadRepo = competencyProficiencyLevelReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<bool, Sky.NetCore.Exception.Error>> Handle(CommandEnvelope<Command, Result<bool, Sky.NetCore.Exception.Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // Preferences are needed both for validation and for the final update, so they are
            // loaded once up front.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)clusterPreferencesResult.Error);

            var result = CanHandle(command, clusterPreferencesResult.Value);
            if (result.IsFailure)
                return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)result.Error);

            // CanHandle has already shown that the property exists in this cluster, so this lookup
            // is not null-checked. It goes through the writable repository because the same
            // instance is passed to Update below.
            var property = _propertyRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).FirstOrDefault();

            // URL stays null unless a logo is uploaded. That happens when there was no logo and
            // none was sent, or when the stored logo is deleted, and in both cases UpdateProperty
            // receives null.
            string URL = null;

            if (!string.IsNullOrWhiteSpace(property.LogoKey))
            {
                var storageResult = Storage.Create(command.AWSAccessToken);
                if (storageResult.IsFailure)
                    return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)storageResult.Error);

                // The existing key is reused under the "Property/" prefix, so a new upload
                // overwrites the stored object instead of creating another.
                string logoPathKey = "Property/" + property.LogoKey;
                if (!string.IsNullOrWhiteSpace(command.Logo))
                {
                    // Logo is expected as Base64 text, and Convert.FromBase64String throws
                    // FormatException for malformed input.
                    var fileStream = new MemoryStream(Convert.FromBase64String(command.Logo));
                    // Reading .Result blocks until the storage call finishes, so the handler
                    // itself stays synchronous.
                    var putResult = storageResult.Value.PutAsync("Property", logoPathKey, fileStream.ToArray(), command.LogoType);
                    // The storage client reports an HTTP failure as a failed Result, not a faulted
                    // task, so the Result itself is checked before its Value is read.
                    if (putResult.Result.IsFailure)
                        return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)putResult.Result.Error);
                    URL = putResult.Result.Value;
                }
                else
                {
                    // A property that has a logo key but receives no new logo has its stored logo
                    // deleted.
                    var deleteResult = storageResult.Value.DeleteAsync(logoPathKey);
                    if (deleteResult.Result.IsFailure)
                        return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)deleteResult.Result.Error);
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(command.Logo))
                {
                    var storageResult = Storage.Create(command.AWSAccessToken);
                    if (storageResult.IsFailure)
                        return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)storageResult.Error);

                    var fileStream = new MemoryStream(Convert.FromBase64String(command.Logo));
                    // No key is supplied here, so the key and URL come from whatever PostAsync
                    // returns.
                    var postResult = storageResult.Value.PostAsync("Property", fileStream.ToArray(), command.LogoType);
                    if (postResult.Result.IsFailure)
                        return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)postResult.Result.Error);
                    URL = postResult.Result.Value;
                }
            }

            // The alternate-name flag passed here is the cluster's UseAlternateNames, not the
            // command's DisplayAlternateNames.
            property.UpdateProperty(command.PropertySymbol, command.PropertyNameAlternate, URL, command.DefaultPageSize, command.TimeZoneID, clusterPreferencesResult.Value.UseAlternateNames);
            _propertyRepo.Update(property);

            return Task.FromResult((Result<bool, Sky.NetCore.Exception.Error>)true);
        }

        /// <summary>
        /// Returns the first failed check, in this order: property in cluster, preferences present,
        /// alternate name required and unique, symbol unique, time zone valid.
        /// </summary>
        private Result<bool, Sky.NetCore.Exception.Error> CanHandle(Command command, ClusterPreferences clusterPreferences)
        {
            // Filtering on ClusterId means a property belonging to another cluster is reported as
            // NotFound rather than updated.
            var property = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId))
                .Where(p => p.ClusterId == clusterPreferences.ClusterId).TryFirst();
            if (property.HasNoValue)
                return Sky.NetCore.Exception.Error.NotFound(nameof(Property), nameof(Property), (int)command.PropertyId);

            var propertyPreferences = property.Value.PropertyPreferences;
            if (propertyPreferences is null)
                return Sky.NetCore.Exception.Error.NotFound(nameof(PropertyPreferences), nameof(PropertyPreferences), (int)command.PropertyId);

            // The property being updated is excluded so that keeping its own symbol or alternate
            // name is not a conflict. The query is deferred, so it runs again for each Any below.
            var properties = _propertyReadRepo
                .GetAll()
                .Where(p => p.PropertyId != command.PropertyId);


            if (clusterPreferences.UseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(command.PropertyNameAlternate))
                    return Sky.NetCore.Exception.Error.ValueRequired(nameof(command.PropertyNameAlternate), nameof(command.PropertyNameAlternate));
                // The comparison ignores case, and only the command's value is trimmed. For
                // example, a stored "North" matches a submitted " north ", while a stored "North "
                // would not match.
                var propertyPropertyNameAlternateExist = properties.Any(p => p.PropertyNameAlternate != null && p.PropertyNameAlternate.ToLower() == command.PropertyNameAlternate.Trim().ToLower());
                if (propertyPropertyNameAlternateExist)
                    return Sky.NetCore.Exception.Error.ValueAlreadyExist(nameof(command.PropertyNameAlternate), nameof(command.PropertyNameAlternate), command.PropertyNameAlternate);
            }


            // Symbol uniqueness is checked whatever the cluster preferences are, using the same
            // trim and lower-case rule as the alternate name.
            var propertySymbolExist = properties.Any(p => p.PropertySymbol.ToLower() == command.PropertySymbol.Trim().ToLower());
            if (propertySymbolExist)
                return Sky.NetCore.Exception.Error.ValueAlreadyExist(nameof(command.PropertySymbol), nameof(command.PropertySymbol), command.PropertySymbol);

            // Alternate names are displayed only when both the command asks for it and the cluster
            // uses them.
            var displayAlternateNames = command.DisplayAlternateNames && clusterPreferences.UseAlternateNames;
            var validatePropertyPreferencesResult = ValidatePropertyPreferences(propertyPreferences, command.TimeZoneID, displayAlternateNames);
            if (validatePropertyPreferencesResult.IsFailure)
                return validatePropertyPreferencesResult.Error;

            return true;
        }



        private Result<bool, Sky.NetCore.Exception.Error> ValidatePropertyPreferences(PropertyPreferences propertyPreferences, string timeZoneID, bool useAlternateNames)
        {
            // A blank or whitespace time zone skips the check and counts as valid.
            if (!string.IsNullOrWhiteSpace(timeZoneID))
            {
                // The time zone id must exactly match one of the host's system time zones. Their
                // ids depend on the operating system, for example Windows names versus IANA names.
                var timeZoneExist = TimeZoneInfo.GetSystemTimeZones().Any(t => t.Id == timeZoneID);
                if (!timeZoneExist)
                    return Sky.NetCore.Exception.Error.NotFound(nameof(Command.TimeZoneID), nameof(Command.TimeZoneID));
            }

            return true;
        }
    }
}
