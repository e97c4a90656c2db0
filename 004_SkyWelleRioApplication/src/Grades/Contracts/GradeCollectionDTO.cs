/*
 * Holds a collection's primary and alternate names with its grades as id and name pairs; Grades
 * starts as an empty list rather than null.
 */
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GradeCollectionDTO
    {
        public string CollectionName { get; set; } = null;
        public string CollectionNameAlternate { get; set; } = null;
        public List<GradeBasicDetailsDTO> Grades { get; set; } = new List<GradeBasicDetailsDTO>();
    }
}
