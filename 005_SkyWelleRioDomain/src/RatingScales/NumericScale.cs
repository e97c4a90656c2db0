using CSharpFunctionalExtensions;
using ValueObject = Sky.NetCore.Model.ValueObject;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;


namespace Sky.WelleRio.Domain.RatingScales
{
    /// <summary>
    /// Represents a class for capturing the numeric scale value object.
    /// Numeric scale is represented by a range from to "RangeFrom and "RangeTo" for example( 0  :  5 )
    ///    , the step size "StepSize" between each number in the range, "AnchorLabelFrom" letter will be under 
    ///    the first number ( e.g.Disagree ) and "AnchorLabelTo" letter will be under the last number in the range ( e.g. Agree )
    /// </summary>
    public class NumericScale : ValueObject
    {
        /// <summary>
        /// Gets the range from of a NumericScale.
        /// <para>This property represent the beginning of the rating scale.</para>
        /// </summary>
        public int? RangeFrom { get; private set; }

        /// <summary>
        /// Gets the range to  of a NumericScale.
        ///  <para>This property represent the end of the rating scale.</para>
        /// </summary>
        public int? RangeTo { get; private set; }

        /// <summary>
        /// Gets the step size  of a NumericScale.
        ///  <para>This property represent the step size between each rating number in the rating scale.</para>
        /// </summary>
        public int? StepSize { get; private set; }

        /// <summary>
        /// Gets the anchor labek from of a NumericScale.
        /// <para>This property represent the first rating number label in the rating scale.</para>
        /// </summary>
        public string? LabelAnchorsFrom { get; private set; }

        /// <summary>
        /// Gets the anchor label to  of a NumericScale.
        /// <para>This property represent the last rating number label in the rating scale.</para>
        /// </summary>
        public string? LabelAnchorsTo { get; private set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="NumericScale"/> class. for EfCore.
        /// </summary>
        private NumericScale()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericScale"/> class.
        /// </summary>
        /// <param name="rangeFrom"></param>
        /// <param name="rangeTo"></param>
        /// <param name="stepSize"></param>
        /// <param name="anchorLabelFrom"></param>
        /// <param name="anchorLabelTo"></param>
        private NumericScale(int rangeFrom, int rangeTo, int stepSize, string anchorLabelFrom, string anchorLabelTo)
            : base()
        {
            (RangeFrom, RangeTo, StepSize, LabelAnchorsFrom, LabelAnchorsTo) = (rangeFrom, rangeTo, stepSize, anchorLabelFrom, anchorLabelTo);
        }

        /// <summary>
        /// Creates NumericScale
        /// </summary>
        /// <param name="rangeFrom"></param>
        /// <param name="rangeTo"></param>
        /// <param name="stepSize"></param>
        /// <param name="anchorLabelFrom"></param>
        /// <param name="anchorLabelTo"></param>
        /// <returns></returns>
        public static Result<NumericScale, Error> Create(int rangeFrom, int rangeTo, int stepSize, string anchorLabelFrom, string anchorLabelTo)
        {
            // This check must come before the modulo test below, because a zero step size would
            // cause a division by zero.
            if (stepSize <= 0)
                return StepSizeGreaterThanZero();

            // Both ends are limited to 0..100 inclusive; for example, 0 to 100 is accepted and 101
            // is rejected.
            if (rangeFrom < 0 || rangeFrom > 100)
                return Error.ValueOutOfRange("RangeFrom", nameof(RangeFrom), 0, 100);

            if (rangeTo < 0 || rangeTo > 100)
                return Error.ValueOutOfRange("RangeTo", nameof(RangeTo), 0, 100);

            // Equal ends would give a zero-width range, and that range would fail the step check
            // below anyway.
            if (rangeFrom == rangeTo)
                return RangeFromCannotBeTheSameRangeTo(nameof(NumericScale));


            // The range may run downwards, so the absolute span is used. The step must fit at
            // least once and divide the span exactly: 0..10 with step 5 gives 3 scores, while step
            // 3 or step 20 is rejected.
            if (Math.Abs(rangeTo - rangeFrom) < stepSize || Math.Abs(rangeTo - rangeFrom) % stepSize != 0)
                return InvalidStepSize(nameof(StepSize));

            if (string.IsNullOrEmpty(anchorLabelFrom))
                return Error.ValueRequired(nameof(LabelAnchorsFrom), nameof(LabelAnchorsFrom));

            if (string.IsNullOrEmpty(anchorLabelTo))
                return Error.ValueRequired(nameof(LabelAnchorsTo), nameof(LabelAnchorsTo));

            // The 20-character limit is checked on the raw label, so surrounding spaces count
            // toward the length.
            if (anchorLabelFrom.Length > 20)
                return Error.LengthInvalid(nameof(LabelAnchorsFrom), "AnchorLabelFrom", 20, anchorLabelFrom.Length);

            if (anchorLabelTo.Length > 20)
                return Error.LengthInvalid(nameof(LabelAnchorsTo), "AnchorLabelTo", 20, anchorLabelTo.Length);

            // Labels are compared after trimming and ignoring case, so "Agree" and " agree " count
            // as the same label. ToLower uses the current culture.
            if (anchorLabelFrom.Trim().ToLower() == anchorLabelTo.Trim().ToLower())
                return AnchorLabelFromCannotBeTheSameAsAnchorLabelTo(nameof(NumericScale));

            // The labels are stored as given, without trimming.
            return new NumericScale(rangeFrom, rangeTo, stepSize, anchorLabelFrom, anchorLabelTo);
        }

        private static Error StepSizeGreaterThanZero()
        {
            // default(int) is 0, so the message reads "greater than 0".
            return new Error(nameof(StepSize), $"Step size value must be greater than {default(int)}");
        }

        /// <summary>
        /// Returns the number of scores represented by this numeric rating scale.
        /// </summary>
        /// <returns>The number of scores in this numeric rating scale.</returns>
        public int GetNumberOfScores()
        {
            // Calculate the number of scores by determining the number of steps between the range from and range to values
            // and adding one to include both the beginning and end of the range.
            return Math.Abs(RangeTo!.Value - RangeFrom!.Value) / StepSize!.Value + 1;
        }

        /// <summary>
        /// Protected method <see cref="GetEqualityComponents"/> to get the component for Equality
        /// </summary>
        /// <returns>IEnumerable<IComparable></returns>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            //order is important
            yield return RangeFrom!;
            // The anchor labels are not part of equality, so two scales with the same range and
            // step are equal even if their labels differ.
            yield return RangeTo!;
            yield return StepSize!;
        }

        /// <summary>
        /// Numeric Scale Values are Invalid.
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Error</returns>
        public static Error NumericScaleValuesInvalid(string source)
        {
            return new Error(source, "Invalid numeric scale value");
        }

        /// <summary>
        /// Invalid StepSize.
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Error</returns>
        public static Error InvalidStepSize(string source)
        {
            return new Error(source, "Invalid step size");
        }

        /// <summary>
        /// Range from cannot be the same range to.
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Error</returns>
        public static Error RangeFromCannotBeTheSameRangeTo(string source)
        {
            return new Error(source, "Range from cannot be the same range to");
        }

        /// <summary>
        /// Anchor label from cannot be the same as anchor label to..
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Error</returns>
        public static Error AnchorLabelFromCannotBeTheSameAsAnchorLabelTo(string source)
        {
            return new Error(source, "Anchor label from cannot be the same as anchor label to.");
        }

        /// <summary>
        /// Return numeric scale as a string.
        /// </summary>
        public override string ToString()
        {
            return $"Range from: {RangeFrom} - Range to: {RangeTo}, SetpSize: {StepSize}";
        }
    }
}
