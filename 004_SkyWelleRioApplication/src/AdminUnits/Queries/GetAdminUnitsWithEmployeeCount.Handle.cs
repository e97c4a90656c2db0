using CSharpFunctionalExtensions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.AdminUnits.Queries
{
    public static partial class GetAdminUnitsWithEmployeeCount
    {
        public sealed partial class Handler
        {
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                // A failed preferences lookup is passed back as the error, and no unit is read.
                var preferences = _getClusterPreferences.GetData();
                if (preferences.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(preferences.Error);

                // Alternate names are used only when both the request and the cluster preferences
                // allow it; a blank alternate falls back to the primary name.
                bool isUseAlternateNames = query.DisplayAlternateNames && preferences.Value.UseAlternateNames;

                // Each employee counts for the unit it sits in directly; a null EmployeeState
                // counts employees in every state.
                int? employeeStateId = query.EmployeeState.HasValue ? (int)query.EmployeeState.Value : null;
                var employeesPerUnit = _employeeReadRepo.GetAll()
                    .Where(employee => employee.PropertyId == query.PropertyId && employee.AdminUnitId != null)
                    .Select(employee => new { employee.AdminUnitId, employee.EmployeeStateId })
                    .ToList()
                    .Where(employee => !employeeStateId.HasValue || (int)employee.EmployeeStateId == employeeStateId.Value)
                    .GroupBy(employee => (int)employee.AdminUnitId)
                    .ToDictionary(g => g.Key, g => g.Count());

                var data = _adminUnitReadRepo.GetAll()
                    .Where(unit => unit.PropertyId == query.PropertyId)
                    .ToList()
                    .Select(unit => new Data
                    {
                        AdminUnitId = unit.AdminUnitId.ToString(),
                        ParentAdminUnitId = unit.ParentAdminUnitId?.ToString(),
                        AdminUnitName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(unit.AdminUnitNameAlternate)) ? unit.AdminUnitNameAlternate : unit.AdminUnitName,
                        EmployeesCount = employeesPerUnit.TryGetValue((int)unit.AdminUnitId, out var count) ? count : 0
                    })
                    .OrderBy(unit => unit.AdminUnitName)
                    .ToList();

                return Task.FromResult<Result<List<Data>, Error>>(data);
            }
        }
    }
}
