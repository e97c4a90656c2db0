/*
 * Score is a value object that wraps a non-negative integer and converts to and from int. The
 * Create overloads return an Error result for negative input, while Of and the explicit casts
 * throw InvalidCastException with that error's message. Equality uses the wrapped value, and
 * CompareTo orders scores by it, so rating-scale code can group and sort by Score.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using System.Diagnostics.CodeAnalysis;

namespace Sky.WelleRio.Domain.RatingScales;

public class Score : Sky.NetCore.Model.ValueObject, IComparable
{
    #region Properties
    
    public int Value { get; private set; }
    
    #endregion

    #region Constructors
    
    private Score(int value)
    {
        Value =  value;
    }
    
    #endregion

    #region Factory
    
    public static Score? Of(int value)
    {
        return (Score?)value;
    }
    
    /// <summary>
    /// A null input yields a null Score rather than an error; a non-null input follows the same
    /// rule as Of(int).
    /// </summary>
    public static Score? Of(int? value)
    {
        return (Score?)value;
    }
    
    public static implicit operator int(Score value)
    {
        return value.Value;
    }
    
    public static implicit operator int?(Score? value)
    {
        if (value == null)
            return null;
        
        return value.Value;
    }
    
    /// <summary>
    /// Converts through Create, so (Score)3 gives a Score of 3 and (Score)(-1) throws
    /// InvalidCastException.
    /// </summary>
    public static explicit operator Score?(int value)
    {
        var source = Create(value);

        if (source.IsFailure)
            throw new InvalidCastException(source.Error.Message);
            
        return source.Value;
    }
    
    public static explicit operator Score?(int? value)
    {
        if (value == null)
            return null;
        
        return (Score)value.Value;
    }
    
    public static Result<Score, Error> Create(int value)
    {
        if (value < 0)
            return Error.ValueTooSmall(nameof(Score), nameof(Score), 0);
        
        return new Score(value);
    }

    /// <summary>
    /// Same rule as Create(int), but the error reports the caller-given source instead of "Score".
    /// </summary>
    public static Result<Score, Error> Create(int value, string source)
    {
        if (value < 0)
        {
            return Error.ValueTooSmall(nameof(Score), source, 0);
        }

        return new Score(value);
    }
    
    #endregion

    #region Operation Result
    
    /// <summary>
    /// Equality uses only the wrapped integer.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return Value;
    }
    
    public override string ToString()
    {
        return Value.ToString();
    }

    /// <summary>
    /// Orders by the numeric value, so a score can be an equality component of another value.
    /// </summary>
    public int CompareTo(object obj) => obj is Score other ? Value.CompareTo(other.Value) : 1;

    #endregion
}
