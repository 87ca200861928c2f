/*
 * Defines three closed sets of named cases for the duty rules engine: Activity with four cases,
 * DutyStatus with two and ViolationKind with three. Each type is an F# union whose cases carry no
 * data. Every case is therefore a single shared instance held in a static field and told apart
 * only by its integer tag. Equality, hashing and ordering all work on that tag alone, so cases
 * sort in declaration order, and two values with the same tag are equal even when they are
 * different objects. Text output goes through F# structured formatting.
 */
namespace Driver.Core.FSharp.RulesEngine
{
  using System;
  using System.Collections.Generic;
  using Microsoft.FSharp.Core;

  /// <summary>
  /// The four cases have tags 0 to 3, in the order RestToWork, WorkToRest, RestToNow, WorkToNow.
  /// CompareTo sorts by these numbers, so inserting or reordering cases changes every comparison
  /// result that depends on them.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  public sealed class Activity : global::System.IEquatable<Activity>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Activity>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The case number is set once in the constructor. It is the only per-instance state and drives
    /// Tag, every IsX test, equality, hashing and ordering.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// There is one shared instance per case, created when the type is first initialised. The
    /// static case properties return these, so ordinary callers never allocate an Activity.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Activity _unique_RestToWork = new Activity(0);

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Activity _unique_WorkToRest = new Activity(1);

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Activity _unique_RestToNow = new Activity(2);

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Activity _unique_WorkToNow = new Activity(3);

    /// <summary>
    /// The constructor is internal, so code outside this assembly can reach only the four shared
    /// instances. The tag is stored as given, with no range check.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal Activity(int _tag)
    {
      this._tag = _tag;
    }

    /// <summary>
    /// Each case property returns the same cached object on every call, so two reads of RestToWork
    /// are also reference-equal. Equals does not rely on this; it compares tags.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Activity RestToWork
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      get
      {
        return _unique_RestToWork;
      }
    }

    /// <summary>
    /// True only when Tag is 0, which is the value of Tags.RestToWork.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRestToWork
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 0;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Activity WorkToRest
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      get
      {
        return _unique_WorkToRest;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsWorkToRest
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Activity RestToNow
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      get
      {
        return _unique_RestToNow;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRestToNow
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 2;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Activity WorkToNow
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
      get
      {
        return _unique_WorkToNow;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsWorkToNow
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 3;
      }
    }

    /// <summary>
    /// Exposes the case number so callers can switch on it against the Tags constants instead of
    /// chaining IsX tests.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this._tag;
      }
    }

    /// <summary>
    /// The case numbers as constants, for comparing with Tag.
    /// </summary>
    public static class Tags
    {
      /// <summary>
      /// These constants must stay equal to the numbers passed to the constructors of the static
      /// fields above, or a switch on Tag will pick the wrong case.
      /// </summary>
      public const int RestToWork = 0;
      public const int WorkToRest = 1;
      public const int RestToNow = 2;
      public const int WorkToNow = 3;
    }

    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
      // Used by the DebuggerDisplay attribute on the class. It formats the value with F#
      // structured printing, so the debugger shows the case name, for example RestToNow.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Activity, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Activity, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Uses F# %A structured formatting, which for a case without data yields its name, for
      // example WorkToRest. A new format object is built on each call.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Activity, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Activity, string>, global::Microsoft.FSharp.Core.Unit, string, string, Activity>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by tag difference. RestToNow (2) against WorkToRest (1) gives 2 - 1 = 1, so RestToNow
    /// sorts later, and equal tags give 0. A null argument sorts before any case, so the result is
    /// 1. Tags range from 0 to 3, so the subtraction cannot overflow.
    /// </summary>
    public int CompareTo(Activity obj)
    {
      if (this == null)
      {
        if (obj != null)
          return -1;
        else
          return 0;
      }
      else
      {
        int tag1 = this._tag;

        if (obj == null)
          return 1;
        else
        {
          int tag2 = obj._tag;

          return tag1 == tag2 ? 0 : tag1 - tag2;
        }
      }
    }

    public int CompareTo(object obj)
    {
      // The cast throws InvalidCastException when obj is not an Activity. A null obj passes the
      // cast and, through the typed overload, yields 1.
      return this.CompareTo((Activity)obj);
    }

    /// <summary>
    /// This is the structural comparison used by F# generic comparison. The IComparer argument is
    /// never consulted because a case has no fields, so the result always matches the typed
    /// CompareTo.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      Activity activity = (Activity)obj;
      if (this == null)
      {
        if ((Activity)obj != null)
          return -1;
        else
          return 0;
      }
      else
      {
        int tag1 = this._tag;

        if ((Activity)obj == null)
          return 1;
        else
        {
          int tag2 = activity._tag;

          return tag1 == tag2 ? 0 : tag1 - tag2;
        }
      }
    }

    /// <summary>
    /// The hash is the tag itself, so WorkToNow hashes to 3 and values that Equals treats as equal
    /// always hash alike. The comparer argument is ignored.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      else
        return this._tag;
    }

    public sealed override int GetHashCode()
    {
      // Passes F#'s generic equality comparer to the structural overload, so both hashing paths
      // give the same number.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// An object that is not an Activity, including null, becomes null through the as cast and then
    /// compares unequal to this instance.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      var objTyped = obj as Activity;

      if (this == null)
        return objTyped == null;
      else if (objTyped == null)
       return false;
      else
      {
        int tag1 = this._tag;
        int tag2 = objTyped._tag;

        return tag1 == tag2;
      }

    }

    /// <summary>
    /// Equality is by tag, not by reference, so an Activity built inside this assembly with tag 1
    /// equals WorkToRest.
    /// </summary>
    public bool Equals(Activity obj)
    {
      if (this == null)
        return obj == null;
      else if (obj == null)
        return false;
      else
      {
        int tag1 = this._tag;
        int tag2 = obj._tag;

        return tag1 == tag2;
      }

    }

    /// <summary>
    /// Returns false for null or for an object of another type before reaching the typed Equals.
    /// The null test here is a reference check, since the type defines no == operator.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var objTyped = obj as Activity;
      return objTyped != null && this.Equals(objTyped);
    }
  }

  /// <summary>
  /// Two cases: Work with tag 0 and Rest with tag 1, so Work always sorts before Rest. Equality,
  /// hashing and ordering use the tag exactly as in Activity.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  public sealed class DutyStatus : global::System.IEquatable<DutyStatus>, global::System.Collections.IStructuralEquatable, global::System.IComparable<DutyStatus>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The only instance field: 0 means Work and 1 means Rest.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The two shared case objects, returned by the Work and Rest properties on every read.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly DutyStatus _unique_Work = new DutyStatus(0);

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly DutyStatus _unique_Rest = new DutyStatus(1);

    /// <summary>
    /// Internal, so other assemblies cannot make a DutyStatus beyond the two shared instances.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal DutyStatus(int _tag)
    {
      this._tag = _tag;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static DutyStatus Work
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      get
      {
        return _unique_Work;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsWork
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        // True only for tag 0. Since there are two cases, a non-null value that is not Work is
        // Rest.
        return this.Tag == 0;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static DutyStatus Rest
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      get
      {
        return _unique_Rest;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsRest
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 1;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this._tag;
      }
    }

    /// <summary>
    /// The case numbers as constants, for comparing with Tag.
    /// </summary>
    public static class Tags
    {
      /// <summary>
      /// Must match the tags given to _unique_Work and _unique_Rest, since callers compare these
      /// constants with Tag.
      /// </summary>
      public const int Work = 0;
      public const int Rest = 1;
    }

    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DutyStatus, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<DutyStatus, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Renders the value as Work or Rest through F# %A formatting.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DutyStatus, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<DutyStatus, string>, global::Microsoft.FSharp.Core.Unit, string, string, DutyStatus>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Rest against Work gives 1 - 0 = 1, and Work against Rest gives -1. A null argument gives 1,
    /// so null sorts before both cases.
    /// </summary>
    public int CompareTo(DutyStatus obj)
    {
      if (this == null)
      {
        if (obj != null)
          return -1;
        else
          return 0;
      }
      else
      {
        int tag1 = this._tag;

        if (obj == null)
          return 1;
        else
        {
          int tag2 = obj._tag;

          return tag1 == tag2 ? 0 : tag1 - tag2;
        }
      }
    }

    public int CompareTo(object obj)
    {
      // A non-DutyStatus argument makes the cast throw InvalidCastException, while null goes
      // through to the typed overload.
      return this.CompareTo((DutyStatus)obj);
    }

    /// <summary>
    /// obj is cast once into dutyStatus, and its tag is read from that variable after the null
    /// checks. The comparer is not used.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      DutyStatus dutyStatus = (DutyStatus)obj;
      if (this == null)
      {
        if ((DutyStatus)obj != null)
          return -1;
        else
          return 0;
      }
      else
      {
        int tag1 = this._tag;

        if ((DutyStatus)obj == null)
          return 1;
        else
        {
          int tag2 = dutyStatus._tag;

          return tag1 == tag2 ? 0 : tag1 - tag2;
        }
      }
    }

    /// <summary>
    /// Work hashes to 0 and Rest to 1, so a hash set can hold at most two distinct keys of this
    /// type.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      else
        return this._tag;
    }

    public sealed override int GetHashCode()
    {
      // Routes through the structural overload so that both hashing paths agree.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Values of other types, and null, fail the as cast and return false.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      var objTyped = obj as DutyStatus;

      if (this == null)
        return objTyped == null;
      else if (objTyped == null)
        return false;
      else
      {
        int tag1 = this._tag;
        int tag2 = objTyped._tag;

        return tag1 == tag2;
      }

    }

    /// <summary>
    /// Two DutyStatus values are equal exactly when their tags match, whichever objects they are.
    /// </summary>
    public bool Equals(DutyStatus obj)
    {
      if (this == null)
        return obj == null;
      else if (obj == null)
        return false;
      else
      {
        int tag1 = this._tag;
        int tag2 = obj._tag;

        return tag1 == tag2;
      }

    }

    public sealed override bool Equals(object obj)
    {
      // The type test comes first, so a boxed value of another type never reaches the typed
      // Equals.
      var objTyped = obj as DutyStatus;
      return objTyped != null && this.Equals(objTyped);
    }
  }

  /// <summary>
  /// Three cases: InsufficentRest (0), RestOverdue (1) and OverWork (2). The same tag-based
  /// equality, hashing and ordering apply here, so OverWork sorts last.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  public sealed class ViolationKind : global::System.IEquatable<ViolationKind>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ViolationKind>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Holds 0, 1 or 2 for the three cases. Every comparison and hash is computed from this field.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Each case object is built once. The name InsufficentRest is used as written in every member
    /// that refers to this case.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ViolationKind _unique_InsufficentRest = new ViolationKind(0);

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ViolationKind _unique_RestOverdue = new ViolationKind(1);

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ViolationKind _unique_OverWork = new ViolationKind(2);

    /// <summary>
    /// Internal construction limits outside code to the three instances exposed by the static
    /// properties.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ViolationKind(int _tag)
    {
      this._tag = _tag;
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static ViolationKind InsufficentRest
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      get
      {
        return _unique_InsufficentRest;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsInsufficentRest
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        // True only for tag 0, the InsufficentRest case.
        return this.Tag == 0;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static ViolationKind RestOverdue
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      get
      {
        return _unique_RestOverdue;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRestOverdue
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 1;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static ViolationKind OverWork
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      get
      {
        return _unique_OverWork;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsOverWork
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        // True only for tag 2, the last case in sort order.
        return this.Tag == 2;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this._tag;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    internal object __DebugDisplay()
    {
      // Gives the debugger display for ViolationKind values, printing the case name through F#
      // formatting.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ViolationKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ViolationKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Prints the case name through F# %A formatting, for example RestOverdue.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ViolationKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ViolationKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, ViolationKind>("%+A")).Invoke(this);
    }

    /// <summary>
    /// OverWork against InsufficentRest gives 2 - 0 = 2, a positive result, so OverWork sorts
    /// later. Callers should rely only on the sign, since the size of the result varies with the
    /// tag gap.
    /// </summary>
    public int CompareTo(ViolationKind obj)
    {
      if (this == null)
      {
        if (obj != null)
          return -1;
        else
          return 0;
      }
      else
      {
        int tag1 = this._tag;

        if (obj == null)
          return 1;
        else
        {
          int tag2 = obj._tag;

          return tag1 == tag2 ? 0 : tag1 - tag2;
        }
      }
    }

    public int CompareTo(object obj)
    {
      // An argument of another type makes this cast throw InvalidCastException, not return a
      // comparison result.
      return this.CompareTo((ViolationKind)obj);
    }

    /// <summary>
    /// Gives the same ordering as the typed CompareTo; the IComparer parameter plays no part.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      ViolationKind violationKind = (ViolationKind)obj;
      if (this == null)
      {
        if ((ViolationKind)obj != null)
          return -1;
        else
          return 0;
      }
      else
      {
        int tag1 = this._tag;

        if ((ViolationKind)obj == null)
          return 1;
        else
        {
          int tag2 = violationKind._tag;

          return tag1 == tag2 ? 0 : tag1 - tag2;
        }
      }
    }

    /// <summary>
    /// The hash equals the tag, so RestOverdue hashes to 1 whichever comparer is passed.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      else
        return this._tag;
    }

    public sealed override int GetHashCode()
    {
      // Uses F#'s generic equality comparer, which the structural overload then ignores.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Anything that is not a ViolationKind, including null, is unequal.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      var objTyped = obj as ViolationKind;

      if (this == null)
        return objTyped == null;
      else if (objTyped == null)
       return false;
      else
      {
        int tag1 = this._tag;
        int tag2 = objTyped._tag;

        return tag1 == tag2;
      }

    }

    /// <summary>
    /// Compares tags only, so the result never depends on object identity.
    /// </summary>
    public bool Equals(ViolationKind obj)
    {
      if (this == null)
        return obj == null;
      else if (obj == null)
        return false;
      else
      {
        int tag1 = this._tag;
        int tag2 = obj._tag;

        return tag1 == tag2;
      }

    }

    public sealed override bool Equals(object obj)
    {
      // Filters out null and other types before the typed comparison, so this overload never
      // throws.
      var objTyped = obj as ViolationKind;
      return objTyped != null && this.Equals(objTyped);
    }
  }}
