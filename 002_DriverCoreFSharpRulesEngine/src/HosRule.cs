/*
 * HosRule is a tagged union of four cases, each a nested subclass holding one SimpleCounter, with
 * an integer tag from 0 to 3 that tells the cases apart. Callers build values through the New…
 * factory methods and test them with the Is… properties or Tag. Equality, hashing and ordering all
 * check the tag first and then hand the payload to the counter's own comparer-aware methods. The
 * small nested classes r, s, u and w are the debugger views named on the case classes, and each
 * exposes that case's counter as Item.
 */
using System;
using System.Collections.Generic;

namespace Driver.Core.FSharp.RulesEngine {
  #pragma warning disable
  using Microsoft.FSharp.Core;
  
  
  /// <summary>
  /// The SumType mapping lets F# code treat this class as a union. Every value is one of the nested
  /// case classes, and which one is recorded in _tag rather than found by a type check.
  /// </summary>
  [Serializable()]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class HosRule : System.IEquatable<HosRule>, System.Collections.IStructuralEquatable, System.IComparable<HosRule>, System.IComparable, System.Collections.IStructuralComparable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [System.Diagnostics.DebuggerNonUserCode()]
    internal HosRule(int _tag) {
      this._tag = _tag;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static HosRule NewContinuousDriving(SimpleCounter item) {
      return new HosRule.ContinuousDriving(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode()]
    public bool IsContinuousDriving {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        // Each Is… property compares the stored tag, so it answers without a type test or cast.
        return _tag == 0;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static HosRule NewCumulativeDay(SimpleCounter item) {
      return new HosRule.CumulativeDay(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode()]
    public bool IsCumulativeDay {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return _tag == 1;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static HosRule NewWorkDay(SimpleCounter item) {
      return new HosRule.WorkDay(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode()]
    public bool IsWorkDay {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return _tag == 2;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static HosRule NewWorkWeek(SimpleCounter item) {
      return new HosRule.WorkWeek(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode()]
    public bool IsWorkWeek {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return _tag == 3;
      }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode()]
    public int Tag {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return _tag;
      }
    }

    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal object __DebugDisplay() {
      // Used by the DebuggerDisplay attributes to show a value in the debugger, formatted through
      // F# structured printing of the whole union.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<HosRule, string>>(new PrintfFormat<FSharpFunc<HosRule, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString() {
      // Formats through the F# "%+A" structured printer, so the text shows the case name and its
      // counter.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<HosRule, string>>(new PrintfFormat<FSharpFunc<HosRule, string>, Unit, string, string, HosRule>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders by case first and only then by counter. For example, any WorkDay (tag 2) sorts after
    /// any ContinuousDriving (tag 0) whatever their counters, since 2 - 0 = 2 is returned at once.
    /// </summary>
    public int CompareTo(HosRule obj) {
      if (this == null) 
        return obj == null ? 0 : -1;
      else if (obj == null) 
        return 1;
      else {
        int c = this._tag - obj._tag;
        // With equal tags, the comparison goes on to the comparer-aware overload using F#'s
        // generic comparer.
        return c == 0 ?
                 this.CompareTo(obj, LanguagePrimitives.GenericComparer) : c;
      }
    }

    public int CompareTo(object obj) {
      // A direct cast, so passing an object that isn't a HosRule throws InvalidCastException, not
      // a sort result. A null argument goes on to the null handling in the typed overload.
      return this.CompareTo((HosRule)obj);
    }

    /// <summary>
    /// Structural comparison with a caller-supplied comparer, which is passed down unchanged to the
    /// counter's CompareTo.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      HosRule oth = (HosRule)obj;
      if (this == null) 
        return obj == null ? 0 : -1;
      else if ((HosRule)obj == null) 
        return 1;
      else {
        int c = this._tag - oth._tag;
        if (c != 0)
          return c;
        else {
          HosRule _this = this;
          // Tags are equal here, so both sides are the same case class and the casts in each
          // branch hold.
          switch (Tag) {
            case 0:
              {
                HosRule.ContinuousDriving thisCase = (HosRule.ContinuousDriving) _this;
                HosRule.ContinuousDriving otherCase = (HosRule.ContinuousDriving) oth;
                return thisCase.item.CompareTo((object) otherCase.item, comp);
              }
            case 1:
            {
              HosRule.CumulativeDay thisCase = (HosRule.CumulativeDay) _this;
              HosRule.CumulativeDay otherCase = (HosRule.CumulativeDay) oth;
              return thisCase.item.CompareTo((object) otherCase.item, comp);
            }
            case 2:
            {
              HosRule.WorkDay thisCase = (HosRule.WorkDay) _this;
              HosRule.WorkDay otherCase = (HosRule.WorkDay) oth;
              return thisCase.item.CompareTo((object) otherCase.item, comp);
            }
            case 3:
            {
              HosRule.WorkWeek thisCase = (HosRule.WorkWeek) _this;
              HosRule.WorkWeek otherCase = (HosRule.WorkWeek) oth;
              return thisCase.item.CompareTo((object) otherCase.item, comp);
            }
            default:
              // Reached only if a tag outside 0 to 3 was stored.
              throw new System.Exception("unreachable");
          }
        }
      }
    }

    /// <summary>
    /// Mixes the tag into the counter's hash so equal counters under different cases hash
    /// differently.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      HosRule _this = this;
      if (_this == null) 
        return 0;
      else {
        int h;
        switch (Tag) {
          case 0:
          {
            HosRule.ContinuousDriving thisCase = (HosRule.ContinuousDriving) _this;
            h = 0;
            h = 0;
            // Worked: for tag 1, (1 << 6) + (1 >> 2) = 64, so h = -1640531527 + counterHash + 64.
            // Tag 2 adds 128, tag 3 adds 192, and tag 0 adds nothing.
            h = -1640531527 + (thisCase.item.GetHashCode(comp) + ((h <<  6) + (h >>  2)));
            return h;
          }
          case 1:
          {
            HosRule.CumulativeDay thisCase = (HosRule.CumulativeDay) _this;
            h = 1;
            h = -1640531527 + (thisCase.item.GetHashCode(comp) + ((h <<  6) + (h >>  2)));
            return h;
          }
          case 2:
          {
            HosRule.WorkDay thisCase = (HosRule.WorkDay) _this;
            h = 2;
            h = -1640531527 + (thisCase.item.GetHashCode(comp) + ((h <<  6) + (h >>  2)));
            return h;
          }
          case 3:
          {
            HosRule.WorkWeek thisCase = (HosRule.WorkWeek) _this;
            h = 3;
            h = -1640531527 + (thisCase.item.GetHashCode(comp) + ((h <<  6) + (h >>  2)));
            return h;
          }
          default:
            throw new System.Exception("unreachable");
        }
      }
    }

    public sealed override int GetHashCode() {
      // Must agree with Equals(HosRule): the generic equality comparer here should treat as equal
      // the same counters that the counter's Equals does.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality with a caller-supplied comparer. The as cast makes any non-HosRule
    /// argument, null included, return false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      HosRule _this = this;
      HosRule other = obj as HosRule;
      if (_this == null) 
        return (object) obj == null;
      else if (!ReferenceEquals(null, other)) {
        // Values of different cases are never equal, even if their counters are.
        int c = this._tag.CompareTo(other._tag);
        if (c != 0)
          return false;
        else {
          HosRule _this2 = this;
          switch (Tag) {
            case 0:
            {
              HosRule.ContinuousDriving thisCase = (HosRule.ContinuousDriving) _this2;
              HosRule.ContinuousDriving otherCase = (HosRule.ContinuousDriving) other;
              return thisCase.item.Equals((object) otherCase.item, comp);
            }
            case 1:
            {
              HosRule.CumulativeDay thisCase = (HosRule.CumulativeDay) _this2;
              HosRule.CumulativeDay otherCase = (HosRule.CumulativeDay) other;
              return thisCase.item.Equals((object) otherCase.item, comp);
            }
            case 2:
            {
              HosRule.WorkDay thisCase = (HosRule.WorkDay) _this2;
              HosRule.WorkDay otherCase = (HosRule.WorkDay) other;
              return thisCase.item.Equals((object) otherCase.item, comp);
            }
            case 3:
            {
              HosRule.WorkWeek thisCase = (HosRule.WorkWeek) _this2;
              HosRule.WorkWeek otherCase = (HosRule.WorkWeek) other;
              return thisCase.item.Equals((object) otherCase.item, comp);
            }
            default:
              throw new System.Exception("unreachable");
          }
        }
      } 
      else 
        return false;
    }

    /// <summary>
    /// Typed equality: false for null or a different tag, otherwise the counters' own Equals
    /// decides.
    /// </summary>
    public bool Equals(HosRule obj) {
      if (this == null) 
        return obj == null;
      else if (obj != null) {
        int tag1 = _tag;
        int tag2 = obj._tag;
        if (tag1 == tag2) {
          switch (Tag) {
            case 0:
              // The tags match, so both casts name the same case class.
              return ((HosRule.ContinuousDriving) this).item.Equals(((HosRule.ContinuousDriving) obj).item);
            case 1:
              return ((HosRule.CumulativeDay) this).item.Equals(((HosRule.CumulativeDay) obj).item);
            case 2:
              return ((HosRule.WorkDay) this).item.Equals(((HosRule.WorkDay) obj).item);
            case 3:
              return ((HosRule.WorkWeek) this).item.Equals(((HosRule.WorkWeek) obj).item);
            default:
              throw new System.Exception("unreachable");
          }
        } else 
          return false;
      } 
      else 
        return false;
    }

    public sealed override bool Equals(object obj) {
      HosRule _objTemp = obj as HosRule;
      // Non-HosRule or null arguments give false before the typed Equals is reached.
      return !ReferenceEquals(_objTemp, null) && Equals(_objTemp);
    }
    
    /// <summary>
    /// One case class per tag. Each passes its fixed tag to the base constructor and keeps the
    /// counter in a readonly field, so a value never changes case or payload after it is built.
    /// </summary>
    [Serializable()]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(HosRule.r))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ContinuousDriving : HosRule {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly SimpleCounter item;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal ContinuousDriving(SimpleCounter item) : base(0) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this.item;
        }
      }
    }

    [Serializable()]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(HosRule.s))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class CumulativeDay : HosRule {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly SimpleCounter item;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal CumulativeDay(SimpleCounter item) : base(1) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this.item;
        }
      }
    }

    [Serializable()]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(HosRule.u))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WorkDay : HosRule {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly SimpleCounter item;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal WorkDay(SimpleCounter item) : base(2) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this.item;
        }
      }
    }
    
    [Serializable()]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(HosRule.w))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WorkWeek : HosRule {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly SimpleCounter item;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal WorkWeek(SimpleCounter item) : base(3) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for ContinuousDriving, named by its DebuggerTypeProxy attribute. It wraps the
    /// case and shows only its counter as Item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class r {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal HosRule.ContinuousDriving _obj;

      [System.Diagnostics.DebuggerNonUserCode()]
      public r(HosRule.ContinuousDriving obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this._obj.item;
        }
      }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    internal class s {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal HosRule.CumulativeDay _obj;

      [System.Diagnostics.DebuggerNonUserCode()]
      public s(HosRule.CumulativeDay obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this._obj.item;
        }
      }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal class u {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal HosRule.WorkDay _obj;

      [System.Diagnostics.DebuggerNonUserCode()]
      public u(HosRule.WorkDay obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this._obj.item;
        }
      }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal class w {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal HosRule.WorkWeek _obj;

      [System.Diagnostics.DebuggerNonUserCode()]
      public w(HosRule.WorkWeek obj) {
        this._obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [System.Diagnostics.DebuggerNonUserCode()]
      public SimpleCounter Item {
        [System.Diagnostics.DebuggerNonUserCode()]
        get {
          return this._obj.item;
        }
      }
    }
  }
}
