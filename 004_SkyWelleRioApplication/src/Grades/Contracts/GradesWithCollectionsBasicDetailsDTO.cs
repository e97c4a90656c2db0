/*
 * Grade name paired with a CollectionItemKey of int, which starts as null.
 */
using Newtonsoft.Json;
using Sky.NetCore.Model;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GradesWithCollectionsBasicDetailsDTO
    {
        public CollectionItemKey<int> GradeKey { get; set; } = null;
        public string GradeName { get; set; } = null;
    }
}
