/*
 * Records one grade's membership in a grade collection through the property, collection and grade
 * ids it is given; GradeCollection builds these through Factory.Create.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Grades
{
    public class GradeCollectionItem : Entity
    {
        public Id PropertyId { get; private set; } = null!;
        public Id CollectionId { get; private set; } = null!;
        public Id GradeId { get; private set; } = null!;
        /// <summary>
        /// Back-reference to the owning collection; the constructor does not set it.
        /// </summary>
        public virtual GradeCollection GradeCollection { get; private set; } = null!;
        /// <summary>
        /// The ids are stored as given with no checks here; GradeCollection is what keeps grade ids
        /// unique.
        /// </summary>
        public GradeCollectionItem(Id propertyId,
                                   Id collectionId,
                                   Id gradeId)
        {
            PropertyId = propertyId;
            CollectionId = collectionId;
            GradeId = gradeId;
        }

        public static class Factory
        {
            public static GradeCollectionItem Create(Id propertyId,
                                                     Id collectionId,
                                                     Id gradeId)
            {
                var gradeCollectionItem = new GradeCollectionItem(propertyId,
                                                                      collectionId,
                                                                      gradeId);
                return gradeCollectionItem;
            }
        }
    }
}
