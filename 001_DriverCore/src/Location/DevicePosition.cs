/*
 * Immutable latitude/longitude record with structural equality, ordering and hashing. Ordering
 * looks at latitude first and then longitude, and each double goes through
 * StructuralComparison.CompareDouble. Every CompareTo overload handles a null other and then
 * routes to the private CompareFields. The hash folds longitude and then latitude with
 * StructuralComparison.Combine, which is the reverse of field order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core.Location
{
  /// <summary>
  /// Fields are set only in the constructor and read through get-only properties, so an instance
  /// never changes. The mapping indices fix Latitude as field 0 and Longitude as field 1.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DevicePosition : IEquatable<DevicePosition>, IStructuralEquatable, IComparable<DevicePosition>, IComparable, IStructuralComparable
  {
    internal double latitude;
    internal double longitude;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public double Latitude
    {
      get { return latitude; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public double Longitude
    {
      get { return longitude; }
    }

    public DevicePosition(double latitude, double longitude)
    {
      this.latitude = latitude;
      this.longitude = longitude;
    }

    public override string ToString()
    {
      // %+A prints the record together with its field names.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DevicePosition, string>>(
        new PrintfFormat<FSharpFunc<DevicePosition, string>, Unit, string, string, DevicePosition>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The order is lexicographic, so longitude only breaks ties. For example, (1, 9) sorts before
    /// (2, 0) because latitude 1 &lt; 2 decides.
    /// </summary>
    private int CompareFields(DevicePosition other, IComparer comp)
    {
      int result = StructuralComparison.CompareDouble(comp, latitude, other.latitude);
      if (result != 0)
      {
        return result;
      }
      return StructuralComparison.CompareDouble(comp, longitude, other.longitude);
    }

    public int CompareTo(DevicePosition obj)
    {
      // Any instance sorts after null, so nulls come first.
      if (obj == null)
      {
        return 1;
      }
      return CompareFields(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
      // A non-null object of another type throws InvalidCastException. A null casts fine and gives
      // 1.
      return CompareTo((DevicePosition)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      DevicePosition other = (DevicePosition)obj;
      if (other == null)
      {
        return 1;
      }
      return CompareFields(other, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      // The fold starts from zero and takes longitude first, so swapping the two values generally
      // changes the hash.
      int hash = 0;
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashDouble(comp, longitude));
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashDouble(comp, latitude));
      return hash;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      DevicePosition other = obj as DevicePosition;
      if (other == null)
      {
        return false;
      }
      // == is false whenever a NaN is involved, so a record with a NaN coordinate is unequal here
      // even to itself.
      return latitude == other.latitude && longitude == other.longitude;
    }

    public bool Equals(DevicePosition obj)
    {
      if (obj == null)
      {
        return false;
      }
      // double.Equals treats NaN as equal to NaN, so this overload can return true where the
      // comparer overload returns false.
      return latitude.Equals(obj.latitude) && longitude.Equals(obj.longitude);
    }

    public override bool Equals(object obj)
    {
      DevicePosition other = obj as DevicePosition;
      if (other != null)
      {
        return Equals(other);
      }
      return false;
    }
  }
}
