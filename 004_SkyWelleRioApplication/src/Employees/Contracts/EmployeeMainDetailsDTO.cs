/*
 * Display summary of one employee: number and name, with optional property, admin unit, position
 * and photo key values.
 */
namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class EmployeeMainDetailsDTO
    {
        public string EmployeeNumber { get; set; } = null!;
        public string EmployeeName { get; set; } = null!;
        public string? PropertyName { get; set; }
        public string? PropertySymbol { get; set; }
        public string? AdminUnitName { get; set; }
        public string? PositionName { get; set; }
        public string? EmployeePhotoKey { get; set; }
    }
}
