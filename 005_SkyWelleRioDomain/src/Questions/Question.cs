/*
 * Question is a domain aggregate that holds one question's text, its optional alternate text, its
 * appraisal method and an optional answer length limit. Factory.Create is the checked way to build
 * one: an Essay method must come with a maximum character count, and the alternate text is stored
 * only when alternate names are in use. UpdateQuestion later changes the same fields in place.
 * Trimmed alternate text is stored, and blank alternate text becomes null.
 */
using System.ComponentModel.DataAnnotations;
using Sky.WelleRio.Domain.Appraisals;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Questions;

public class Question : AggregateRoot
{
    #region Properties
    
    public Id PropertyId { get; private set;}
    
    public Id QuestionId { get; private set; }

    [MaxLength(150)]
    public string? QuestionText { get; private set; } = null;
    
    [MaxLength(150)]
    public string? QuestionTextAlternate { get; private set; }

    public Id AppraisalMethodId { get; private set; }
    
    public int? AnswerMaximumCharactersCount { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Sets only the four identifying and required values, so AnswerMaximumCharactersCount and
    /// QuestionTextAlternate stay null unless Factory.Create or UpdateQuestion assigns them.
    /// </summary>
    public Question(Id propertyId, Id questionId, string questionText, Id appraisalMethodId)
    {
        PropertyId = propertyId;
        QuestionId = questionId;
        QuestionText = questionText;
        AppraisalMethodId = appraisalMethodId;
    }
    
    #endregion
    
    #region Business Methods
    
    /// <summary>
    /// QuestionText and AnswerMaximumCharactersCount are always overwritten, but
    /// QuestionTextAlternate changes only when useAlternateNames is true; for example "  Q2 " is
    /// stored as "Q2" and "   " as null, while a false flag keeps whatever alternate text was there
    /// before.
    /// </summary>
    public void UpdateQuestion(string questionText, string? questionTextAlternate, int? answerMaximumCharactersCount, bool useAlternateNames)
    {
        QuestionText = questionText;
        AnswerMaximumCharactersCount = answerMaximumCharactersCount;
        if (useAlternateNames)
            QuestionTextAlternate = string.IsNullOrWhiteSpace(questionTextAlternate) ? null : questionTextAlternate.Trim();
    }
    
    #endregion
    
    #region Factory
    
    public static class Factory
    {
        public static Result<Question, Error> Create(
            Id propertyId,
            Id questionId, 
            string questionText, 
            Id appraisalMethodId, 
            string? questionTextAlternate, 
            int? answerMaximumCharactersCount, 
            bool useAlternateNames)
        {
            // The check runs before construction, so a null limit with the Essay method returns an
            // error and builds nothing; other methods accept a null limit.
            if(appraisalMethodId == AppraisalMethod.Essay && answerMaximumCharactersCount is null)
                return Error.ValueRequired(nameof(AnswerMaximumCharactersCount), nameof(AnswerMaximumCharactersCount));
            
            var question = new Question(propertyId, questionId, questionText, appraisalMethodId);

            question.AnswerMaximumCharactersCount = answerMaximumCharactersCount;
                    
            if (useAlternateNames)
                    question.QuestionTextAlternate = string.IsNullOrWhiteSpace(questionTextAlternate) ? null : questionTextAlternate.Trim();

            return question;
        }   
    }
    
    #endregion
}
