/*
 * Shared comparison and hashing helpers for the location records: a double comparer with an F#
 * generic fallback, hash helpers, and a combiner that folds field hashes.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core.Location
{
  internal static class StructuralComparison
  {
    internal static int CompareDouble(IComparer comp, double x, double y)
    {
      if (x < y)
      {
        return -1;
      }
      if (x > y)
      {
        return 1;
      }
      if (x == y)
      {
        return 0;
      }
      // Reached only when no ordering or equality holds, which for doubles means at least one
      // operand is NaN.
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x, y);
    }

    internal static int HashDouble(IEqualityComparer comp, double value)
    {
      return LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, value);
    }

    internal static int HashString(string value)
    {
      return value != null ? value.GetHashCode() : 0;
    }

    internal static int Combine(int acc, int hash)
    {
      // Example: acc 4 and hash 10 give the constant plus 10 + 256 + 1. In an unchecked context
      // the sum wraps on overflow.
      return -1640531527 + (hash + ((acc << 6) + (acc >> 2)));
    }
  }
}
