/*
 * Describes a node's position in a nested-set tree: the left and right extents bracket all of its
 * descendants, and NodeLevel gives its depth. Create accepts only positive values with right above
 * left; the width and containment checks work purely on the extents.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class NestedSet : ValueObject
{
    /// <summary>
    /// Empty holds zeros, which Create would reject, so this field is the only way to get such a
    /// set.
    /// </summary>
    public static readonly NestedSet Empty = new NestedSet(0, 0, 0);

    private NestedSet()
    {
    }

    private NestedSet(
        int leftExtent,
        int rightExtent,
        int nodeLevel)
    {
        LeftExtent = leftExtent;
        RightExtent = rightExtent;
        NodeLevel = nodeLevel;
    }

    public int LeftExtent { get; private set; }
    public int RightExtent { get; private set; }
    public int NodeLevel { get; private set; }

    public int GetWidth()
    {
        return RightExtent - LeftExtent;
    }

    public bool Contains(NestedSet nestedSet)
    {
        // Strict on both sides, so a set does not contain itself; for (1,10) the set (2,3) is
        // inside but (1,3) is not.
        if (nestedSet.LeftExtent > LeftExtent && nestedSet.RightExtent < RightExtent)
            return true;
        return false;
    }

    public bool IsLastLevel()
    {
        // A width of 1, as in extents (4,5), leaves no room for child extents between them.
        return GetWidth() == 1;
    }

    public bool HasDescendants()
    {
        // A width above 1, e.g. (2,7), means extents remain between the bounds for descendants.
        return GetWidth() > 1;
    }

    public static Result<NestedSet, Error> Create(
        int leftExtent,
        int rightExtent,
        int nodeLevel)
    {
        if (!(leftExtent > 0 && rightExtent > 0) || !(nodeLevel > 0))
            return NestedSetValuesInvalid(nameof(NestedSet));

        if (!(rightExtent > leftExtent))
            return NestedSetValuesInvalid(nameof(NestedSet));

        return new NestedSet(leftExtent, rightExtent, nodeLevel);
    }

    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return LeftExtent;
        yield return RightExtent;
        yield return NodeLevel;
    }

    public static Error NestedSetValuesInvalid(string name)
    {
        return new Error(name, "Invalid nested sets, right extent should be greater than the left extent value.");
    }

    public override string ToString()
    {
        return $"Left extent: {LeftExtent} - Right extent: {RightExtent}, Level: {NodeLevel}";
    }
}
