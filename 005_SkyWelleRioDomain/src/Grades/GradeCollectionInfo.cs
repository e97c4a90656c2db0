/*
 * Carries the input for creating or replacing a grade collection: a name, an alternate name and a
 * list of grade entries, each tagged with an EntityState that GradeCollection reads.
 */
using CSharpFunctionalExtensions;

namespace Sky.WelleRio.Domain.Grades
{
    public class GradeCollectionInfo : ValueObject
    {
        /// <summary>
        /// ReplaceGrades filters on these two values only.
        /// </summary>
        public enum EntityState
        {
            Added = 1,
            Deleted = 3,
        }

        public List<GradeCollectionItemInfo> GradeCollectionItemsInfo { get; private set; } = new List<GradeCollectionItemInfo>();

        public GradeCollectionInfo(string collectionName, string collectionNameAlternate, List<GradeCollectionItemInfo> gradeCollectionItemsInfo)
        {
            CollectionName = collectionName;
            CollectionNameAlternate = collectionNameAlternate;

            // The caller's list is stored by reference, so later changes to it show up here.
            GradeCollectionItemsInfo = gradeCollectionItemsInfo;
        }

        public string CollectionName { get; private set; }
        public string CollectionNameAlternate { get; private set; }

        public static GradeCollectionInfo Create(string collectionName, string collectionNameAlternate, List<GradeCollectionItemInfo> gradeCollectionItemsInfo)
        {
            return new GradeCollectionInfo(collectionName, collectionNameAlternate, gradeCollectionItemsInfo);
        }

        /// <summary>
        /// Equality looks only at the two names, so infos with different grade lists compare equal.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return CollectionName;
            yield return CollectionNameAlternate;
        }
    }
}
