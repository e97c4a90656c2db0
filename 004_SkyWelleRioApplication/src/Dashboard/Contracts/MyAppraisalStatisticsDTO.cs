/*
 * Holds the new and overdue task counts for one user's appraisals.
 */
namespace Sky.WelleRio.Application.Dashboard.Contracts;

public class MyAppraisalStatisticsDTO
{
    public int NewTasksCount { get; set; }

    public int OverdueTasksCount { get; set; }
}
