/*
 * Lists the forms of one property, with names chosen for display, sorted and optionally searched.
 * Query carries the property, a request for alternate names, an optional appraisal type and an
 * optional search text. The handler reads the cluster preferences, filters forms by property and
 * type, joins each to its appraisal type and picks the standard or alternate name for both. It
 * then sorts by the chosen form name and filters by the search text in memory. Data is one row,
 * and ToFormListDTO copies its four fields into the list contract.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq.Expressions;

namespace Sky.WelleRio.Application.Forms.Queries;

public static class GetForms
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// The search text is kept as given, without trimming.
        /// </summary>
        private Query(Id propertyId, bool displayAlternateNames, Id appraisalTypeId, string? search)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            AppraisalTypeId = appraisalTypeId;
            Search = search;
        }

        /// <summary>
        /// Unlike the other properties, this one can be reassigned after Create.
        /// </summary>
        public Id PropertyId { get; set; }

        public bool DisplayAlternateNames { get; private set; }

        public Id AppraisalTypeId { get; private set; }

        public string? Search { get; private set; }

        public static Query Create
            (
            Id propertyId,
            bool displayAlternateNames,
            Id appraisalTypeId,
            string? search
            ) => new Query(propertyId, displayAlternateNames, appraisalTypeId, search);
    }

    public sealed class Data
    {
        public Id PropertyId { get; set; } = null!;

        public Id FormId { get; set; } = null!;

        public string FormName { get; set; } = null!;

        public string AppraisalTypeName { get; set; } = null!;

        /// <summary>
        /// A field-for-field copy with no name selection; the names were already chosen by the
        /// handler.
        /// </summary>
        public FormListDTO ToFormListDTO()
        {
            return new FormListDTO()
            {
                PropertyId = PropertyId,
                FormId = FormId,
                FormName = FormName,
                AppraisalTypeName = AppraisalTypeName
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler
            (
                IReadOnlyRepository<Form> formReadRepo,
                IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo,
                GetClusterPreferences getClusterPreferences
            )
        {
            _formReadRepo = formReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// The join keeps only forms whose appraisal type is found. With alternate names in use, a
        /// form "Intake" with alternate "Aufnahme" is shown and sorted as "Aufnahme", so a search
        /// for "auf" finds it and "int" does not.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            // When the cluster preferences cannot be read, the error is returned instead of a
            // list.
            if (clusterPreferences.IsFailure)
                return Task.FromResult(Result.Failure<List<Data>, Error>(clusterPreferences.Error));

            // Alternate names are used only when both the caller asks for them and the cluster
            // allows them.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // A null appraisal type lists the forms of every type.
            var forms = _formReadRepo.GetAll()
                .Where(f => f.PropertyId == query.PropertyId && (query.AppraisalTypeId == null || f.AppraisalTypeId == query.AppraisalTypeId))
                .Join(_appraisalTypeReadRepo.GetAll(),
                    form => form.AppraisalTypeId,
                    appraisalType => appraisalType.ID,
                    (form, appraisalType) => new Data
                    {
                        PropertyId = form.PropertyId,
                        FormId = form.FormId,
                        FormName = isUseAlternateNames && !string.IsNullOrWhiteSpace(form.FormNameAlternate)
                            ? form.FormNameAlternate
                            : form.FormName,
                        AppraisalTypeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(appraisalType.NameAlternate)
                            ? appraisalType.NameAlternate
                            : appraisalType.Name
                    })
                .OrderBy(f => f.FormName)
                .ToList();

            // The search runs in memory over the names already chosen for display.
            if (!string.IsNullOrWhiteSpace(query.Search))
                forms = forms.Where(f => f.FormName.Contains(query.Search, StringComparison.OrdinalIgnoreCase)
                    || f.AppraisalTypeName.Contains(query.Search, StringComparison.OrdinalIgnoreCase)).ToList();

            // Succeeds with an empty list when nothing matches.
            return Task.FromResult(Result.Success<List<Data>, Error>(forms));
        }
    }
}
