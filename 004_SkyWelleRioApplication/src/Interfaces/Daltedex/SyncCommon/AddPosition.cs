/*
 * Creates a position for a property and checks the request against existing data. Handle reads the
 * cluster preferences first, because whether alternate names are in use decides both its own
 * required-field check and the flag it passes to Add. CanHandle rejects duplicate names and
 * unknown grade or admin-unit ids for the property. LinkPositionAdminUnits attaches a position's
 * id to the selected admin units of that property.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public partial class AddPosition
    {
        private IRepository<Position> _positionRepo;
        private IRepository<AdminUnit> _adminUnitRepo;
        private IRepository<Interface> _interfaceRepo;
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<Grade> _gradeReadRepo;
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public AddPosition(IRepository<Position> positionRepo, IRepository<Interface> interfaceRepo, IRepository<AdminUnit> adminUnitRepo,
            IReadOnlyRepository<Position> positionReadRepo, IReadOnlyRepository<Grade> gradeReadRepo, IReadOnlyRepository<AdminUnit> adminUnitReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _positionRepo = positionRepo;
            _interfaceRepo = interfaceRepo;
            _adminUnitRepo = adminUnitRepo;
            _positionReadRepo = positionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// A failure from the preferences query or from Add is returned unchanged as the error, so
        /// callers see a single Error whichever step failed.
        /// </summary>
        public Result<Position, Error> Handle(PositionInfo positionInfo)
        {
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure) return clusterPreferences.Error;
            var useAlternateNames = clusterPreferences.Value.UseAlternateNames;

            // With alternate names on, a null, empty or whitespace-only alternate name fails with
            // ValueRequired before Add runs.
            if (useAlternateNames && string.IsNullOrWhiteSpace(positionInfo.PositionNameAlternate)) return Error.ValueRequired(nameof(positionInfo.PositionNameAlternate));

            var newPosition = Add(positionInfo, useAlternateNames);
            if (newPosition.IsFailure) return newPosition.Error;

            return newPosition.Value;
        }
        /// <summary>
        /// Does nothing when AdminUnitIds is null or empty. Otherwise it loads the admin units of
        /// the position's property and keeps those whose id is in the list. Unknown ids are skipped
        /// silently, and a repeated id still links its unit once, because the filter runs over the
        /// units, not over the ids.
        /// </summary>
        private void LinkPositionAdminUnits(PositionInfo positionInfo, Position position)
        {
            if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0)
            {
                var adminUnits = _adminUnitRepo.Find(new AdminUnitPKSpecification(position.PropertyId))
                    .Where(f => positionInfo.AdminUnitIds.Contains(f.AdminUnitId)).ToList();

                foreach (var adminUnit in adminUnits) adminUnit.AddPosition(position.PositionId);
            }
        }

        private Result<bool, Error> CanHandle(PositionInfo positionInfo, bool isUseAlternateNames)
        {
            // The match ignores case, and only the incoming name is trimmed. So " Chef " matches a
            // stored "chef", but "chef" does not match a stored "chef ". Any match fails with
            // ValueAlreadyExist.
            var existPosition = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId)).Any(p => p.PositionName.ToLower() == positionInfo.PositionName.Trim().ToLower());
            if (existPosition) return Error.ValueAlreadyExist(nameof(Position.PositionName), nameof(Position.PositionName), positionInfo.PositionName);

            if (isUseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(positionInfo.PositionNameAlternate)) return Error.ValueRequired(nameof(Position.PositionNameAlternate), nameof(Position.PositionNameAlternate));

                // Same case-insensitive check for alternate names. Stored positions without an
                // alternate name are passed over by the null test.
                existPosition = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId)).Any(p => p.PositionNameAlternate != null && p.PositionNameAlternate.ToLower() == positionInfo.PositionNameAlternate.Trim().ToLower());
                if (existPosition) return Error.ValueAlreadyExist(nameof(Position.PositionNameAlternate), nameof(Position.PositionNameAlternate), positionInfo.PositionNameAlternate);
            }

            if (positionInfo.GradeIds != null && positionInfo.GradeIds.Count > 0)
            {
                var existingGradeIds = _gradeReadRepo.GetAll().Where(g => g.PropertyId == positionInfo.PropertyId).Select(g => g.GradeId).ToList();
                // Yields null when every requested grade id exists for the property. Otherwise it
                // yields the first missing id: for ids [A, X] where only A exists, the result is
                // NotFound keyed "propertyId - X".
                var missingGradeId = positionInfo.GradeIds.FirstOrDefault(gradeId => !existingGradeIds.Contains(gradeId));
                if (missingGradeId != null) return Error.NotFound(nameof(Grade), nameof(Grade), $"{positionInfo.PropertyId} - {missingGradeId}");
            }

            if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0)
            {
                var existingAdminUnitIds = _adminUnitReadRepo.GetAll().Where(au => au.PropertyId == positionInfo.PropertyId).Select(au => au.AdminUnitId).ToList();
                // Same rule as for grades: the first admin-unit id not found in this property is
                // reported.
                var missingAdminUnitId = positionInfo.AdminUnitIds.FirstOrDefault(adminUnitId => !existingAdminUnitIds.Contains(adminUnitId));
                if (missingAdminUnitId != null) return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{positionInfo.PropertyId} - {missingAdminUnitId}");
            }

            return true;
        }
    }
}
