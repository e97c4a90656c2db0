/*
 * Keeps a named set of grade references for one property and enforces its rules: a non-blank name,
 * an alternate name when alternate names are in use, and unique grade ids. Factory.Create
 * validates a GradeCollectionInfo and builds a new collection, while UpdateMainInfo, AddGrade,
 * DeleteGrade and ReplaceGrades change an existing one. Failures come back as an Error inside a
 * Result instead of an exception, and each item is built by GradeCollectionItem.Factory with this
 * collection's PropertyId and CollectionId.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.SystemCollections;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Grades
{
    public class GradeCollection : CollectionBase
    {
        private readonly List<GradeCollectionItem> _gradeCollectionItems = new List<GradeCollectionItem>();

        public GradeCollection(
                           Id propertyId,
                           Id collectionId,
                           string collectionName)
        : base(propertyId, collectionId, collectionName)
        {

        }

        /// <summary>
        /// ToList hands out a new copy on each read, so callers cannot add or remove items around
        /// the checks in AddGrade and DeleteGrade.
        /// </summary>
        public virtual IReadOnlyList<GradeCollectionItem> GradeCollectionItems => _gradeCollectionItems.ToList();

        public Result<bool, Error> UpdateMainInfo(string collectionName, string collectionNameAlternate, bool useAlternateNames)
        {
            // The name is set only after the alternate-name check, so a failing result leaves
            // the old name in place.
            if (string.IsNullOrWhiteSpace(collectionName))
                return Error.ValueRequired(nameof(CollectionName), nameof(CollectionName));
            // With alternate names off, the stored alternate name is left as it was, not cleared.
            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(collectionNameAlternate))
                    return Error.ValueRequired(nameof(CollectionNameAlternate), nameof(CollectionNameAlternate));
                CollectionNameAlternate = collectionNameAlternate;
            }
            CollectionName = collectionName;
            return true;
        }

        public Result<bool, Error> AddGrade(Id gradeId)
        {
            // A grade already present fails with ValueAlreadyExist and leaves the list unchanged.
            if (_gradeCollectionItems.Any(c => c.GradeId == gradeId))
                return Error.ValueAlreadyExist("GradeId", "GradeId", gradeId.ToString());

            var gradeCollectionItem = GradeCollectionItem.Factory.Create(this.PropertyId, this.CollectionId, gradeId);

            _gradeCollectionItems.Add(gradeCollectionItem);

            return true;
        }

        public Result<bool, Error> DeleteGrade(Id gradeId)
        {
            // TryFirst yields an empty Maybe when no item has this id; because AddGrade keeps ids
            // unique, at most one item is removed.
            var grade = _gradeCollectionItems.Where(g => g.GradeId == gradeId).TryFirst();
            if (!grade.HasValue)
                return Error.NotFound("Grade", "GradeId", gradeId.Value);

            _gradeCollectionItems.Remove(grade.Value);
            return true;
        }

        /// <summary>
        /// The new item set is exactly the entries marked Added, and Deleted entries are only
        /// checked to exist. Example: current grades 1 and 2 with input {1 Deleted, 3 Added} leave
        /// only grade 3, so grade 2 is dropped though unmarked. Both checks run before Clear, so a
        /// failure leaves the items untouched.
        /// </summary>
        public Result<bool, Error> ReplaceGrades(List<GradeCollectionItemInfo> gradeCollectionItemInfo)
        {
            var deleted = gradeCollectionItemInfo.Where(g => g.State == GradeCollectionInfo.EntityState.Deleted).Select(p => p.GradeId).ToList();
            var added = gradeCollectionItemInfo.Where(g => g.State == GradeCollectionInfo.EntityState.Added).ToList();
            var nonExist = deleted.Where(p => !this._gradeCollectionItems.Any(i => i.GradeId == p)).TryFirst();
            if (nonExist.HasValue)
                return Error.NotFound("Grade", "GradeId", (int)nonExist.Value);
            // No Added entries fails even when nothing is deleted, since the rebuild would leave
            // the collection empty.
            if (added.Count == 0)
                return CollectionMustHaveGrades();
            this._gradeCollectionItems.Clear();

            foreach (var gradecollection in added)
            {
                // AddGrade's result is ignored, so a grade id listed twice as Added ends up once.
                this.AddGrade(gradecollection.GradeId);
            }
            return true;
        }
        
        public static Error CollectionMustHaveGrades()
     => new Error(nameof(GradeCollection), "Collection must have at least one grade");

        public static class Factory
        {
            /// <summary>
            /// Checks run in order and the first failure is returned: blank name, missing alternate
            /// name when required, empty item list, then duplicates.
            /// </summary>
            public static Result<GradeCollection, Error> Create(Id propertyId,
                                                                  Id collectionId,
                                                                  GradeCollectionInfo gradeCollectionInfo,
                                                                  bool useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(gradeCollectionInfo.CollectionName))
                    return Error.ValueRequired(nameof(gradeCollectionInfo.CollectionName), nameof(gradeCollectionInfo.CollectionName));
                else if (useAlternateNames && string.IsNullOrWhiteSpace(gradeCollectionInfo.CollectionNameAlternate))
                    return Error.ValueRequired(nameof(gradeCollectionInfo.CollectionNameAlternate), nameof(gradeCollectionInfo.CollectionNameAlternate));
                else if (gradeCollectionInfo.GradeCollectionItemsInfo.Count == 0)
                    return GradeCollection.CollectionMustHaveGrades();

                // Grouping uses the info's value equality on GradeId and State, so an id repeated
                // with the same state is caught, but one id marked both Added and Deleted is not.
                var dublicatedPositions = gradeCollectionInfo.GradeCollectionItemsInfo
                    .GroupBy(p => p)
                    .FirstOrDefault(g => g.Count() > 1);

                if (dublicatedPositions != null)
                {
                    return Error.ValueAlreadyExist("GradeId", "GradeId", dublicatedPositions.Key.GradeId.ToString());
                }

                var gradeCollectionItems = new List<GradeCollectionItem>();
                // Each info becomes an item whatever its State, unlike ReplaceGrades, which keeps
                // only Added entries.
                foreach (var gradeCollectionItemInfo in gradeCollectionInfo.GradeCollectionItemsInfo)
                {
                    var gradeCollectionItem = GradeCollectionItem.Factory
                        .Create(propertyId,
                        collectionId,
                        gradeCollectionItemInfo.GradeId);

                    gradeCollectionItems.Add(gradeCollectionItem);
                }

                var gradeCollection = new GradeCollection(propertyId,
                                                            collectionId,
                                                            gradeCollectionInfo.CollectionName);
                gradeCollection._gradeCollectionItems.AddRange(gradeCollectionItems);

                // Only the alternate name is trimmed; with alternate names off it is stored as
                // null.
                gradeCollection.CollectionNameAlternate =
                    useAlternateNames && !string.IsNullOrWhiteSpace(gradeCollectionInfo.CollectionNameAlternate) ?
                        gradeCollectionInfo.CollectionNameAlternate.Trim() : null;

                return gradeCollection;
            }
        }
    }
}
