/*
 * Models a choice between exactly two speeds, Fast and Slow, as a sealed class whose cases are
 * told apart by an integer tag, 0 for Fast and 1 for Slow. Each case has one cached instance that
 * the public static properties return. Equality, hashing and ordering all reduce to the tag alone,
 * so two instances with the same tag behave as equal. Fast always orders before Slow. Text output
 * is produced through F# printf-style formatting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core.Location
{
#pragma warning disable 1591

  [Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public sealed class PrimingSpeed : System.IEquatable<PrimingSpeed>, System.Collections.IStructuralEquatable, System.IComparable<PrimingSpeed>, System.IComparable, System.Collections.IStructuralComparable
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal PrimingSpeed(int _tag) { this._tag = _tag; }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly PrimingSpeed _unique_Fast = new PrimingSpeed(0);
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly PrimingSpeed _unique_Slow = new PrimingSpeed(1);
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public static PrimingSpeed Fast { [CompilationMapping(SourceConstructFlags.UnionCase, 0)]get { return _unique_Fast; } }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode()]
    public Boolean IsFast { [System.Diagnostics.DebuggerNonUserCode] get { return this.Tag == 0; } }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public static PrimingSpeed Slow { [CompilationMapping(SourceConstructFlags.UnionCase, 1)]get { return _unique_Slow; } }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Boolean IsSlow { [System.Diagnostics.DebuggerNonUserCode] get { return this.Tag == 1; } }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public int Tag { [System.Diagnostics.DebuggerNonUserCode]get { return _tag; } }
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PrimingSpeed, string>, Unit, string, string, string>("%+0.8A")).Invoke(this); }
    public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PrimingSpeed, string>, Unit, string, string, PrimingSpeed>("%+A")).Invoke(this); }
    /// <summary>
    /// A null argument sorts below any instance (returns 1). Otherwise the tag difference gives the
    /// order, e.g. Fast.CompareTo(Slow) = 0 - 1 = -1.
    /// </summary>
    public int CompareTo(PrimingSpeed obj) { if ((object)this == obj) return 0; if ((object)obj == null) return 1; return _tag - obj._tag; }
    /// <summary>
    /// The cast throws for an object that is not a PrimingSpeed, while null passes through to the
    /// null rule above.
    /// </summary>
    public int CompareTo(object obj) { return CompareTo((PrimingSpeed)obj); }
    /// <summary>
    /// The supplied comparer is not consulted; ordering is the same tag rule as the typed overload.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) { var objTemp = (PrimingSpeed)obj; if ((object)this == objTemp) return 0; if ((object)objTemp == null) return 1; return _tag - objTemp._tag; }
    /// <summary>
    /// Objects of another type yield false rather than throwing; the comparer argument is unused.
    /// </summary>
    public Boolean Equals(object obj, System.Collections.IEqualityComparer comp) { if ((object)this == obj) return true; var tmp = obj as PrimingSpeed; if ((object)tmp == null) return false; return _tag == tmp._tag; }
    /// <summary>
    /// The hash is the tag itself (Fast 0, Slow 1), which stays consistent with tag-based equality.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) { if ((object)this == null) return 0; return _tag; }
    public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
    public Boolean Equals(PrimingSpeed obj) { if ((object)this == obj) return true; if ((object)obj == null) return false; return _tag == obj._tag; }
    /// <summary>
    /// The as-cast turns foreign types into null, which the typed overload treats as unequal.
    /// </summary>
    public sealed override Boolean Equals(Object obj) { return Equals(obj as PrimingSpeed); }
  }

#pragma warning restore 1591
}
