/*
 * Models a numbered level of administrative units within a property, with a name, an optional
 * alternate name and a sync state. The factory and UpdateMainInfo require a non-blank name, and
 * they also require an alternate name when alternate names are in use. Both names are trimmed
 * before they are stored.
 */
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Domain.AdminUnits;

public class AdminUnitLevel : AggregateRoot
{
    private AdminUnitLevel(Id propertyId, int levelNumber, string levelName)
    {
        PropertyId = propertyId;
        LevelNumber = levelNumber;
        // Trimming here means a level built through the factory never stores surrounding spaces in
        // its name.
        LevelName = levelName.Trim();
    }

    public Id PropertyId { get; private set; }
    public int LevelNumber { get; private set; }
    [MaxLength(25)] public string LevelName { get; private set; } = null!;
    [MaxLength(25)] public string? LevelNameAlternate { get; private set; }
    public Id? SyncStateId { get; private set; }

    public Result<bool, Error> UpdateMainInfo(
        string levelName, string? levelNameAlternate, bool isUseAlternateNames)
    {
        if (string.IsNullOrWhiteSpace(levelName))
            return Error.ValueRequired(nameof(levelName), nameof(levelName));

        // The alternate name is only touched when the flag is set. Otherwise the previously stored
        // alternate is kept as it is.
        if (isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(levelNameAlternate))
                return Error.ValueRequired(nameof(levelNameAlternate),
                    nameof(levelNameAlternate));
            // The blank branch cannot be reached after the check above, so this always stores the
            // trimmed alternate.
            LevelNameAlternate = string.IsNullOrWhiteSpace(levelNameAlternate)
                ? null
                : levelNameAlternate.Trim();
        }
        // The name is assigned only after the alternate check passes, so a failed update leaves
        // both names unchanged.
        LevelName = levelName.Trim();

        return true;
    }

    public void StartSync()
    {
        SyncStateId = SyncState.Pending;
    }

    public void SetSynced()
    {
        SyncStateId = SyncState.Synced;
    }

    public static class Factory
    {
        public static Result<AdminUnitLevel, Error> Create(Id propertyId, int levelNumber,
            string levelName, string? levelNameAlternate, bool isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(levelName))
                return Error.ValueRequired(nameof(levelName), nameof(levelName));
            // Both checks run before construction, so an invalid request never yields a partly
            // built level.
            if (isUseAlternateNames && string.IsNullOrWhiteSpace(levelNameAlternate))
                return Error.ValueRequired(nameof(levelNameAlternate),
                    nameof(levelNameAlternate));

            var newItem = new AdminUnitLevel(propertyId, levelNumber, levelName);
            if (isUseAlternateNames)
                newItem.LevelNameAlternate = string.IsNullOrWhiteSpace(levelNameAlternate)
                    ? null
                    : levelNameAlternate.Trim();
            return newItem;
        }
    }
}
