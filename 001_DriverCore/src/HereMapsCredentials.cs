/*
 * Holds a pair of map-service credentials as an immutable value with structural equality, ordering
 * and hashing over both strings. Equality and comparison look at appId first and use appCode only
 * to break a tie. The hash folds in appCode before appId. Both equality paths use ordinal string
 * equality, so they agree with the ordinal ordering.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
  [Serializable]
  public sealed class HereMapsCredentials : IEquatable<HereMapsCredentials>, IComparable<HereMapsCredentials>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string appId;

    public string AppId
    {
      get
      {
        return this.appId;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string appCode;

    public string AppCode
    {
      get
      {
        return this.appCode;
      }
    }

    /// <summary>
    /// Stores both values as given with no validation, so null or empty strings are accepted. The
    /// equality, comparison and hash members tolerate null fields.
    /// </summary>
    public HereMapsCredentials(string appId, string appCode)
    {
      this.appId = appId;
      this.appCode = appCode;
    }

    public override string ToString()
    {
      // Renders the object with the F# %+A structural formatter, so the output includes both field
      // values, appCode among them.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<HereMapsCredentials, string>>(new PrintfFormat<FSharpFunc<HereMapsCredentials, string>, Unit, string, string, HereMapsCredentials>("%+A")).Invoke(this);
    }

    public int CompareTo(HereMapsCredentials obj)
    {
      // A null argument sorts before this instance, so any instance compares greater than null.
      if (obj == null)
        return 1;
      // The ordinal comparison is culture-independent. For example, an appId of "abc" against
      // "abd" gives a negative result and appCode is never consulted.
      int num1 = string.CompareOrdinal(this.appId, obj.appId);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      return string.CompareOrdinal(this.appCode, obj.appCode);
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((HereMapsCredentials)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      HereMapsCredentials hereMapsCredentials = (HereMapsCredentials)obj;
      if (obj == null)
        return 1;
      int num = string.CompareOrdinal(this.appId, hereMapsCredentials.appId);
      if (num < 0)
        return num;
      if (num > 0)
        return num;
      return string.CompareOrdinal(this.appCode, hereMapsCredentials.appCode);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      // Starts from 0 and folds appCode, then appId, into the running value. Each step adds the
      // field hash and a fixed constant to the shifted running value. A null field contributes 0,
      // and the comparer argument is not consulted.
      int num = 0;
      string str = this.appCode;
      num = -1640531527 + ((str != null ? str.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
      string str1 = this.appId;
      num = -1640531527 + ((str1 != null ? str1.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
      return num;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      HereMapsCredentials hereMapsCredentials = obj as HereMapsCredentials;
      if (hereMapsCredentials == null)
        return false;
      if (!string.Equals(this.appId, hereMapsCredentials.appId))
        return false;
      return string.Equals(this.appCode, hereMapsCredentials.appCode);
    }

    public bool Equals(HereMapsCredentials obj)
    {
      if (obj == null)
        return false;
      if (!string.Equals(this.appId, obj.appId))
        return false;
      return string.Equals(this.appCode, obj.appCode);
    }

    public sealed override bool Equals(object obj)
    {
      HereMapsCredentials hereMapsCredentials = obj as HereMapsCredentials;
      if (hereMapsCredentials != null)
        return this.Equals(hereMapsCredentials);
      return false;
    }
  }
}
