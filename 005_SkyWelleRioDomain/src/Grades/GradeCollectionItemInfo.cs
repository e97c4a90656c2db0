/*
 * Pairs a grade id with an EntityState to describe one requested change to a collection's grades.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using static Sky.WelleRio.Domain.Grades.GradeCollectionInfo;

namespace Sky.WelleRio.Domain.Grades
{
    public class GradeCollectionItemInfo : ValueObject
    {
        /// <summary>
        /// Unlike State, GradeId has a public setter and can change after Create.
        /// </summary>
        public Id GradeId { get; set; }
        public GradeCollectionInfo.EntityState State { get; private set; }

        private GradeCollectionItemInfo(Id gradeId, GradeCollectionInfo.EntityState state)
        {
            GradeId = gradeId;
            State = state;
        }

        public static GradeCollectionItemInfo Create(Id gradeId, EntityState state)
        {
            return new GradeCollectionItemInfo(gradeId, state);
        }

        /// <summary>
        /// Both parts count for equality, which the duplicate check in
        /// GradeCollection.Factory.Create groups on.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return GradeId;
            yield return State;
        }
    }
}
