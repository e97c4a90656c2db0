/*
 * Tags a competency-related item as added, updated or deleted, starting from one.
 */
namespace Sky.WelleRio.Domain.Competencies;

public enum EntityState
{
    Added = 1,
    Updated = 2,
    Deleted = 3
}
