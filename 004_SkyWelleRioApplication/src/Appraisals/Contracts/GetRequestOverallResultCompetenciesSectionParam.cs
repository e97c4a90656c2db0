/*
 * Plain parameter holder with two optional integer ids and an employee number.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetRequestOverallResultCompetenciesSectionParam
{
    public int? CategoryId { get; set; }
    public int? CompetencyId { get; set; }
    public string EmployeeNumber { get; set; } = null;
}
