/*
 * Validates and creates a grade for a property, and links it to positions. Handle reads the
 * cluster preferences and fails early if they fail, or if they require alternate names and the
 * request's alternate name is blank. Otherwise it passes the request and that flag to Add and
 * returns Add's grade or error. CanHandle checks case-insensitively that the name, and under the
 * preference the alternate name, is not already used in the property, and that every requested
 * position exists there. LinkGradePositions adds the grade's id to the matching positions.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public partial class AddGrade
{
    private IRepository<Grade> _gradeRepo;
    private IRepository<Interface> _interfaceRepo;
    private IRepository<Position> _positionRepo;
    private IReadOnlyRepository<Grade> _gradeReadRepo;
    private IReadOnlyRepository<Position> _positionReadRepo;
    private readonly GetClusterPreferences _getClusterPreferences;

    public AddGrade(IRepository<Grade> gradeRepo,
        IRepository<Position> positionRepo,
        IRepository<Interface> interfaceRepo,
        IReadOnlyRepository<Grade> gradeReadRepo,
        IReadOnlyRepository<Position> positionReadRepo,
        GetClusterPreferences getClusterPreferences)
    {
        this._gradeRepo = gradeRepo;
        this._positionRepo = positionRepo;
        this._interfaceRepo = interfaceRepo;
        this._gradeReadRepo = gradeReadRepo;
        this._positionReadRepo = positionReadRepo;
        this._getClusterPreferences = getClusterPreferences;    
    }
    public Result<Grade, Error> Handle(GradeInfo gradeInfo)
    {
        // A preferences failure is returned unchanged and no grade is added.
        var preferencesRes = _getClusterPreferences.GetData();
        if (preferencesRes.IsFailure)
            return preferencesRes.Error;
        var isUseAlternateNames = preferencesRes.Value.UseAlternateNames;        
        // A whitespace-only alternate name such as "  " counts as missing.
        if (isUseAlternateNames && string.IsNullOrWhiteSpace(gradeInfo.GradeNameAlternate))
            return Error.ValueRequired(nameof(gradeInfo.GradeNameAlternate));
        // Add receives the flag so that it follows the same preference checked here.
        var gradeRes = Add(gradeInfo,isUseAlternateNames);
        if (gradeRes.IsFailure)
            return gradeRes.Error;
        return gradeRes.Value;
    }
    private void LinkGradePositions(GradeInfo gradeInfo,
        Grade grade)
    {
        // A null or empty position list links nothing and is not an error.
        if (gradeInfo.PositionIds != null && gradeInfo.PositionIds.Count > 0)
        {
            // Only positions of the grade's own property are searched, so a requested id that is
            // not among them is skipped without error.
            var positionList = _positionRepo.Find(new PositionPKSpecification(grade.PropertyId))
                .Where(f => gradeInfo.PositionIds.Contains(f.PositionId))
                .ToList();
            foreach (var position in positionList)
                position.AddGrade(grade.GradeId);            
        }
    }
    private Result<bool, Error> CanHandle(GradeInfo gradeInfo, bool isUseAlternateNames)
    {
        // Only the input is trimmed. For example, an input of " Senior " matches a stored
        // "senior", but not a stored "senior ".
        var exists = _gradeReadRepo.Find(new GradePKSpecification(gradeInfo.PropertyId))
                .Any(p => p.GradeName.ToLower() == gradeInfo.GradeName.Trim().ToLower());
        if (exists)
            return Error.ValueAlreadyExist(nameof(gradeInfo.GradeName), nameof(gradeInfo.GradeName), gradeInfo.GradeName);
        if (isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(gradeInfo.GradeNameAlternate))
                return Error.ValueRequired(nameof(gradeInfo.GradeNameAlternate), nameof(gradeInfo.GradeNameAlternate));
            // Grades whose stored alternate name is null are skipped, so they never count as a
            // clash.
            exists = _gradeReadRepo.Find(new GradePKSpecification(gradeInfo.PropertyId))
                .Any(p => p.GradeNameAlternate != null && p.GradeNameAlternate.ToLower() == gradeInfo.GradeNameAlternate.Trim().ToLower());
            if (exists)
                return Error.ValueAlreadyExist(nameof(gradeInfo.GradeNameAlternate), nameof(gradeInfo.GradeNameAlternate), gradeInfo.GradeNameAlternate);
        }

        if (gradeInfo.PositionIds != null && gradeInfo.PositionIds.Count > 0)
        {
            var existingPositionIds = _positionReadRepo.GetAll()
                .Where(g => g.PropertyId == gradeInfo.PropertyId)
                .Select(g => g.PositionId)
                .ToList();
            // A non-null result is the first requested id that is not among the property's
            // positions.
            var positionId = gradeInfo.PositionIds.FirstOrDefault(positionId => !existingPositionIds.Contains(positionId));
            if (positionId != null)
                return Error.NotFound(nameof(Position),nameof(Position),$"{gradeInfo.PropertyId} - {positionId}");
        }
        // True is returned only after every check above has passed.
        return true;
    }
}
