/*
 * Models one numbered, named and coloured level that belongs to a property, as an aggregate root.
 * The full constructor is private, so the nested Factory is the way shown to build a populated
 * level. Update and ChangeLevelNumebr then change that level in place. The static helpers build
 * Error values that callers can return.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using static Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel.Factory;

namespace Sky.WelleRio.Domain.ProficiencyLevels;


public class ProficiencyLevel : AggregateRoot
{
    /// <summary>
    /// Leaves every property at its default, and LevelName stays null despite the null!
    /// initializer, so an instance built here has no name until Update sets one.
    /// </summary>
    public ProficiencyLevel()
    {
    }

    private ProficiencyLevel(Id propertyId, Id levelId, int levelNumber, string levelName, Color color)
    {
        PropertyId = propertyId;
        LevelId = levelId;
        LevelNumber = levelNumber;
        LevelName = levelName;
        Color = color;
    }


    public Id PropertyId { get; private set; }
    public Id LevelId { get; private set; }
    public int LevelNumber { get; private set; }
    [MaxLength(20)]
    public string LevelName { get; private set; } = null!;
    [MaxLength(20)]
    public string? LevelNameAlternate { get; private set; }
    [MaxLength(7)]
    public Color Color { get; private set; }

    /// <summary>
    /// A null levelName throws on Trim.
    /// </summary>
    public void Update(string levelName, Color color)
    {
        LevelName = levelName.Trim();
        Color = color;
    }

    /// <summary>
    /// Delegates the name and colour to the two-argument overload, then stores the alternate name.
    /// A null or empty value becomes null, but whitespace is trimmed to an empty string, so "  " is
    /// stored as "".
    /// </summary>
    public void Update(string levelName, Color color, string levelNameAlternate)
    {
        Update(levelName, color);
        LevelNameAlternate = string.IsNullOrEmpty(levelNameAlternate) ? null : levelNameAlternate.Trim();
    }

    /// <summary>
    /// Sets the number as given, with no range or uniqueness check here. Callers can report such
    /// cases with the InvalidLevelNumber and LevelCantBeMovedToSameLevelNumber helpers below.
    /// </summary>
    public void ChangeLevelNumebr(int levelNumber)
    {
        LevelNumber = levelNumber;
    }

    /// <summary>
    /// Each helper names a field and passes the value as a keyword for the {0} placeholder. For
    /// example, LevelCantBeMovedToSameLevelNumber(3) names field LevelNumber with keyword 3.
    /// </summary>
    public static Error InvalidLevelNumber(string source, int value) => new Error(source, "Invalid value. a level number must be {0}", new List<ExceptionKeyword> { new ExceptionKeyword(value) });
    public static Error LevelCantBeMovedToSameLevelNumber(int levelNumber) => new Error("LevelNumber", "Level can not be moved to same level number: {0}", new List<ExceptionKeyword> { new ExceptionKeyword(levelNumber) });
    public static Error ColorAlreadyExist() => new Error("Color", "Color already exists");


    public static class Factory
    {
        public static ProficiencyLevel Create(Id propertyId, Id levelId, int levelNumber, string levelName, Color color)
        {
            return new ProficiencyLevel(propertyId, levelId, levelNumber, levelName.Trim(), color);
        }

        /// <summary>
        /// Uses the same alternate-name rule as the three-argument Update, setting the private
        /// setter directly from the nested class.
        /// </summary>
        public static ProficiencyLevel Create(Id propertyId, Id levelId, int levelNumber, string levelName, Color color, string levelNameAlternate)
        {
            ProficiencyLevel proficiencyLevel = Create(propertyId, levelId, levelNumber, levelName, color);
            proficiencyLevel.LevelNameAlternate = string.IsNullOrEmpty(levelNameAlternate) ? null : levelNameAlternate.Trim();
            return proficiencyLevel;
        }
    }
}
