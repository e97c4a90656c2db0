/*
 * Builds the result sections for one employee's appraisals within a single appraisal request at a
 * property. Handle reads the cluster and property preferences and collects every section of the
 * employee's appraisals in the request that has moved past Assigned. Each section becomes a
 * SectionDTO carrying either its competency categories or its competencies, depending on the
 * property's UseCompetencyCategory preference. These per-section rows are then merged:
 * competency-method sections fold into one Data entry, and essay sections that share a title are
 * combined. Alternate names are used only when both the query asks for them and the cluster allows
 * them.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.CompetencyCategories.Contracts;
using Sky.WelleRio.Application.Competencies.Contracts;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Microsoft.EntityFrameworkCore;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;
using Competency = Sky.WelleRio.Domain.Competencies.Competency;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static partial class GetRequestOverallResultSections
    {
        /// <summary>
        /// Immutable once built: the setters are private and instances come only through Create, so
        /// the handler sees exactly the four values passed in.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            private Query(Id propertyId, Id requestId, string employeeNumber, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                RequestId = requestId;
                EmployeeNumber = employeeNumber;
                DisplayAlternateNames = displayAlternateNames;

            }

            public Id PropertyId { get; private set; }
            public Id RequestId { get; private set; }
            public string EmployeeNumber { get; private set; }
            /// <summary>
            /// This is only a request; Handle also requires the cluster's UseAlternateNames before
            /// any alternate title or name replaces the regular one.
            /// </summary>
            public bool DisplayAlternateNames { get; private set; }

            public static Query Create(Id propertyId, Id requestId, string employeeNumber, bool displayAlternateNames)
                => new(propertyId, requestId, employeeNumber, displayAlternateNames);
        }

        /// <summary>
        /// One merged result section. SectionKeys holds every appraisal and section-number pair
        /// folded into it, so each entry can be traced back to all of its source sections.
        /// </summary>
        public sealed class Data
        {
            public List<SectionKey> SectionKeys { get; set; } = new List<SectionKey>();
            public string SectionTitle { get; set; } = null!;
            public AppraisalMethods AppraisalMethod { get; set; }
            public List<CompetencyCategoryBasicDetailsDTO> CompetencyCategories { get; set; }
            public List<CompetencyBasicDetailsDTO> Competencies { get; set; }

            /// <summary>
            /// The two lists are assigned by reference, so the returned RequestSectionDTO and this
            /// Data share the same list instances.
            /// </summary>
            public RequestSectionDTO ToRequestSectionDetailsDTO()
            {
                return new RequestSectionDTO
                {
                    SectionKeys = this.SectionKeys,
                    SectionTitle = this.SectionTitle,
                    AppraisalMethod = this.AppraisalMethod,
                    Competencies = Competencies,
                    CompetencyCategories = CompetencyCategories,
                };
            }
        }

        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private readonly IReadOnlyRepository<AppraisalRequest> _requestReadRepo;
            private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            /// <summary>
            /// Supplies cluster-wide settings; a failure here ends Handle before any repository is
            /// queried.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<AppraisalRequest> requestReadRepo,
                IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo,
                IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo,
                IReadOnlyRepository<Competency> competencyReadRepo,
                IReadOnlyRepository<Property> propertyReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _requestReadRepo = requestReadRepo;
                _appraisalSectionReadRepo = appraisalSectionReadRepo;
                _competencyReadRepo = competencyReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _propertyReadRepo = propertyReadRepo;
                _competencyCategoryReadRepo = competencyCategoryReadRepo;
            }

            /// <summary>
            /// Returns an already completed task, so all reads run synchronously inside this call.
            /// The result lists the merged competency entry first, when there is one, followed by
            /// the essay entries sorted by title.
            /// </summary>
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                Query query = request.Query;

                // A failed preferences lookup is passed back unchanged as the handler's own
                // failure.
                Result<ClusterPreferences, Error> clusterResult = _getClusterPreferences.GetData();

                if (clusterResult.IsFailure)
                    return Task.FromResult(Result.Failure<List<Data>, Error>(clusterResult.Error));
                
                // Both flags must be true. For example, if the query asks for alternate names but
                // the cluster has UseAlternateNames off, regular names are shown.
                bool useAlternateName = query.DisplayAlternateNames && clusterResult.Value.UseAlternateNames;

                // Loads the property together with its preferences. An unknown PropertyId ends
                // with a NotFound error rather than an empty list.
                Maybe<Property> property = _propertyReadRepo
                .Find(new PropertyPkWithPreferencesSpecification(query.PropertyId))
                .TryFirst();

                if (property.HasNoValue)
                    return Task.FromResult(Result.Failure<List<Data>, Error>(Error.NotFound("property", "property", (int)query.PropertyId)));

                // Chooses the shape of every section row: categories only, or competencies only,
                // never both.
                bool useCompetencyCategory = property.Value.PropertyPreferences.UseCompetencyCategory;

                // This is still an unexecuted query; GetEmployeeSections materializes it.
                IQueryable<AppraisalRequest> requestsList = _requestReadRepo
                 .Find(new AppraisalRequestPKSpecificationWithAppraisal(query.PropertyId, query.RequestId));

                // Filtered here by property only; the employee and request filter is added later
                // in GetEmployeeSections.
                IQueryable<AppraisalSection> appraisalSections = _appraisalSectionReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId);

                IQueryable<Competency> competencies = _competencyReadRepo.Find(new CompetencyByPropertySpecification(query.PropertyId));
                List<SectionDTO> sections = new();
                if (useCompetencyCategory)
                    sections = GetSectionsByCompetencyCategories(requestsList, appraisalSections, competencies, useAlternateName, query);
                else
                    sections = GetSectionsByCompetencies(requestsList, appraisalSections, competencies, useAlternateName, query);

                // Sections whose method is neither Competency nor Essay pass neither this filter
                // nor the essay filter below, so they never appear in the result.
                var competenciesSections = sections.Where(s => s.AppraisalMethod == AppraisalMethods.Competency).ToList();

                List<Data> data = new List<Data>();

                // The grouping key holds only AppraisalMethod, and every row here already has the
                // Competency method, so this yields at most one Data. For example, titles "Skills"
                // and " skills " normalize to the same value, so the entry keeps the first title,
                // "Skills"; titles "Skills" and "Behaviours" differ, so the entry is titled
                // "Competencies". Competencies and categories are merged across the sections, and
                // only the first occurrence of each id is kept.
                var listOfCompetenciesSectionDTO = competenciesSections
                     .GroupBy(section => new
                     {
                         section.AppraisalMethod,
                     })
                     .Select(competenciesGroup => new Data
                     {
                         SectionKeys = competenciesGroup.Select(s => s.SectionKey).ToList(),
                         SectionTitle = competenciesGroup
                                         .Select(s => s.SectionTitle.Trim().ToLower())
                                         .Distinct()
                                         .Count() > 1
                             ? "Competencies"
                             : competenciesGroup.First().SectionTitle,
                         AppraisalMethod = competenciesGroup.Key.AppraisalMethod,
                         Competencies = competenciesGroup.SelectMany(s => s.Competencies).DistinctBy(s => s.CompetencyId).ToList(),
                         CompetencyCategories = competenciesGroup.SelectMany(s => s.CompetencyCategories).DistinctBy(s => s.CategoryId).ToList(),
                     })
                     .ToList();


                data.AddRange(listOfCompetenciesSectionDTO);


                if (listOfCompetenciesSectionDTO.Count == 0)
                {
                    var competenciesDatas = competenciesSections
                      .GroupBy(section => new
                      {
                          section.AppraisalMethod,
                      })
                      .Where(competenciesGroup => competenciesGroup.Count() > 1)
                      .Select(competenciesGroup => new Data
                      {
                          SectionKeys = competenciesGroup.Select(s => s.SectionKey).ToList(),
                          SectionTitle = "Competencies",
                          AppraisalMethod = competenciesGroup.Key.AppraisalMethod,
                          Competencies = competenciesGroup.SelectMany(s => s.Competencies).DistinctBy(s => s.CompetencyId).ToList(),
                          CompetencyCategories = competenciesGroup.SelectMany(s => s.CompetencyCategories).DistinctBy(s => s.CategoryId).ToList(),
                      })
                      .ToList();

                    data.AddRange(competenciesDatas);

                }

                // Essay sections are grouped by their trimmed, lower-cased title, so "Goals" in
                // one appraisal and "goals " in another become one entry holding both keys and
                // titled as written in the first. Essay entries carry no competencies or
                // categories, and they are ordered by title using the default string comparison.
                List<Data> essaySectionDTO = sections
                    .Where(section => section.AppraisalMethod == AppraisalMethods.Essay)
                     .Select(section => new
                     {
                         section,
                         sectionTitleValue = section.SectionTitle.Trim().ToLower()
                     })
                    .GroupBy(a => new
                    {
                        a.section.AppraisalMethod,
                        a.sectionTitleValue
                    }, a => new
                    {
                        a.section.SectionKey,
                        a.section.AppraisalMethod,
                        a.section.SectionTitle
                    })
                    .Select(essayGroup => new Data
                    {
                        SectionKeys = essayGroup.Select(s => s.SectionKey).ToList(),
                        SectionTitle = essayGroup.FirstOrDefault()!.SectionTitle,
                        AppraisalMethod = essayGroup.Key.AppraisalMethod,
                        Competencies = new(),
                        CompetencyCategories = new()
                    }).OrderBy(s => s.SectionTitle).ToList();


                data.AddRange(essaySectionDTO);
                // An empty list is still a success: an employee with no appraisals past Assigned
                // gets no sections, not an error.
                return Task.FromResult<Result<List<Data>, Error>>(data);
            }

            /// <summary>
            /// One row per section of the employee's appraisals in the request, with the categories
            /// of the competencies answered in it.
            /// </summary>
            private List<SectionDTO> GetSectionsByCompetencyCategories(IQueryable<AppraisalRequest> requestsList, IQueryable<AppraisalSection> appraisalSections,
                IQueryable<Competency> competencies, bool useAlternateName, Query query)
            {
                // Loaded into memory once, so matching against each section runs in memory instead
                // of querying per section.
                var competencyList = competencies.ToList();
                // Only categories of the query's property are candidates for any section.
                var categories = _competencyCategoryReadRepo.GetAll().Where(c => c.PropertyId == query.PropertyId).ToList();

                return GetEmployeeSections(requestsList, appraisalSections, query)
                    .Select(section =>
                    {
                        // Used only to decide which categories a section shows; the competencies
                        // themselves are not returned in this mode.
                        var sectionCompetencies = GetSectionCompetencies(section, competencyList);
                        // A category is listed once per section when at least one competency
                        // answered in that section belongs to it. Categories are ordered by
                        // CategoryOrder, and Competencies stays empty.
                        return new SectionDTO
                        {
                            SectionKey = new SectionKey { AppraisalId = (int)section.AppraisalId, SectionNumber = section.SectionNumber },
                            SectionTitle = GetSectionTitle(section, useAlternateName),
                            AppraisalMethod = (AppraisalMethods)(int)section.AppraisalMethodId,
                            CompetencyCategories = categories
                                .Where(category => sectionCompetencies.Any(c => c.CategoryId == category.CategoryId))
                                .OrderBy(category => category.CategoryOrder)
                                .Select(category => new CompetencyCategoryBasicDetailsDTO
                                {
                                    CategoryId = (int)category.CategoryId,
                                    CategoryName = useAlternateName && !string.IsNullOrWhiteSpace(category.CategoryNameAlternate) ? category.CategoryNameAlternate : category.CategoryName
                                })
                                .ToList(),
                            Competencies = new List<CompetencyBasicDetailsDTO>()
                        };
                    })
                    .ToList();
            }

            /// <summary>
            /// One row per section of the employee's appraisals in the request, with the
            /// competencies answered in it.
            /// </summary>
            private List<SectionDTO> GetSectionsByCompetencies(IQueryable<AppraisalRequest> requestsList, IQueryable<AppraisalSection> appraisalSections,
                IQueryable<Competency> competencies, bool useAlternateName, Query query)
            {
                // Loaded into memory once and shared by all sections, as in the category variant.
                var competencyList = competencies.ToList();

                // Competencies are ordered by the displayed name, so when alternates are on, the
                // order follows the alternate text. CompetencyCategories stays empty in this mode.
                return GetEmployeeSections(requestsList, appraisalSections, query)
                    .Select(section => new SectionDTO
                    {
                        SectionKey = new SectionKey { AppraisalId = (int)section.AppraisalId, SectionNumber = section.SectionNumber },
                        SectionTitle = GetSectionTitle(section, useAlternateName),
                        AppraisalMethod = (AppraisalMethods)(int)section.AppraisalMethodId,
                        CompetencyCategories = new List<CompetencyCategoryBasicDetailsDTO>(),
                        Competencies = GetSectionCompetencies(section, competencyList)
                            .Select(competency => new CompetencyBasicDetailsDTO
                            {
                                CompetencyId = (int)competency.CompetencyId,
                                CompetencyName = useAlternateName && !string.IsNullOrWhiteSpace(competency.CompetencyNameAlternate) ? competency.CompetencyNameAlternate : competency.CompetencyName
                            })
                            .OrderBy(competency => competency.CompetencyName)
                            .ToList()
                    })
                    .ToList();
            }

            /// <summary>
            /// The sections, with their indicator answers, of every appraisal of the query's
            /// employee in the request that has moved past Assigned.
            /// </summary>
            private static List<AppraisalSection> GetEmployeeSections(IQueryable<AppraisalRequest> requestsList, IQueryable<AppraisalSection> appraisalSections, Query query)
            {
                // ToList runs the request query first; the appraisals are then filtered in memory
                // to the query's employee and to states other than Assigned. If every matching
                // appraisal is still Assigned, the id list is empty and no sections are returned.
                var appraisalIds = requestsList.ToList()
                    .SelectMany(r => r.Appraisals)
                    .Where(a => a.EmployeeNumber == query.EmployeeNumber && a.StateId != AppraisalState.Assigned.StateId)
                    .Select(a => a.AppraisalId)
                    .ToList();

                // The indicator answers are loaded with the sections because
                // GetSectionCompetencies reads them from each one. Ordering runs after ToList, by
                // appraisal id and then section number, and it fixes the order of SectionKeys in
                // every merged entry.
                return appraisalSections
                    .Include("AppraisalIndicatorAnswers")
                    .Where(s => appraisalIds.Contains(s.AppraisalId))
                    .ToList()
                    .OrderBy(s => s.AppraisalId.Value).ThenBy(s => s.SectionNumber)
                    .ToList();
            }

            /// <summary>
            /// The competencies a section actually answered are found by taking the ids from its
            /// indicator answers, removing duplicates and matching them against the property's
            /// competencies. An answered id that is not among those competencies is dropped. The
            /// result follows the order of the competencies list, not the order of the answers.
            /// </summary>
            private static List<Competency> GetSectionCompetencies(AppraisalSection section, List<Competency> competencies)
            {
                var competencyIds = section.AppraisalIndicatorAnswers.Select(a => a.CompetencyId).Distinct().ToList();
                return competencies.Where(c => competencyIds.Contains(c.CompetencyId)).ToList();
            }

            /// <summary>
            /// Falls back to SectionTitle when alternates are off or when the alternate title is
            /// null, empty or whitespace.
            /// </summary>
            private static string GetSectionTitle(AppraisalSection section, bool useAlternateName)
                => useAlternateName && !string.IsNullOrWhiteSpace(section.SectionTitleAlternate) ? section.SectionTitleAlternate : section.SectionTitle;

            /// <summary>
            /// An intermediate row with one entry per section; Handle merges these into Data
            /// entries and never returns them directly.
            /// </summary>
            private class SectionDTO
            {
                public SectionKey SectionKey { get; set; } = null!;
                public string SectionTitle { get; set; } = null!;
                public AppraisalMethods AppraisalMethod { get; set; }
                public List<CompetencyCategoryBasicDetailsDTO> CompetencyCategories { get; set; }
                public List<CompetencyBasicDetailsDTO> Competencies { get; set; }
            }
        }
    }
}
