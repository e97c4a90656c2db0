/*
 * Wraps a tree depth as an owned short value object that must be at least 1. Create returns an
 * Error, the explicit cast turns a failure into InvalidCastException, and Of throws through the
 * library instead.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects
{
    [Owned]
    public class TreeItemLevel : ValueObject
    {
        private TreeItemLevel() { }

        private TreeItemLevel(short value)
        {
            Value = value;
        }

        public short Value { get; private set; }

        public static TreeItemLevel Of(short value)
        {
            // Unlike the cast, this reads Value of a failed Result, so an invalid level throws the
            // library's exception rather than InvalidCastException.
            return Create(value).Value;
        }

        public static implicit operator short(TreeItemLevel value)
        {
            return value.Value;
        }

        public static implicit operator short?(TreeItemLevel value)
        {
            // A null level becomes a null short? instead of throwing.
            if (value == null)
                return default;

            return value.Value;
        }

        public static explicit operator TreeItemLevel(short value)
        {
            var result = Create(value);

            if (result.IsFailure)
                throw new InvalidCastException(result.Error.Message);

            return result.Value;
        }

        /// <summary>
        /// Levels count from 1 at the top of the tree, as NestedSet node levels do; there is no
        /// upper bound.
        /// </summary>
        public static Result<TreeItemLevel, Error> Create(short value)
        {
            if (value < 1)
            {
                // The error names the field TreeLevelNumber, not the class name.
                return Error.ValueTooSmall("TreeLevelNumber", 1);
            }

            return new TreeItemLevel(value);
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
