/*
 * Represents a value that is exactly one of four cases: a plain string, or one value of one of
 * three payload types from the same namespace. The case is stored as an integer tag. Each case is
 * a nested subclass built only through the static New factories. Comparison, equality and hashing
 * first compare or mix in the tag, then hand off to the payload's own structural members. Match
 * and MatchVoid dispatch on the tag to one caller-supplied delegate per case, and two debugger
 * proxies let each case show only its payload.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Driver.Core.Location
{
  /// <summary>
  /// Abstract base of the four case subclasses. Because the constructor is internal, code outside
  /// the assembly cannot add cases. Inside this class the simple names LocationGPSOnly and the like
  /// refer to the nested subclasses, so the payload types have to be written with their full
  /// namespace.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType), Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class DeviceLocation : IEquatable<DeviceLocation>, IStructuralEquatable, IComparable<DeviceLocation>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number, 0 to 3, fixed at construction. Every switch in this class relies on it matching
    /// the runtime subclass, because each case downcasts `this` without checking.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Each nested case passes its own constant here (LocationManual 0 through
    /// LocationGPSGeocodedWithManual 3). Those constants must stay in step with the Is properties
    /// and every switch below.
    /// </summary>
    [DebuggerNonUserCode]
    internal DeviceLocation(int _tag)
    {
      this._tag = _tag;
    }

    /// <summary>
    /// Wraps the string without checking it, so a null string becomes a valid case-0 value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DeviceLocation NewLocationManual(string item)
    {
      return new DeviceLocation.LocationManual(item);
    }

    /// <summary>
    /// Tests the stored tag instead of the runtime type, so it agrees with the switches below.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLocationManual => this.Tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DeviceLocation NewLocationGPSOnly(Driver.Core.Location.LocationGPSOnly item)
    {
      return new DeviceLocation.LocationGPSOnly(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsLocationGPSOnly => this.Tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DeviceLocation NewLocationGPSGeocoded(Driver.Core.Location.LocationGPSGeocoded item)
    {
      return new DeviceLocation.LocationGPSGeocoded(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsLocationGPSGeocoded => this.Tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static DeviceLocation NewLocationGPSGeocodedWithManual(Driver.Core.Location.LocationGPSGeocodedWithManual item)
    {
      return new DeviceLocation.LocationGPSGeocodedWithManual(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLocationGPSGeocodedWithManual => this.Tag == 3;

    /// <summary>
    /// Public view of _tag. The switches read it, while the comparisons read the field directly.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag => this._tag;

    /// <summary>
    /// Text the debugger shows for this value, set by the DebuggerDisplay attribute. It is built
    /// with the FSharp.Core structured "%A" formatter, with the extra flags written in the format
    /// string.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DeviceLocation, string>>((PrintfFormat<FSharpFunc<DeviceLocation, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<DeviceLocation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats the whole value, case name and payload, with FSharp.Core's structured "%+A" printf
    /// format. Any output depends on that library's formatting of the payload types.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DeviceLocation, string>>((PrintfFormat<FSharpFunc<DeviceLocation, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<DeviceLocation, string>, Unit, string, string, DeviceLocation>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by case first and by payload second. A null receiver or argument sorts before any
    /// non-null value, and two nulls compare equal. Payloads use FSharp.Core's GenericComparer.
    /// </summary>
    public int CompareTo(DeviceLocation obj)
    {
      DeviceLocation deviceLocation1 = this;
      DeviceLocation deviceLocation2 = obj;
      if (deviceLocation1 != null)
      {
        if (deviceLocation2 != null)
        {
          int num1 = deviceLocation1._tag;
          int num2 = deviceLocation2._tag;
          // Different cases are ordered by the difference of their tags, so Manual < GPSOnly <
          // GPSGeocoded < GPSGeocodedWithManual. For example, Manual against GPSGeocodedWithManual
          // returns 0 - 3 = -3, so callers should test only the sign.
          if (num1 != num2)
            return num1 - num2;
          switch (this.Tag)
          {
            // Ordinal comparison works on UTF-16 code units with no culture rules. For example,
            // "B" sorts before "a" because 66 < 97, and a null string sorts before any non-null
            // one.
            case 0:
              LocationManual locationManual1 = (LocationManual) deviceLocation1;
              LocationManual locationManual2 = (LocationManual) deviceLocation2;
              return string.CompareOrdinal(locationManual1.item, locationManual2.item);
            case 1:
              LocationGPSOnly locationGpsOnly1 = (LocationGPSOnly) deviceLocation1;
              LocationGPSOnly locationGpsOnly2 = (LocationGPSOnly) deviceLocation2;
              // The three record cases delegate to the payload's CompareTo(object, IComparer) with
              // the generic comparer. This makes the result match the comparer overload below when
              // that overload is given the same comparer.
              IComparer comparer1 = (IComparer) LanguagePrimitives.GenericComparer;
              Driver.Core.Location.LocationGPSOnly obj1 = locationGpsOnly1.item;
              Driver.Core.Location.LocationGPSOnly other1 = locationGpsOnly2.item;
              return obj1.CompareTo((object) other1, comparer1);
            case 2:
              LocationGPSGeocoded gpsGeocoded1 = (LocationGPSGeocoded) deviceLocation1;
              LocationGPSGeocoded gpsGeocoded2 = (LocationGPSGeocoded) deviceLocation2;
              IComparer comparer2 = (IComparer) LanguagePrimitives.GenericComparer;
              Driver.Core.Location.LocationGPSGeocoded obj2 = gpsGeocoded1.item;
              Driver.Core.Location.LocationGPSGeocoded other2 = gpsGeocoded2.item;
              return obj2.CompareTo((object) other2, comparer2);
            case 3:
              LocationGPSGeocodedWithManual geocodedWithManual1 = (LocationGPSGeocodedWithManual) deviceLocation1;
              LocationGPSGeocodedWithManual geocodedWithManual2 = (LocationGPSGeocodedWithManual) deviceLocation2;
              IComparer comparer3 = (IComparer) LanguagePrimitives.GenericComparer;
              Driver.Core.Location.LocationGPSGeocodedWithManual geocodedWithManual = geocodedWithManual1.item;
              Driver.Core.Location.LocationGPSGeocodedWithManual other3 = geocodedWithManual2.item;
              return geocodedWithManual.CompareTo((object) other3, comparer3);
            default:
              throw new InvalidOperationException();
          }
        }
        else
          return 1;
      }
      else
        return obj == null ? 0 : -1;
    }

    /// <summary>
    /// Non-generic entry point. The direct cast means an argument that is not a DeviceLocation
    /// throws InvalidCastException, while null is accepted and sorts first.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((DeviceLocation) obj);
    }

    /// <summary>
    /// Same ordering as CompareTo(DeviceLocation), except the caller's comparer is passed to the
    /// payload. The string case still compares ordinally and ignores comp.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      DeviceLocation deviceLocation1 = this;
      DeviceLocation deviceLocation2 = (DeviceLocation) obj;
      if (deviceLocation1 != null)
      {
        if ((DeviceLocation) obj != null)
        {
          int num1 = deviceLocation1._tag;
          int num2 = deviceLocation2._tag;
          if (num1 != num2)
            return num1 - num2;
          switch (this.Tag)
          {
            case 0:
              LocationManual locationManual1 = (LocationManual) deviceLocation1;
              LocationManual locationManual2 = (LocationManual) deviceLocation2;
              return string.CompareOrdinal(locationManual1.item, locationManual2.item);
            case 1:
              LocationGPSOnly locationGpsOnly1 = (LocationGPSOnly) deviceLocation1;
              LocationGPSOnly locationGpsOnly2 = (LocationGPSOnly) deviceLocation2;
              Driver.Core.Location.LocationGPSOnly obj1 = locationGpsOnly1.item;
              Driver.Core.Location.LocationGPSOnly other1 = locationGpsOnly2.item;
              return obj1.CompareTo((object) other1, comp);
            case 2:
              LocationGPSGeocoded gpsGeocoded1 = (LocationGPSGeocoded) deviceLocation1;
              LocationGPSGeocoded gpsGeocoded2 = (LocationGPSGeocoded) deviceLocation2;
              Driver.Core.Location.LocationGPSGeocoded obj2 = gpsGeocoded1.item;
              Driver.Core.Location.LocationGPSGeocoded other2 = gpsGeocoded2.item;
              return obj2.CompareTo((object) other2, comp);
            case 3:
              LocationGPSGeocodedWithManual geocodedWithManual1 = (LocationGPSGeocodedWithManual) deviceLocation1;
              LocationGPSGeocodedWithManual geocodedWithManual2 = (LocationGPSGeocodedWithManual) deviceLocation2;
              Driver.Core.Location.LocationGPSGeocodedWithManual geocodedWithManual = geocodedWithManual1.item;
              Driver.Core.Location.LocationGPSGeocodedWithManual other3 = geocodedWithManual2.item;
              return geocodedWithManual.CompareTo((object) other3, comp);
          }
          throw new InvalidOperationException();
        }
        else
          return 1;
      }
      else
        return (DeviceLocation) obj == null ? 0 : -1;
    }

    /// <summary>
    /// Hash is a fixed constant plus the payload's hash plus a tag term (tag &lt;&lt; 6) + (tag
    /// &gt;&gt; 2). The tag term is 0, 64, 128 and 192 for tags 0 to 3, so equal payload hashes in
    /// different cases still spread apart.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      switch (this.Tag)
      {
          case 0:
            LocationManual locationManual = (LocationManual) this;
            // For the string case, a null string contributes 0, so LocationManual(null) hashes to
            // -1640531527 exactly. For a non-null string the hash comes from string.GetHashCode,
            // and comp is not used.
            return -1640531527 + ((locationManual.item == null ? 0 : locationManual.item.GetHashCode()) + ((0 << 6) + (0 >> 2)));
          case 1:
            LocationGPSOnly locationGpsOnly = (LocationGPSOnly) this;
            return -1640531527 + (locationGpsOnly.item.GetHashCode(comp) + ((1 << 6) + (1 >> 2)));
          case 2:
            LocationGPSGeocoded gpsGeocoded = (LocationGPSGeocoded) this;
            return -1640531527 + (gpsGeocoded.item.GetHashCode(comp) + ((2 << 6) + (2 >> 2)));
          case 3:
            LocationGPSGeocodedWithManual geocodedWithManual = (LocationGPSGeocodedWithManual) this;
            return -1640531527 + (geocodedWithManual.item.GetHashCode(comp) + ((3 << 6) + (3 >> 2)));
          default:
            throw new InvalidOperationException();
      }
    }

    /// <summary>
    /// Routes through the comparer overload with FSharp.Core's GenericEqualityComparer. This keeps
    /// the hash consistent with Equals(object, IEqualityComparer) when that method is given the
    /// same comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode((IEqualityComparer) LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality with a caller-supplied comparer. Values are equal only when the tags
    /// match and the payloads are equal under comp. The string case uses string.Equals, which is
    /// ordinal and treats two nulls as equal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      DeviceLocation deviceLocation1 = this;
      // `as` turns an argument of any other type into null, so such an argument gives false here
      // instead of throwing.
      DeviceLocation deviceLocation2 = obj as DeviceLocation;
      if (deviceLocation1 != null)
      {
        if (deviceLocation2 != null)
        {
          int num1 = deviceLocation1._tag;
          int num2 = deviceLocation2._tag;
          if (num1 != num2)
            return false;
          switch (this.Tag)
          {
            case 0:
              LocationManual locationManual1 = (LocationManual) deviceLocation1;
              LocationManual locationManual2 = (LocationManual) deviceLocation2;
              return string.Equals(locationManual1.item, locationManual2.item);
            case 1:
              LocationGPSOnly locationGpsOnly1 = (LocationGPSOnly) deviceLocation1;
              LocationGPSOnly locationGpsOnly2 = (LocationGPSOnly) deviceLocation2;
              Driver.Core.Location.LocationGPSOnly obj1 = locationGpsOnly1.item;
              Driver.Core.Location.LocationGPSOnly other1 = locationGpsOnly2.item;
              return obj1.Equals((object) other1, comp);
            case 2:
              LocationGPSGeocoded gpsGeocoded1 = (LocationGPSGeocoded) deviceLocation1;
              LocationGPSGeocoded gpsGeocoded2 = (LocationGPSGeocoded) deviceLocation2;
              Driver.Core.Location.LocationGPSGeocoded obj2 = gpsGeocoded1.item;
              Driver.Core.Location.LocationGPSGeocoded other2 = gpsGeocoded2.item;
              return obj2.Equals((object) other2, comp);
            case 3:
              LocationGPSGeocodedWithManual geocodedWithManual1 = (LocationGPSGeocodedWithManual) deviceLocation1;
              LocationGPSGeocodedWithManual geocodedWithManual2 = (LocationGPSGeocodedWithManual) deviceLocation2;
              Driver.Core.Location.LocationGPSGeocodedWithManual geocodedWithManual = geocodedWithManual1.item;
              Driver.Core.Location.LocationGPSGeocodedWithManual other3 = geocodedWithManual2.item;
              return geocodedWithManual.Equals((object) other3, comp);
            default:
              throw new InvalidOperationException();
          }
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Runs exactly one delegate, chosen by the tag, with that case's payload. Each delegate's Unit
    /// result is discarded. An unknown tag falls through without running anything and without
    /// throwing.
    /// </summary>
    public void Match(Func<string, Unit> locationManual, Func<Driver.Core.Location.LocationGPSOnly, Unit> locationGpsOnly, Func<Driver.Core.Location.LocationGPSGeocoded, Unit> locationGpsGeocoded, Action<Driver.Core.Location.LocationGPSGeocodedWithManual> locationGpsGeocodedWithManual)
    {
      switch (this.Tag)
      {
        case 0:
          LocationManual locationManual1 = (LocationManual) this;
          locationManual.Invoke(locationManual1.item);
          break;
        case 1:
          LocationGPSOnly locationGpsOnly1 = (LocationGPSOnly) this;
          locationGpsOnly.Invoke(locationGpsOnly1.item);
          break;
        case 2:
          LocationGPSGeocoded gpsGeocoded = (LocationGPSGeocoded) this;
          locationGpsGeocoded.Invoke(gpsGeocoded.item);
          break;
        case 3:
          LocationGPSGeocodedWithManual geocodedWithManual = (LocationGPSGeocodedWithManual) this;
          locationGpsGeocodedWithManual.Invoke(geocodedWithManual.item);
          break;
      }
    }

    /// <summary>
    /// Same dispatch as Match, but every case takes a plain Action, so callers need no FSharp.Core
    /// Unit.
    /// </summary>
    public void MatchVoid(Action<string> locationManual, Action<Driver.Core.Location.LocationGPSOnly> locationGpsOnly, Action<Driver.Core.Location.LocationGPSGeocoded> locationGpsGeocoded, Action<Driver.Core.Location.LocationGPSGeocodedWithManual> locationGpsGeocodedWithManual)
    {
      switch (this.Tag)
      {
        case 0:
          LocationManual locationManual1 = (LocationManual) this;
          locationManual(locationManual1.item);
          break;
        case 1:
          LocationGPSOnly locationGpsOnly1 = (LocationGPSOnly) this;
          locationGpsOnly(locationGpsOnly1.item);
          break;
        case 2:
          LocationGPSGeocoded gpsGeocoded = (LocationGPSGeocoded) this;
          locationGpsGeocoded(gpsGeocoded.item);
          break;
        case 3:
          LocationGPSGeocodedWithManual geocodedWithManual = (LocationGPSGeocodedWithManual) this;
          locationGpsGeocodedWithManual(geocodedWithManual.item);
          break;
      }
    }

    /// <summary>
    /// Typed equality used by IEquatable and by Equals(object). It matches Equals(object, comp) in
    /// structure, but record payloads are compared with their own typed Equals instead of through a
    /// supplied comparer.
    /// </summary>
    public bool Equals(DeviceLocation obj)
    {
      DeviceLocation deviceLocation1 = this;
      DeviceLocation deviceLocation2 = obj;
      if (deviceLocation1 != null)
      {
        if (deviceLocation2 != null)
        {
          int num1 = deviceLocation1._tag;
          int num2 = deviceLocation2._tag;
          if (num1 != num2)
            return false;
          switch (this.Tag)
          {
            case 0:
              LocationManual locationManual1 = (LocationManual) deviceLocation1;
              LocationManual locationManual2 = (LocationManual) deviceLocation2;
              return string.Equals(locationManual1.item, locationManual2.item);
            case 1:
              LocationGPSOnly locationGpsOnly1 = (LocationGPSOnly) deviceLocation1;
              LocationGPSOnly locationGpsOnly2 = (LocationGPSOnly) deviceLocation2;
              // The payload's Equals is called on the receiver's item, so this line assumes that
              // item is not null.
              return locationGpsOnly1.item.Equals(locationGpsOnly2.item);
            case 2:
              LocationGPSGeocoded locationGpsGeocoded1 = (LocationGPSGeocoded) deviceLocation1;
              LocationGPSGeocoded locationGpsGeocoded2 = (LocationGPSGeocoded) deviceLocation2;
              return locationGpsGeocoded1.item.Equals(locationGpsGeocoded2.item);
            case 3:
              LocationGPSGeocodedWithManual geocodedWithManual1 = (LocationGPSGeocodedWithManual) deviceLocation1;
              LocationGPSGeocodedWithManual geocodedWithManual2 = (LocationGPSGeocodedWithManual) deviceLocation2;
              return geocodedWithManual1.item.Equals(geocodedWithManual2.item);
            default:
              throw new InvalidOperationException();
          }
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Any non-DeviceLocation argument becomes null through `as`, so it compares unequal unless
    /// this instance is itself null.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      return this.Equals(obj as DeviceLocation);
    }

    /// <summary>
    /// Case 0, holding a plain string. It is public so callers can type-test for it and read Item,
    /// but it can only be created through NewLocationManual.
    /// </summary>
    [Serializable, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof (DeviceLocation.LocationManualDebugView))]
    [SpecialName]
    public class LocationManual : DeviceLocation
    {
      /// <summary>
      /// Payload, kept internal so that CompareTo, Equals, Match and the debug view read it without
      /// going through Item.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [DebuggerNonUserCode]
      internal LocationManual(string item)
        : base(0)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item => this.item;
    }

    /// <summary>
    /// Case 1, wrapping a Driver.Core.Location.LocationGPSOnly record, which is compared and hashed
    /// through its structural members.
    /// </summary>
    [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof (DeviceLocation.LocationGPSOnlyDebugView))]
    public class LocationGPSOnly : DeviceLocation
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Driver.Core.Location.LocationGPSOnly item;

      [DebuggerNonUserCode]
      internal LocationGPSOnly(Driver.Core.Location.LocationGPSOnly item)
        : base(1)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public Driver.Core.Location.LocationGPSOnly Item => this.item;
    }

    /// <summary>
    /// Case 2, wrapping a Driver.Core.Location.LocationGPSGeocoded record. It gets the same
    /// treatment as case 1 in every switch.
    /// </summary>
    [Serializable, SpecialName, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof (DeviceLocation.LocationGPSGeocodedDebugView))]
    public class LocationGPSGeocoded : DeviceLocation
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Driver.Core.Location.LocationGPSGeocoded item;

      [DebuggerNonUserCode]
      internal LocationGPSGeocoded(Driver.Core.Location.LocationGPSGeocoded item)
        : base(2)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public Driver.Core.Location.LocationGPSGeocoded Item => this.item;
    }

    /// <summary>
    /// Case 3, wrapping a Driver.Core.Location.LocationGPSGeocodedWithManual record. It is the
    /// highest tag, so it sorts after every other case.
    /// </summary>
    [Serializable, SpecialName, DebuggerTypeProxy(typeof (DeviceLocation.LocationGPSGeocodedWithManualDebugView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class LocationGPSGeocodedWithManual : DeviceLocation
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Driver.Core.Location.LocationGPSGeocodedWithManual item;

      [DebuggerNonUserCode]
      internal LocationGPSGeocodedWithManual(Driver.Core.Location.LocationGPSGeocodedWithManual item)
        : base(3)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public Driver.Core.Location.LocationGPSGeocodedWithManual Item => this.item;
    }

    /// <summary>
    /// Debugger proxy for LocationManual. It shows only Item and hides the raw field and tag.
    /// </summary>
    [SpecialName]
    internal sealed class LocationManualDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DeviceLocation.LocationManual _obj;

      [DebuggerNonUserCode]
      public LocationManualDebugView(DeviceLocation.LocationManual obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item => this._obj.item;
    }

    /// <summary>
    /// Debugger proxy for case 1. It exposes the wrapped record through Item.
    /// </summary>
    [SpecialName]
    internal sealed class LocationGPSOnlyDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DeviceLocation.LocationGPSOnly _obj;

      [DebuggerNonUserCode]
      public LocationGPSOnlyDebugView(DeviceLocation.LocationGPSOnly obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Driver.Core.Location.LocationGPSOnly Item => this._obj.item;
    }

    /// <summary>
    /// Debugger proxy for case 2. It reads the same internal item field as the case class.
    /// </summary>
    [SpecialName]
    internal sealed class LocationGPSGeocodedDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DeviceLocation.LocationGPSGeocoded _obj;

      [DebuggerNonUserCode]
      public LocationGPSGeocodedDebugView(DeviceLocation.LocationGPSGeocoded obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public Driver.Core.Location.LocationGPSGeocoded Item => this._obj.item;
    }

    /// <summary>
    /// Debugger proxy for case 3. It follows the same pattern as the other three views.
    /// </summary>
    [SpecialName]
    internal sealed class LocationGPSGeocodedWithManualDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DeviceLocation.LocationGPSGeocodedWithManual _obj;

      [DebuggerNonUserCode]
      public LocationGPSGeocodedWithManualDebugView(DeviceLocation.LocationGPSGeocodedWithManual obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public Driver.Core.Location.LocationGPSGeocodedWithManual Item => this._obj.item;
    }
  }
}
