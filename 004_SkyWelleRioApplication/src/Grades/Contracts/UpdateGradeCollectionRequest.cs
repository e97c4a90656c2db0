using Sky.WelleRio.Domain.Grades;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Grades.Contracts
{
  public class UpdateGradeCollectionRequest
  {
    public string CollectionName { get; set; } = null;
    public string CollectionNameAlternate { get; set; }
    /// <summary>
    /// Starts empty; each entry pairs a grade id with its entity state.
    /// </summary>
    public List<Grade> Grades { get; set; } = new List<Grade>();
  }
  /// <summary>
  /// This type's name matches the domain Grade, and the file imports Sky.WelleRio.Domain.Grades, so
  /// the same name may refer to two different types here.
  /// </summary>
  public class Grade
  {
    public int GradeId { get; set; }
    public GradeCollectionInfo.EntityState State { get; set; }
  }
}
