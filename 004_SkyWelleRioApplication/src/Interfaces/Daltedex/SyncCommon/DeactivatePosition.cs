/*
 * Deactivates a position of a property, but refuses while any employee is still assigned to it.
 * Handle finds the position by property and position id and runs CanHandle on it. Deactivate is
 * called on the entity only after both steps pass.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class DeactivatePosition
    {
        private IRepository<Position> _positionRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public DeactivatePosition(IRepository<Position> positionRepo, IReadOnlyRepository<Employee> employeeReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _positionRepo = positionRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Result<bool, Error> Handle(Id propertyId, Id positionId)
        {
            // TryFirst gives an empty Maybe when nothing matches. That becomes NotFound keyed
            // "propertyId - positionId".
            var position = _positionRepo.Find(new PositionWithGradesSpecification(propertyId, positionId)).TryFirst();
            if (position.HasNoValue) return Error.NotFound(nameof(Position), nameof(Position), $"{propertyId} - {positionId}");

            var canHandle = CanHandle(position.Value);
            if (canHandle.IsFailure) return canHandle.Error;

            position.Value.Deactivate();

            return true;
        }

        private Result<bool, Error> CanHandle(Position position)
        {
            // One assigned employee in the same property is enough to block the call. The first
            // one found is reported by its property and employee number, with PositionId named as
            // the offending field.
            var assignedEmployee = _employeeReadRepo.GetAll().Where(e => e.PropertyId == position.PropertyId && e.PositionId == position.PositionId).TryFirst();
            if (assignedEmployee.HasValue) return Error.InvalidEntityState(nameof(Employee), $"{assignedEmployee.Value.PropertyId} - {assignedEmployee.Value.EmployeeNumber}", nameof(assignedEmployee.Value.PositionId));

            return true;
        }
    }
}
