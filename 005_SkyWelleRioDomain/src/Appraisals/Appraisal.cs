/*
 * Models one appraisal as a state machine driven by StateId, holding its sections of essay
 * questions or competency indicators and an optional weighted overall score. Factory.Create
 * validates the input, builds each section through AppraisalSection.Factory and returns an
 * appraisal that starts in the Assigned state. Callers get an IAppraisalState from
 * GetAppraisalState, which maps the current StateId to one of the nested state classes. Each state
 * class either rejects an action with InvalidAction or forwards it to the matching private method
 * on the appraisal, which checks StateId again before calling SetState. The static Error factories
 * build the failure messages, and GetStateName supplies the state name shown in InvalidAction.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sky.WelleRio.Domain.Appraisals
{
    /// <summary>
    /// Aggregate root for a single appraisal. Every property has a private setter, so in this code
    /// values change only through the constructor, CalculateOverallScore and the private transition
    /// methods reached through the nested state classes.
    /// </summary>
    public class Appraisal: AggregateRoot
    {
        /// <summary>
        /// Backing store for the sections. The field is readonly, so the list reference never
        /// changes, and in this code only the constructor adds to it. AppraisalSections hands out
        /// copies of this list, while Cancel walks the field directly.
        /// </summary>
        private readonly List<AppraisalSection> appraisalSections = new List<AppraisalSection>();
        /// <summary>
        /// Leaves every property at its default value. Because it is private, code outside the
        /// class must build instances through Factory.Create, which runs the validation.
        /// </summary>
        private Appraisal()
        {
        }

        /// <summary>
        /// Only Factory.Create calls this, after it has checked appraisalInfo and built the
        /// sections, so the constructor itself does no validation.
        /// </summary>
        private Appraisal(Id propertyId, Id requestId, Id appraisalId, AppraisalInfo appraisalInfo, List<AppraisalSection> appraisalSections)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            EmployeeNumber = appraisalInfo.EmployeeNumber;
            AppraiserUserId = appraisalInfo.AppraiserUserId;
            FormId = appraisalInfo.FormId;
            // Every new appraisal starts as Assigned, whatever appraisalInfo holds. ReviewerUserId
            // and OverallScore are left unset here.
            StateId = AppraisalState.Assigned.StateId;
            DueDate = appraisalInfo.DueDate;
            RequestId = requestId;
            Weight = appraisalInfo.Weight;
            // AddRange copies the elements into this aggregate's own list, so later changes to the
            // caller's list do not reach it. The section objects themselves are shared, not
            // cloned.
            this.appraisalSections.AddRange(appraisalSections);
        }

        public Id PropertyId { get; private set; }
        public Id AppraisalId { get; private set; }

        /// <summary>
        /// Data annotation limiting the employee number to six characters wherever annotations are
        /// validated or mapped to a column size.
        /// </summary>
        [MaxLength(6)]
        public string EmployeeNumber { get; private set; }
        public Id AppraiserUserId { get; private set; }
        public Id ReviewerUserId { get; private set; }
        public Id FormId { get; private set; }
        public Id StateId { get; private set; }
        public DateOnly DueDate { get; private set; }
        public Id RequestId { get; private set; }
        /// <summary>
        /// Navigation to the request named by RequestId. The null! initializer only silences
        /// nullable warnings, so the property holds null until something assigns it; no constructor
        /// here does.
        /// </summary>
        public virtual AppraisalRequest AppraisalRequest { get; private set; } = null!;

        /// <summary>
        /// Maps to a SQL decimal with precision 19 and scale 1, so a stored score keeps one digit
        /// after the point.
        /// </summary>
        [Column(TypeName = "decimal(19,1)")]
        public decimal? OverallScore { get; private set; }

        /// <summary>
        /// Copied from appraisalInfo.Weight at creation. CalculateOverallScore uses the indicator
        /// answers' own Weight values, not this one.
        /// </summary>
        public int Weight { get; private set; }
        /// <summary>
        /// Builds a new state object from StateId on every call, and the object holds no data of
        /// its own. Fetch it again after any transition, because an object taken earlier still
        /// applies the rules of the old state. Any StateId that matches none of the seven checked
        /// states, Discarded included, falls through to DiscardedState, which rejects every action.
        /// </summary>
        public IAppraisalState GetAppraisalState()
        {
            return StateId == AppraisalState.Assigned.StateId ? new AssignedState() :
                   StateId == AppraisalState.Assessed.StateId ? new AssessedState() :
                   StateId == AppraisalState.Reviewed.StateId ? new ReviewedState() :
                   StateId == AppraisalState.Accepted.StateId ? new AcceptedState() :
                   StateId == AppraisalState.Posted.StateId ? new PostedState() :
                   StateId == AppraisalState.Canceled.StateId ? new CanceledState() :
                   StateId == AppraisalState.Returned.StateId ? new ReturnedState() :
                   new DiscardedState();
        }
        /// <summary>
        /// ToList makes a new list on each access, so callers cannot add or remove sections through
        /// it. The elements are the same section objects, so calls such as ResetSectionQuestions on
        /// them do change the aggregate.
        /// </summary>
        public virtual IReadOnlyList<AppraisalSection> AppraisalSections => appraisalSections.ToList(); 
        
        /// <summary>
        /// Takes a weighted average of the scored, non-NA indicator answers in the competency
        /// section. The result is written to OverallScore, and the method returns nothing.
        /// </summary>
        public void CalculateOverallScore()
        {
            // TryFirst returns a Maybe, so only the first competency section counts. With no
            // competency section, the method changes nothing and OverallScore keeps its old value.
            var section = AppraisalSections.Where(x => x.AppraisalMethodId == AppraisalMethod.Competency).TryFirst();
            if (section.HasValue)
            {
                // Answers marked NA or without a Score are dropped. An answer that has only a
                // ScoreScaleId is counted as answered by Assess but is left out here.
                List<AppraisalIndicatorAnswer> answeredAppraisalIndicatorAnswers = section.Value.AppraisalIndicatorAnswers
                    .Where(x => !x.IsNA && x.Score != null)
                    .ToList();
                // A zero weight sum is replaced by 1 so the division cannot divide by zero. If
                // every remaining answer has weight 0, the numerator is also 0, so the score
                // becomes 0, not null.
                var denominator = answeredAppraisalIndicatorAnswers.Sum(x => x.Weight) == 0 ? 1 : answeredAppraisalIndicatorAnswers.Sum(x => x.Weight);
                // With no scored answers left, the score is cleared instead of being set to 0.
                if (answeredAppraisalIndicatorAnswers.Count == 0)
                {
                    OverallScore = null;
                }
                else
                {
                    // Sum of Score times Weight over the weight sum. For example, scores 4 and 2
                    // with weights 1 and 1 give (4*1 + 2*1) / 2 = 3.
                    OverallScore =  answeredAppraisalIndicatorAnswers.Sum(x => (int)x.Score!   * x.Weight) / denominator;
                }         
            }

        }

        /// <summary>
        /// Apart from the constructor, every write to StateId in this class goes through here.
        /// </summary>
        private void SetState(AppraisalState appraisalState)
        {
            StateId = appraisalState.StateId;
        }

        /// <summary>
        /// Moves the appraisal to a new appraiser and wipes all work done so far. It is reached
        /// from AssignedState and ReturnedState, and ends in Assigned on success.
        /// </summary>
        private Result<bool, Error> Reassign(Id appraiserUserId)
        {
            // Repeats the guard already kept by the calling state object, so a direct call from
            // inside the class is checked as well.
            if (StateId != AppraisalState.Assigned.StateId && StateId != AppraisalState.Returned.StateId)
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }
            // Reassigning to the current appraiser is rejected before anything is reset, so a
            // failed call leaves answers and score untouched.
            if (AppraiserUserId == appraiserUserId)
            {
                return Result.Failure<bool, Error>(AppraisalAssignedToSameAppraiser());
            }
            // Essay sections lose their question answers and competency sections lose their
            // indicator answers. The score is cleared and the new appraiser set within the same
            // pass.
            foreach (var appraisalSection in AppraisalSections)
            {
                if (appraisalSection.AppraisalMethodId == AppraisalMethod.Essay)
                    appraisalSection.ResetSectionQuestions();

                if (appraisalSection.AppraisalMethodId == AppraisalMethod.Competency)
                    appraisalSection.ResetSectionCompetencyIndicators();

                OverallScore = null;
                AppraiserUserId = appraiserUserId;
            }
            // A Returned appraisal becomes Assigned again, and an Assigned one stays Assigned
            // under its new appraiser.
            SetState(AppraisalState.Assigned);

            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// Moves Assigned to Assessed only when every section is fully answered. It returns at the
        /// first incomplete section and leaves the state unchanged.
        /// </summary>
        private Result<bool, Error> Assess()
        {
            if (StateId != AppraisalState.Assigned.StateId)
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }
            foreach (var appraisalSection in AppraisalSections)
            {
                // An essay question counts as answered when it has an EssayAnswer or is marked NA.
                if (appraisalSection.AppraisalMethodId == AppraisalMethod.Essay.ID
                    && appraisalSection.AppraisalQuestionAnswers.Any(
                        (q) => q.EssayAnswer == null && !q.IsNA))
                {
                    return Result.Failure<bool, Error>(AppraisalNotFullyAnswered());
                }

                // A competency indicator counts as answered when it has a Score, a ScoreScaleId,
                // or the NA flag. For example, an indicator with a ScoreScaleId but no Score
                // passes this check.
                if (appraisalSection.AppraisalMethodId == AppraisalMethod.Competency.ID
                    && appraisalSection.AppraisalIndicatorAnswers.Any(
                        (q) => q.Score == null && q.ScoreScaleId == null && !q.IsNA))
                {
                    return Result.Failure<bool, Error>(AppraisalNotFullyAnswered());
                }

            }
            // Sections of any other method are not checked, so an appraisal with only such
            // sections goes straight to Assessed.
            SetState(AppraisalState.Assessed);

            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// Only an Assessed appraisal can become Reviewed. Reached through AssessedState.
        /// </summary>
        private Result<bool, Error> Review()
        {
            if (StateId != AppraisalState.Assessed.StateId)
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }

            SetState(AppraisalState.Reviewed);
            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// This guard accepts both Assessed and Reviewed. In this code it is reached only through
        /// ReviewedState, since AssessedState rejects Accept before calling here.
        /// </summary>
        private Result<bool, Error> Accept()
        {
            if (StateId != AppraisalState.Assessed.StateId && StateId != AppraisalState.Reviewed.StateId)
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }

            SetState(AppraisalState.Accepted);

            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// Accepted is the only state that can be posted. postedByUserId is passed through from the
        /// state object.
        /// </summary>
        private Result<bool, Error> Post(Id postedByUserId)
        {
            if (StateId != AppraisalState.Accepted.StateId)
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }
            SetState(AppraisalState.Posted);

            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// Steps the appraisal one stage back: Assigned becomes Returned, Assessed becomes
        /// Assigned, and Reviewed becomes Assessed. Any other state fails. Answers and score are
        /// kept here, unlike Reassign and Cancel.
        /// </summary>
        private Result<bool, Error> Sendback(Id sendbackToUserId, Id byUserId)
        {
            if (StateId == AppraisalState.Assigned.StateId)
            {
                SetState(AppraisalState.Returned);

            }
            else if (StateId == AppraisalState.Assessed.StateId)
            {
                SetState(AppraisalState.Assigned);
            } else if(StateId == AppraisalState.Reviewed.StateId)
            {
                SetState(AppraisalState.Assessed);
            }
            else
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }


            return Result.Success<bool, Error>(true);
        }

        /// <summary>
        /// Only an Assessed or Reviewed appraisal can be discarded. Discarded has no outgoing
        /// transitions in the state classes below.
        /// </summary>
        private Result<bool, Error> Discard(Id discardedByUserId)
        {
            var discardStates = new List<Id>
            {
                AppraisalState.Assessed.StateId,
                AppraisalState.Reviewed.StateId
            };

            if (!discardStates.Contains(StateId))
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }

            SetState(AppraisalState.Discarded);


            return Result.Success<bool, Error>(true);
        }
        /// <summary>
        /// Cancels an Assigned appraisal, resetting every section's answers and clearing the score
        /// before the state changes to Canceled.
        /// </summary>
        private Result<bool, Error> Cancel(Id canceledByUserId)
        {
            if (StateId != AppraisalState.Assigned.StateId)
            {
                return Result.Failure<bool, Error>(InvalidAction(StateId));
            }
            // Same per-method reset as in Reassign, but this loop reads the backing field directly
            // instead of a copy.
            foreach (var appraisalSection in appraisalSections)
            {
                if (appraisalSection.AppraisalMethodId == AppraisalMethod.Essay)
                    appraisalSection.ResetSectionQuestions();

                if (appraisalSection.AppraisalMethodId == AppraisalMethod.Competency)
                {
                    appraisalSection.ResetSectionCompetencyIndicators();
                }

            }

            // The score is cleared once, after the loop, so it is cleared even for an appraisal
            // with no sections.
            OverallScore = null;
            SetState(AppraisalState.Canceled);

            return Result.Success<bool, Error>(true);
        }
        /// <summary>
        /// Each factory below builds a new Error from a domain name and message; the domain name is
        /// "Appraisal" unless stated in the call. Methods that take arguments pass ExceptionKeyword
        /// values, filled into the {n} placeholders in list order.
        /// </summary>
        public static Error AppraisalMustHaveAppraisalSections() => new Error("Appraisal",
           $"Appraisal must have at least one section");
        public static Error InvalidDueDate() => new Error("Appraisal",
            $"Due date must be greater than or equal now");
        public static Error YouDontHavePostingRole() => new Error("Appraisal",
                $"No appraisal posting role assigned to this user");
        /// <summary>
        /// The employee number fills {0} in the message.
        /// </summary>
        public static Error NoCompetencyMatchThisEmployeeNumber(string employeeNumber) => 
            new Error("Appraisal", "Employee number: {0} has no applicable competency rule", new List<ExceptionKeyword> { new ExceptionKeyword(employeeNumber) });
        public static Error EmployeeDosentHaveHead(string employeeNumber) => 
            new Error("Appraisal", "There is no appraiser assigned for employee number: {0}", new List<ExceptionKeyword> { new ExceptionKeyword(employeeNumber) });
        public static Error EmployeeNotAuthorized(string employeeNumber) => 
            new Error("Appraisal", "Employee number: {0} not under user authority", new List<ExceptionKeyword> { new ExceptionKeyword(employeeNumber) });

        public static Error EmployeeHasAlreadyInProccessAppraisal(string employeeNumber) =>
            new Error("Appraisal", "Employee number:{0} has already in process appraisal", new List<ExceptionKeyword> { new ExceptionKeyword(employeeNumber) });
        public static Error EmployeeNotCurrentEmployee(string employeeNumber) => 
            new Error("Appraisal", "Employee number: {0} not current employee", new List<ExceptionKeyword> { new ExceptionKeyword(employeeNumber) });
        public static Error InvalidEmployeeForAppraisal() => new Error("Appraisal",
            $"Invalid employee for appraisal request");
        public static Error DuplicatedFormApprisalType() => new Error("Appraisal",
            $"Appraisal request cannot have two forms with same appraisal type");
        public static Error AppraiserEmployeeNumberCannotBeSameAsAppraisee() => new Error("Appraisal",
            $"Appraiser employee cannot be same as appraisee");
        /// <summary>
        /// Keyword order matches the placeholders: employeeNumber fills {0} and requestId, as text,
        /// fills {1}. This factory uses "Employee" as its domain name.
        /// </summary>
        public static Error DuplicatedEmployee( int requestId, string employeeNumber) => new Error("Employee",
            "Duplicate employee number: {0} for appraisal request: {1}", new List<ExceptionKeyword> { new ExceptionKeyword(employeeNumber), new ExceptionKeyword(requestId.ToString()) });
        /// <summary>
        /// formId is cast to int to build its keyword, so the form id appears as a number in {0}.
        /// </summary>
        public static Error InvalidFormType(Id formId) => new Error("Appraisal",
            "Form : {0} invalid form type. appraisal request forms should be of type self or Managerial",
          new List<ExceptionKeyword> { new ExceptionKeyword((int)formId) });
        public static Error AppraisalAssignedToOtherUser() => new Error("Appraisal",
           $"Appraisal assigned to other user");
        public static Error AppraisalStateNotAssigned() => new Error("Appraisal",
            $"Appraisal state not assigned");
        public static Error AppraisalStateNotAssignedOrReturned() => new Error("Appraisal",
            $"Appraisal state not assigned or returned");
        public static Error AppraisalStateNotAssessedOrReviewed() => new Error("Appraisal",
            $"Appraisal state not assessed or reviewed");
        public static Error AppraisalMethodNotCompetency() => new Error("AppraisalSection",
            $"Appraisal method not competency");
        public static Error AppraisalMethodNotEssay() => new Error("AppraisalSection",
            $"Appraisal method not essay");
        public static Error AppraisalAssignedToSameAppraiser()=> new Error("Appraisal",
            $"Appraisal assigned to same appraiser");
        /// <summary>
        /// Uses the shared Error.ValueInvalid helper rather than a custom message.
        /// </summary>
        public static Error InvalidAppraisalState() => Error.ValueInvalid("AppraisalState", "AppraisalState");
        public static Error AppraisalAlreadyAccepted() => new Error("Appraisal",
            $"Appraisal already accepted");
        public static Error AppraisalAlreadyCanceled() => new Error("Appraisal",
            $"Appraisal already canceled");
        public static Error AppraisalNotReviewed() => new Error("Appraisal",
            $"Appraisal not reviewed");
        public static Error AppraisalNotAccepted() => new Error("Appraisal",
            $"Appraisal not accepted");
        public static Error AppraisalAlreadyPosted() => new Error("Appraisal",
            $"Appraisal already posted");
        public static Error AppraisalAppraiserAssignedToAnotherAppraiser() => new Error("Appraisal",
            $"Appraisal assigned to another appraiser");
        public static Error AppraisalRequestedByAnotherRequester() => new Error("Appraisal",
            $"Appraisal request requested by another requester");
        public static Error AppraisalNotFullyAnswered() => new Error("Appraisal",
            $"Appraisal has one or more sections not answered");
        /// <summary>
        /// The employee number is passed as a keyword, but the message has no placeholder for it.
        /// </summary>
        public static Error AppraisalAcceptedOnlyByAppraisee(string employeeNumber) => new Error("Appraisal",
            $"Appraisal can be accepted only by appraisee", new List<ExceptionKeyword> { new ExceptionKeyword(employeeNumber) });
        public static Error AppraisalAlreadyAssessed() => new Error("Appraisal",
            $"Appraisal already assessed");
        public static Error SelfAppraisalCannotBeReassign() => new Error("Appraisal",
            $"Self appraisal cannot be reassign");
        public static Error InvalidSummationOfWeight() => new Error("Appraisal",
            $"The summation of appraisal' weights should be 100");
        /// <summary>
        /// Used for every rejected transition in this class. The keyword is the readable state name
        /// from GetStateName, not the raw id.
        /// </summary>
        public static Error InvalidAction(Id state) => new Error("Appraisal",
            "Invalid action for {0} state", new List<ExceptionKeyword> { new ExceptionKeyword(GetStateName(state), true) });
        public static Error InvalidWeight(string formName) => new Error("Appraisal",
            "self appraisal weight should be 0, self appraisal form {0} has no competencies", new List<ExceptionKeyword> { new ExceptionKeyword(formName) }); 
        /// <summary>
        /// Same message as above with the caller's id added as {1}, for errors that must name a
        /// specific record.
        /// </summary>
        public static Error InvalidAction(Id state, string id) => new Error("Appraisal",
            "Invalid action for {0} state. Id: {1}", new List<ExceptionKeyword> { new ExceptionKeyword(GetStateName(state), true), new ExceptionKeyword(id) });
        /// <summary>
        /// Maps a state id to its StateName by checking all eight known states in turn. If no state
        /// matches, the result stays an empty string, so the InvalidAction message then shows an
        /// empty name.
        /// </summary>
        private static string GetStateName(Id state)
        {
            var stateName = "";

            if (state == AppraisalState.Assigned.StateId)
                stateName = AppraisalState.Assigned.StateName;
            if (state == AppraisalState.Assessed.StateId)
                stateName = AppraisalState.Assessed.StateName;
            if (state == AppraisalState.Reviewed.StateId)
                stateName = AppraisalState.Reviewed.StateName;
            if (state == AppraisalState.Accepted.StateId)
                stateName = AppraisalState.Accepted.StateName;
            if (state == AppraisalState.Posted.StateId)
                stateName = AppraisalState.Posted.StateName;
            if (state == AppraisalState.Canceled.StateId)
                stateName = AppraisalState.Canceled.StateName;
            if (state == AppraisalState.Discarded.StateId)
                stateName = AppraisalState.Discarded.StateName;
            if (state == AppraisalState.Returned.StateId)
                stateName = AppraisalState.Returned.StateName;
            return stateName;
        }


        /// <summary>
        /// Entry point for creating appraisals from outside the class. The first failed check ends
        /// the call, so at most one error is reported.
        /// </summary>
        public static class Factory
        {
            public static Result<Appraisal,Error> Create(Id propertyId,Id requestId , Id appraisalId, AppraisalInfo appraisalInfo, bool useAlternateNames)
            {
                // A null or empty section list is rejected, so a created appraisal has at least
                // one section.
                if (appraisalInfo.AppraisalSectionsInfo == null || appraisalInfo.AppraisalSectionsInfo.Count == 0) return AppraisalMustHaveAppraisalSections();
                // Compares against today's local date from DateTime.Now, so a due date of today
                // passes and yesterday fails.
                if (appraisalInfo.DueDate < DateOnly.FromDateTime(DateTime.Now)) return InvalidDueDate();
                var appraisalSections = new List<AppraisalSection>();
               
                foreach (var appraisalSectionInfo in appraisalInfo.AppraisalSectionsInfo)
                {
                    // Sections are built in input order with the same propertyId, appraisalId and
                    // useAlternateNames. The first section that fails to build stops the loop and
                    // its error is returned as it stands.
                    var appraisalSectionResult = AppraisalSection.Factory.Create(propertyId,appraisalId, appraisalSectionInfo, useAlternateNames);
                    if (appraisalSectionResult.IsFailure) return appraisalSectionResult.Error;
                    appraisalSections.Add(appraisalSectionResult.Value);
                }
                // The Appraisal returned here converts implicitly into a successful Result, as the
                // Error returns above convert into failed ones.
                return new Appraisal(propertyId, requestId, appraisalId, appraisalInfo, appraisalSections);
            }

        
        }
        /// <summary>
        /// State rules for Assigned: Reassign, Assess, SendBack and Cancel are forwarded to the
        /// appraisal, and Review, Accept, Post and Discard are rejected.
        /// </summary>
        class AssignedState : IAppraisalState
        {
            public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
            {
                return appraisal.Reassign(appraiserUserId);
            }

            public Result<bool, Error> Assess(Appraisal appraisal)
            {
                return appraisal.Assess();
            }

            public Result<bool, Error> Review(Appraisal appraisal)
            {
                // The Error converts implicitly into a failed Result, the same outcome the other
                // methods build with Result.Failure.
                return InvalidAction(AppraisalState.Assigned.StateId);
            }

            public Result<bool, Error> Accept(Appraisal appraisal)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assigned.StateId));
            }

            public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assigned.StateId));
            }

            public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
            {
                return appraisal.Sendback(toUserId, byUserId);
            }

            public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assigned.StateId));
            }

            public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
            {
                // In this state Cancel's own Assigned check passes. The result of that call is not
                // returned; this method returns a new success instead.
                appraisal.Cancel(canceledByUserId);
                return Result.Success<bool, Error>(true);
            }
        }
        /// <summary>
        /// State rules for Assessed: Review, SendBack and Discard are forwarded. SendBack here
        /// leads back to Assigned.
        /// </summary>
        class AssessedState : IAppraisalState
        {
            public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assessed.StateId));
            }

            public Result<bool, Error> Assess(Appraisal appraisal)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assessed.StateId));
            }

            public Result<bool, Error> Review(Appraisal appraisal)
            {
                return appraisal.Review();
            }

            public Result<bool, Error> Accept(Appraisal appraisal)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assessed.StateId));
            }

            public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assessed.StateId));
            }

            public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
            {
                return appraisal.Sendback(toUserId, byUserId);
            }

            public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
            {
                return appraisal.Discard(discardedByUserId);
            }

            public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Assessed.StateId));
            }
        }
        /// <summary>
        /// State rules for Reviewed: Accept, SendBack and Discard are forwarded. SendBack here
        /// leads back to Assessed.
        /// </summary>
        class ReviewedState : IAppraisalState
        { 
                public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Reviewed.StateId));
                }

                public Result<bool, Error> Assess(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Reviewed.StateId));
                }

                public Result<bool, Error> Review(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Reviewed.StateId));
                }

                public Result<bool, Error> Accept(Appraisal appraisal)
                {
                    return appraisal.Accept();
                }

                public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Reviewed.StateId));
                }

                public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
                {
                    return appraisal.Sendback(toUserId, byUserId);
                }

                public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
                {
                    return appraisal.Discard(discardedByUserId);
                }

            public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
            {
                return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Reviewed.StateId));
            }
        }
         /// <summary>
         /// State rules for Accepted: Post is the only forwarded action and leads to Posted.
         /// </summary>
         class AcceptedState : IAppraisalState
            {
                public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Accepted.StateId));
                }

                public Result<bool, Error> Assess(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Accepted.StateId));
                }

                public Result<bool, Error> Review(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Accepted.StateId));
                }

                public Result<bool, Error> Accept(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Accepted.StateId));
                }

                public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
                {
                    return appraisal.Post(postedByUserId);
                }

                public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Accepted.StateId));
                }

                public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Accepted.StateId));
                }

                public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Accepted.StateId));
                }
            }
            /// <summary>
            /// State rules for Posted: every action is rejected, so Posted is final.
            /// </summary>
            class PostedState : IAppraisalState
            {
                public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }

                public Result<bool, Error> Assess(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }

                public Result<bool, Error> Review(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }

                public Result<bool, Error> Accept(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }

                public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }

                public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }

                public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }

                public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Posted.StateId));
                }
            }  
            /// <summary>
            /// State rules for Canceled: every action is rejected, so Canceled is final.
            /// </summary>
            class CanceledState : IAppraisalState
            {
                public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }

                public Result<bool, Error> Assess(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }

                public Result<bool, Error> Review(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }

                public Result<bool, Error> Accept(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }

                public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }

                public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }

                public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }

                public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Canceled.StateId));
                }
            }
            /// <summary>
            /// State rules for Discarded, also returned for any unknown StateId: every action is
            /// rejected.
            /// </summary>
            class DiscardedState : IAppraisalState
            {
                public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }

                public Result<bool, Error> Assess(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }

                public Result<bool, Error> Review(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }

                public Result<bool, Error> Accept(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }

                public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }

                public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }

                public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }

                public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Discarded.StateId));
                }
            }
            /// <summary>
            /// State rules for Returned: Reassign is the only forwarded action and moves the
            /// appraisal back to Assigned under a different appraiser.
            /// </summary>
            class ReturnedState : IAppraisalState
            {
                public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId)
                {
                    return appraisal.Reassign(appraiserUserId);
                }

                public Result<bool, Error> Assess(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Returned.StateId));
                }

                public Result<bool, Error> Review(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Returned.StateId));
                }

                public Result<bool, Error> Accept(Appraisal appraisal)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Returned.StateId));
                }

                public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Returned.StateId));
                }

                public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Returned.StateId));
                }

                public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Returned.StateId));
                }

                public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId)
                {
                    return Result.Failure<bool, Error>(InvalidAction(AppraisalState.Returned.StateId));
                }
            }
        }
}
