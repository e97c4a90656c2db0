using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    /// <summary>
    /// Query, result and handler types for building the overall competency section of one appraisal
    /// request, grouped by competency category.
    /// </summary>
    public static class GetRequestOverallCompetencySection
    {
        /// <summary>
        /// The result is either one Data entry per competency category or an Error, never both, so
        /// callers must check the Result before reading the list.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, NetCore.Exception.Error>>
        {
            public string EmployeeNumber { get; set; }

            /// <summary>
            /// The constructor is private so instances are built through Create; the public setters
            /// still allow any value to be changed afterwards.
            /// </summary>
            private Query(Id propertyId, Id requestId, Id categoryId, Id competencyId, string employeeNumber, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                RequestId = requestId;
                CategoryId = categoryId;
                CompetencyId = competencyId;
                EmployeeNumber = employeeNumber;
                DisplayAlternateNames = displayAlternateNames;
            }

            public Id PropertyId { get; set; }
            public Id RequestId { get; set; }
            public Id CategoryId { get; set; }
            public Id CompetencyId { get; set; }
            /// <summary>
            /// When true, category names may be swapped for their alternate names, following the
            /// calibration preferences.
            /// </summary>
            public bool DisplayAlternateNames { get; set; }

            public static Query Create(Id propertyId, Id requestId, Id categoryId, Id competencyId, string employeeNumber, bool displayAlternateNames)
            {
                return new Query(propertyId, requestId, categoryId, competencyId, employeeNumber, displayAlternateNames);
            }
        }

        /// <summary>
        /// One competency category in the section. CategoryName holds either the category's own
        /// name or its alternate name, depending on DisplayAlternateNames.
        /// </summary>
        public sealed class Data
        {
            public string CategoryName { get; set; }
            /// <summary>
            /// Declared required, so every object initializer that builds a Data must set
            /// Competencies, even if only to an empty list.
            /// </summary>
            public required List<OverllCompetencyDTO> Competencies { get; set; }

            /// <summary>
            /// The mapping copies the list reference rather than the items, so changes made to the
            /// DTO's Competencies are visible through this Data as well.
            /// </summary>
            public OverallCompetencySectionDTO ToOverallCompetencySectionDTO()
            {
                return new OverallCompetencySectionDTO()
                {
                    CategoryName = CategoryName,
                    Competencies = Competencies
                };
            }

        }

        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, NetCore.Exception.Error>>,
            Result<List<Data>, NetCore.Exception.Error>>
        {
            /// <summary>
            /// All repositories are read-only, so this handler only queries and never persists
            /// anything.
            /// </summary>
            private readonly IReadOnlyRepository<AppraisalRequest> _requestReadRepo;
            private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
            private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
            private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
            private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
            private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
            private readonly IReadOnlyRepository<CompetencyIndicator> _indicatorReadRepo;
            private readonly IReadOnlyRepository<Form> _formReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoriesReadRepo;
            /// <summary>
            /// Cluster and property preferences are injected as separate dependencies, which allows
            /// each level to be looked up on its own.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;
            private readonly GetPropertyPreferences _propertyPreferences;

            public Handler(IReadOnlyRepository<AppraisalRequest> requestReadRepo,
                IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo,
                IReadOnlyRepository<Appraisal> appraisalReadRepo,
                IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo,
                IReadOnlyRepository<Competency> competencyReadRepo,
                IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo,
                IReadOnlyRepository<CompetencyIndicator> indicatorReadRepo,
                IReadOnlyRepository<Form> formReadRepo,
                IReadOnlyRepository<Employee> employeeReadRepo,
                IReadOnlyRepository<CompetencyCategory> competencyCategoriesReadRepo,
                GetClusterPreferences getClusterPreferences,
                GetPropertyPreferences propertyPreferences)
            {
                _requestReadRepo = requestReadRepo;
                _appraisalSectionReadRepo = appraisalSectionReadRepo;
                _appraisalReadRepo = appraisalReadRepo;
                _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
                _competencyReadRepo = competencyReadRepo;
                _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
                _indicatorReadRepo = indicatorReadRepo;
                _formReadRepo = formReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _competencyCategoriesReadRepo = competencyCategoriesReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _propertyPreferences = propertyPreferences;
            }

            /// <summary>
            /// Private to the handler, so these appraisal rows are only used inside this query.
            /// </summary>
            private class AppraisalDTO
            {
                public Id PropertyId { get; set; }
                public Id AppraisalId { get; set; }
                public Id AppraisalTypeId { get; set; }
                public Id AppraiserUserId { get; set; }
                public string AppraiserName { get; set; }
                public string AppraiserPhotoKey { get; set; }
            }
        }
    }
}
