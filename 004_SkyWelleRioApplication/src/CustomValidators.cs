/*
 * Extension rules for FluentValidation builders. Some wrap built-in checks and attach this
 * project's standard messages. Others run a domain factory method, compare numbers as short, count
 * list items, match a phone pattern or test an id. The class sits in Sky.WelleRio.Application, so
 * a call such as NotEmpty() from code in that namespace, or one nested under it, binds to these
 * overloads before FluentValidation's own whenever the type arguments fit. Each method returns the
 * builder so further rules can be chained.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;

namespace Sky.WelleRio.Application
{
    public static class CustomValidators
    {
        public static IRuleBuilderOptions<T, TProperty> NotEmpty<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            return DefaultValidatorExtensions.NotEmpty(ruleBuilder).WithMessage("Value is required");
        }

        /// <summary>
        /// Same rule with a caller-chosen message in place of the uniform one.
        /// </summary>
        public static IRuleBuilderOptions<T, TProperty> NotEmpty<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder, string message)
        {
            return DefaultValidatorExtensions.NotEmpty(ruleBuilder).WithMessage(message);
        }

        public static IRuleBuilderOptions<T, TProperty> NotNull<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            return DefaultValidatorExtensions.NotNull(ruleBuilder).WithMessage("Value is required");
        }

        public static IRuleBuilderOptions<T, string> Length<T>(this IRuleBuilder<T, string> ruleBuilder, int min, int max)
        {
            return DefaultValidatorExtensions.Length(ruleBuilder, min, max).WithMessage("Value must be between {{MinLength}} and {{MaxLength}} characters");
        }

        public static IRuleBuilderOptions<T, string> MaximumLength<T>(this IRuleBuilder<T, string> ruleBuilder, int max)
        {
            return DefaultValidatorExtensions.MaximumLength(ruleBuilder, max).WithMessage("Value length must be {{MaxLength}} characters or fewer");
        }

        public static IRuleBuilderOptions<T, string> MinimumLength<T>(this IRuleBuilder<T, string> ruleBuilder, int min)
        {
            return DefaultValidatorExtensions.MinimumLength(ruleBuilder, min).WithMessage("Value length must be at least {{MinLength}} characters");
        }

        /// <summary>
        /// Applies only where TProperty implements both comparison interfaces; FluentValidation
        /// fills {PropertyName} with the validated property's name.
        /// </summary>
        public static IRuleBuilderOptions<T, TProperty> GreaterThan<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder, TProperty valueToCompare) where TProperty : System.IComparable<TProperty>, System.IComparable  {
            return DefaultValidatorExtensions.GreaterThan(ruleBuilder, valueToCompare).WithMessage("{PropertyName} value must be greater than {{ComparisonValue}}");
        }

        /// <summary>
        /// Passes the value to factoryMethod. When the result is a failure, the serialized Error
        /// becomes the failure message. A successful entity is built only to test the value and is
        /// then dropped. MustBeValueObject and MustBeEnumeration below do the same for value
        /// objects and enumerations.
        /// </summary>
        public static IRuleBuilderOptions<T, TElement> MustBeEntity<T, TElement, TEntity>(this IRuleBuilder<T, TElement> ruleBuilder, Func<TElement, Result<TEntity, Error>> factoryMethod) where TEntity : Sky.NetCore.Model.Entity
        {
            return (IRuleBuilderOptions<T, TElement>)ruleBuilder.Custom((value, context) =>
            {
                Result<TEntity, Error> entityResult = factoryMethod(value);

                if (entityResult.IsFailure)
                {
                    context.AddFailure(entityResult.Error.Serialize());
                }
            });
        }


        public static IRuleBuilderOptions<T, TElement> MustBeValueObject<T, TElement, TValueObject>(this IRuleBuilder<T, TElement> ruleBuilder, Func<TElement, Result<TValueObject, Error>> factoryMethod) where TValueObject : Sky.NetCore.Model.ValueObject
        {
            return (IRuleBuilderOptions<T, TElement>)ruleBuilder.Custom((value, context) =>
            {
                Result<TValueObject, Error> entityResult = factoryMethod(value);

                if (entityResult.IsFailure)
                {
                    context.AddFailure(entityResult.Error.Serialize());
                }
            });
        }

        public static IRuleBuilderOptions<T, TElement> MustBeEnumeration<T, TElement, TEnumeration>(this IRuleBuilder<T, TElement> ruleBuilder, Func<TElement, Result<TEnumeration, Error>> factoryMethod) where TEnumeration : Enumeration
        {
            return (IRuleBuilderOptions<T, TElement>)ruleBuilder.Custom((value, context) =>
            {
                Result<TEnumeration, Error> entityResult = factoryMethod(value);

                if (entityResult.IsFailure)
                {
                    context.AddFailure(entityResult.Error.Serialize());
                }
            });
        }


        /// <summary>
        /// Converts the value to short and accepts it when it is at least value. With value 1, an
        /// input of 0 fails with "The field must be greater than or equal to {1}", because the
        /// tripled braces print the number inside literal braces. A null value converts to 0, and a
        /// number outside the short range makes Convert.ToInt16 throw instead of adding a failure.
        /// </summary>
        public static IRuleBuilderOptions<T, TElement> CustomGreaterThanOrEqualTo<T, TElement> (
            this IRuleBuilder<T, TElement> ruleBuilder, short value) {

            return ruleBuilder.Must(x => Convert.ToInt16(x) >= value)
                   .WithMessage($"The field must be greater than or equal to {{{value}}}");
            
        }
        


        /// <summary>
        /// Mirror of the check above using &lt;=; the same short conversion, null and range
        /// behaviour apply.
        /// </summary>
        public static IRuleBuilderOptions<T, TElement> CustomLessThanOrEqualTo<T,TElement>(this IRuleBuilder<T, TElement> ruleBuilder,short value ) {


            return ruleBuilder.Must(x => Convert.ToInt16(x) <= value)
                   .WithMessage($"The field must be less than or equal to {{{value}}}");
            
        }

        /// <summary>
        /// Each bound is optional, and a null bound is not checked. The min test runs first and the
        /// max test only in the else branch, so at most one failure is added. With min 2 and max 5,
        /// a three-item list passes, and a seven-item list fails with "List should not have more
        /// than {5} items. It contains {7} item(s)".
        /// </summary>
        public static IRuleBuilderOptionsConditions<T, IList<TElement>> ListMustContainNumberOfItems<T, TElement>(
    this IRuleBuilder<T, IList<TElement>> ruleBuilder, int? min = null, int? max = null) {
            return ruleBuilder.Custom((list, context) => {
                if(min.HasValue && list.Count < min.Value) {
                    context.AddFailure($"List must contain at least {{{min}}} items. It contains {{{list.Count}}} item(s)");
                }
                else if(max.HasValue && list.Count > max.Value) {
                    context.AddFailure($"List should not have more than {{{max}}} items. It contains {{{list.Count}}} item(s)");
                }
            });
        }

        
        /// <summary>
        /// Accepts only digits, with an optional leading plus and optional parentheses; spaces and
        /// hyphens fail. The four digit groups need at least 1+1+3+5 digits, so ten is the shortest
        /// match: "0501234567" passes and "050-1234567" does not.
        /// </summary>
        public static IRuleBuilderOptions<T, string> IsPhoneNumber<T>(this IRuleBuilder<T, string> rule) => rule.Matches(@"^\+?\d{1,4}\(?\d{1,4}\)?\d{3,15}\d{5,9}$").WithMessage("Invalid phone number");

        /// <summary>
        /// Zero is reported as missing and a negative number as invalid, each with its own message;
        /// any positive int passes.
        /// </summary>
        public static IRuleBuilderOptions<T, int> IsIdentity<T>(this IRuleBuilder<T, int> ruleBuilder)
        {
            return (IRuleBuilderOptions<T, int>)ruleBuilder.Custom((value, context) =>
            {
                if (value == 0)
                {
                    context.AddFailure("Value is required.");
                }
                else if (value < 0)
                {
                    context.AddFailure("Invalid Id value, Id must be a non-zero positive integer");
                }
            });
        }
    }
}
