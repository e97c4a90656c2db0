/*
 * Builds the list of sections for one property's appraisal, each paired with either the competency
 * categories or the competencies answered in it. The handler reads the cluster preferences and
 * then the property, and stops with an error if either is missing. The property's
 * UseCompetencyCategory flag then picks one of two builders. Both builders load the sections with
 * their indicator answers, sort them by section number and match each section's answered
 * competency ids against the property's competencies through GetSectionCompetencies. Alternate
 * names are shown only when the query asks for them, the cluster preference allows them and the
 * alternate text is not blank.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.CompetencyCategories.Contracts;
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties.Specifications;
using Microsoft.EntityFrameworkCore;
using Competency = Sky.WelleRio.Domain.Competencies.Competency;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetAppraisalSections
{
    /// <summary>
    /// Immutable request; the private constructor means instances come only from Create.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, Id appraisalId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id AppraisalId { get; private set; }
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// Arguments go in the order property id, appraisal id, alternate-name flag.
        /// </summary>
        public static Query Create(Id propertyId,Id appraisalId, bool displayAlternateNames) => new Query(propertyId,appraisalId,displayAlternateNames);
    }

    /// <summary>
    /// One row per section; the handler fills either CompetencyCategories or Competencies,
    /// depending on the property's preference, and sets the other to an empty list.
    /// </summary>
    public sealed class Data
    {
        public int SectionNumber { get; set; }
        public string? SectionTitle { get; set; } = null;
        public AppraisalMethods AppraisalMethod { get; set; }
        public List<CompetencyCategoryBasicDetailsDTO> CompetencyCategories { get; set; }
        public List<CompetencyBasicDetailsDTO> Competencies { get; set; }
       

        /// <summary>
        /// The DTO receives the same list instances, so a later change to a list through either
        /// object shows in both.
        /// </summary>
        public SectionDTO ToAppraisalSectionDetailsDTO()
        {
            return new SectionDTO
            {
                SectionNumber = SectionNumber,
                SectionTitle = SectionTitle,
                AppraisalMethod = AppraisalMethod,
                Competencies = this.Competencies,
                CompetencyCategories = this.CompetencyCategories
            };
        }   
    }

    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;


        private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        /// <summary>
        /// Supplies the cluster-wide UseAlternateNames switch, which is combined with the query's
        /// own flag.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo,
            IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo,
            IReadOnlyRepository<Competency> competencyReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
        }

        /// <summary>
        /// All work is done synchronously and returned as a completed task; each failure comes back
        /// as an Error value rather than an exception.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

            // Both switches must be on: a query with the flag set and a cluster preference of
            // false gives false, so primary names are used.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // A missing property ends the query with NotFound, keyed by the property id cast to
            // int, before any section or competency query runs.
            Maybe<Property> property = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();

            if (property.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("property", "property", (int)query.PropertyId));

            // Read from the loaded property's preferences; it decides below which of the two lists
            // each section gets.
            var propertyUseCompetencyCategory = property.Value.PropertyPreferences.UseCompetencyCategory;

            // Still a deferred query limited to the property and appraisal; each builder adds the
            // answer include and ordering before running it.
            IQueryable<AppraisalSection> appraisalSections =
                 _appraisalSectionReadRepo.GetAll()
                 .Where(x =>
                     x.PropertyId == query.PropertyId &&
                     x.AppraisalId == query.AppraisalId);


            // Also deferred; each builder turns it into a list once, so matching for every section
            // runs in memory without further queries.
            var competencies = _competencyReadRepo.Find(new CompetencyByPropertySpecification(query.PropertyId));
            var result = new List<Data>();



            // Category mode fills CompetencyCategories; otherwise Competencies is filled. The
            // query is passed on because only the category builder needs the property id.
            if (propertyUseCompetencyCategory)
                result = GetSectionsByCompetencyCategories(appraisalSections, competencies, isUseAlternateNames, query);
            else
                result = GetSectionsByCompetencies(appraisalSections, competencies, isUseAlternateNames);

            return Task.FromResult<Result<List<Data>, Error>>(result);
        }

        /// <summary>
        /// One Data per section, listing the categories of the competencies answered in it, in
        /// category order. Essay sections come with empty lists.
        /// </summary>
        private List<Data> GetSectionsByCompetencyCategories(IQueryable<AppraisalSection> appraisalSections, IQueryable<Competency> competencies, bool isUseAlternateNames, Query query)
        {
            // Categories are loaded once for the property and reused for every section.
            var competencyList = competencies.ToList();
            var categories = _competencyCategoryReadRepo.GetAll().Where(c => c.PropertyId == query.PropertyId).ToList();

            // The answers are included so GetSectionCompetencies can read them, and ToList runs
            // the query, so the mapping below works on sections already in memory.
            return appraisalSections
                .Include("AppraisalIndicatorAnswers")
                .OrderBy(s => s.SectionNumber)
                .ToList()
                .Select(section =>
                {
                    var sectionCompetencies = GetSectionCompetencies(section, competencyList);
                    return new Data
                    {
                        SectionNumber = section.SectionNumber,
                        SectionTitle = GetSectionTitle(section, isUseAlternateNames),
                        AppraisalMethod = (AppraisalMethods)(int)section.AppraisalMethodId,
                        CompetencyCategories = categories
                            .Where(category => sectionCompetencies.Any(c => c.CategoryId == category.CategoryId))
                            .OrderBy(category => category.CategoryOrder)
                            .Select(category => new CompetencyCategoryBasicDetailsDTO
                            {
                                CategoryId = (int)category.CategoryId,
                                CategoryName = isUseAlternateNames && !string.IsNullOrWhiteSpace(category.CategoryNameAlternate) ? category.CategoryNameAlternate : category.CategoryName
                            })
                            .ToList(),
                        Competencies = new List<CompetencyBasicDetailsDTO>()
                    };
                })
                .ToList();
        }

        /// <summary>
        /// One Data per section, listing the competencies answered in it by name. Essay sections
        /// come with empty lists.
        /// </summary>
        private List<Data> GetSectionsByCompetencies(IQueryable<AppraisalSection> appraisalSections, IQueryable<Competency> competencies, bool isUseAlternateNames)
        {
            var competencyList = competencies.ToList();

            // Same loading and ordering as the category builder, but each section lists its
            // competencies instead.
            return appraisalSections
                .Include("AppraisalIndicatorAnswers")
                .OrderBy(s => s.SectionNumber)
                .ToList()
                .Select(section => new Data
                {
                    SectionNumber = section.SectionNumber,
                    SectionTitle = GetSectionTitle(section, isUseAlternateNames),
                    AppraisalMethod = (AppraisalMethods)(int)section.AppraisalMethodId,
                    CompetencyCategories = new List<CompetencyCategoryBasicDetailsDTO>(),
                    Competencies = GetSectionCompetencies(section, competencyList)
                        .Select(competency => new CompetencyBasicDetailsDTO
                        {
                            CompetencyId = (int)competency.CompetencyId,
                            CompetencyName = isUseAlternateNames && !string.IsNullOrWhiteSpace(competency.CompetencyNameAlternate) ? competency.CompetencyNameAlternate : competency.CompetencyName
                        })
                        .OrderBy(competency => competency.CompetencyName)
                        .ToList()
                })
                .ToList();
        }

        /// <summary>
        /// Distinct removes repeated ids from the section's answers, and answered ids with no
        /// matching competency of the property are dropped. A section with no answers gives an
        /// empty list, and results keep the order of the competency list.
        /// </summary>
        private static List<Competency> GetSectionCompetencies(AppraisalSection section, List<Competency> competencies)
        {
            var competencyIds = section.AppraisalIndicatorAnswers.Select(a => a.CompetencyId).Distinct().ToList();
            return competencies.Where(c => competencyIds.Contains(c.CompetencyId)).ToList();
        }

        /// <summary>
        /// Falls back to SectionTitle when alternate names are off or the alternate title is null,
        /// empty or whitespace.
        /// </summary>
        private static string GetSectionTitle(AppraisalSection section, bool isUseAlternateNames)
            => isUseAlternateNames && !string.IsNullOrWhiteSpace(section.SectionTitleAlternate) ? section.SectionTitleAlternate : section.SectionTitle;
    }
}
