/*
 * Three immutable location records carry coordinates together with a manual address, geocoded
 * text, or both texts. Each record builds structural equality, ordering and hashing from the
 * StructuralComparison helpers. Fields are compared in declaration order and hashed in reverse
 * order. Strings compare ordinally and hash to 0 when null. The two geocoded records take
 * longitude before latitude in their constructors, unlike LocationGPSOnly.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core.Location
{
  /// <summary>
  /// The field order (latitude, longitude, manualAddress) sets both the constructor argument order
  /// and the comparison priority.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class LocationGPSOnly : IEquatable<LocationGPSOnly>, IStructuralEquatable, IComparable<LocationGPSOnly>, IComparable, IStructuralComparable
  {
    internal double latitude;
    internal double longitude;
    /// <summary>
    /// May be null, because comparison, hashing and equality all accept a null address.
    /// </summary>
    internal string manualAddress;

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

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string ManualAddress
    {
      get { return manualAddress; }
    }

    public LocationGPSOnly(double latitude, double longitude, string manualAddress)
    {
      this.latitude = latitude;
      this.longitude = longitude;
      this.manualAddress = manualAddress;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LocationGPSOnly, string>>(
        new PrintfFormat<FSharpFunc<LocationGPSOnly, string>, Unit, string, string, LocationGPSOnly>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Coordinates decide first and the address only breaks ties. For example, two records at (10,
    /// 20) with addresses "A" and "B" are ordered by CompareOrdinal, which puts "A" first.
    /// </summary>
    private int CompareFields(LocationGPSOnly other, IComparer comp)
    {
      int result = StructuralComparison.CompareDouble(comp, latitude, other.latitude);
      if (result != 0)
      {
        return result;
      }
      result = StructuralComparison.CompareDouble(comp, longitude, other.longitude);
      if (result != 0)
      {
        return result;
      }
      // CompareOrdinal ranks null below any string, treats two nulls as equal, and compares
      // character codes, so "Z" sorts before "a".
      return string.CompareOrdinal(manualAddress, other.manualAddress);
    }

    public int CompareTo(LocationGPSOnly obj)
    {
      if (obj == null)
      {
        // Null sorts before every instance.
        return 1;
      }
      return CompareFields(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
      // A non-null argument of another type throws InvalidCastException.
      return CompareTo((LocationGPSOnly)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // The cast runs before the null check, so an object of the wrong type throws instead of
      // returning 1.
      LocationGPSOnly other = (LocationGPSOnly)obj;
      if (other == null)
      {
        return 1;
      }
      return CompareFields(other, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      // Hashes manualAddress, then longitude, then latitude, which is the reverse of field order.
      // A null address contributes 0.
      int hash = 0;
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashString(manualAddress));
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
      LocationGPSOnly other = obj as LocationGPSOnly;
      if (other == null)
      {
        return false;
      }
      // == makes any NaN coordinate unequal, even when compared with the same instance.
      return latitude == other.latitude
        && longitude == other.longitude
        && string.Equals(manualAddress, other.manualAddress);
    }

    public bool Equals(LocationGPSOnly obj)
    {
      if (obj == null)
      {
        return false;
      }
      // double.Equals treats two NaNs as equal, so this overload can return true where the
      // comparer overload returns false.
      return latitude.Equals(obj.latitude)
        && longitude.Equals(obj.longitude)
        && string.Equals(manualAddress, obj.manualAddress);
    }

    public override bool Equals(object obj)
    {
      // Returns false for null or for another type instead of throwing, unlike CompareTo(object).
      LocationGPSOnly other = obj as LocationGPSOnly;
      if (other != null)
      {
        return Equals(other);
      }
      return false;
    }
  }

  /// <summary>
  /// The constructor takes longitude before latitude. For example, new LocationGPSGeocoded(t, 20,
  /// 10) has Latitude 10 and Longitude 20.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class LocationGPSGeocoded : IEquatable<LocationGPSGeocoded>, IStructuralEquatable, IComparable<LocationGPSGeocoded>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Compared first, so records sort by text before their coordinates count.
    /// </summary>
    internal string locationText;
    internal double longitude;
    internal double latitude;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string LocationText
    {
      get { return locationText; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public double Longitude
    {
      get { return longitude; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public double Latitude
    {
      get { return latitude; }
    }

    public LocationGPSGeocoded(string locationText, double longitude, double latitude)
    {
      this.locationText = locationText;
      this.longitude = longitude;
      this.latitude = latitude;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LocationGPSGeocoded, string>>(
        new PrintfFormat<FSharpFunc<LocationGPSGeocoded, string>, Unit, string, string, LocationGPSGeocoded>("%+A")).Invoke(this);
    }

    private int CompareFields(LocationGPSGeocoded other, IComparer comp)
    {
      // Text leads, so ("A", 99, 99) sorts before ("B", 0, 0) whatever the coordinates. When the
      // texts are equal, longitude is checked before latitude.
      int result = string.CompareOrdinal(locationText, other.locationText);
      if (result != 0)
      {
        return result;
      }
      result = StructuralComparison.CompareDouble(comp, longitude, other.longitude);
      if (result != 0)
      {
        return result;
      }
      return StructuralComparison.CompareDouble(comp, latitude, other.latitude);
    }

    public int CompareTo(LocationGPSGeocoded obj)
    {
      if (obj == null)
      {
        // Null sorts before every instance.
        return 1;
      }
      return CompareFields(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
      // A non-null argument of another type throws InvalidCastException.
      return CompareTo((LocationGPSGeocoded)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // The cast runs before the null check, so a wrong-typed object throws.
      LocationGPSGeocoded other = (LocationGPSGeocoded)obj;
      if (other == null)
      {
        return 1;
      }
      return CompareFields(other, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;
      // Folds latitude, then longitude, then text, which is the reverse of declaration order. A
      // null text contributes 0.
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashDouble(comp, latitude));
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashDouble(comp, longitude));
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashString(locationText));
      return hash;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      LocationGPSGeocoded other = obj as LocationGPSGeocoded;
      if (other == null)
      {
        return false;
      }
      // The text is checked first, then the coordinates with ==, so NaN coordinates never match
      // here.
      return string.Equals(locationText, other.locationText)
        && longitude == other.longitude
        && latitude == other.latitude;
    }

    public bool Equals(LocationGPSGeocoded obj)
    {
      if (obj == null)
      {
        return false;
      }
      // double.Equals counts NaN as equal to NaN, unlike the comparer overload above.
      return string.Equals(locationText, obj.locationText)
        && longitude.Equals(obj.longitude)
        && latitude.Equals(obj.latitude);
    }

    public override bool Equals(object obj)
    {
      // Returns false for null or for another type instead of throwing.
      LocationGPSGeocoded other = obj as LocationGPSGeocoded;
      if (other != null)
      {
        return Equals(other);
      }
      return false;
    }
  }

  /// <summary>
  /// Keeps the geocoded record's longitude-before-latitude order and adds manualAddress as a fourth
  /// field, both in the constructor and in comparison.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class LocationGPSGeocodedWithManual : IEquatable<LocationGPSGeocodedWithManual>, IStructuralEquatable, IComparable<LocationGPSGeocodedWithManual>, IComparable, IStructuralComparable
  {
    internal string locationText;
    internal double longitude;
    internal double latitude;
    /// <summary>
    /// Last in comparison priority and first in the hash fold. May be null.
    /// </summary>
    internal string manualAddress;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string LocationText
    {
      get { return locationText; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public double Longitude
    {
      get { return longitude; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public double Latitude
    {
      get { return latitude; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string ManualAddress
    {
      get { return manualAddress; }
    }

    public LocationGPSGeocodedWithManual(string locationText, double longitude, double latitude, string manualAddress)
    {
      this.locationText = locationText;
      this.longitude = longitude;
      this.latitude = latitude;
      this.manualAddress = manualAddress;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LocationGPSGeocodedWithManual, string>>(
        new PrintfFormat<FSharpFunc<LocationGPSGeocodedWithManual, string>, Unit, string, string, LocationGPSGeocodedWithManual>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A four-level tie-break: text, longitude, latitude, then the manual address. For example,
    /// ("A", 1, 2, null) sorts before ("A", 1, 2, "m") because CompareOrdinal puts null first.
    /// </summary>
    private int CompareFields(LocationGPSGeocodedWithManual other, IComparer comp)
    {
      int result = string.CompareOrdinal(locationText, other.locationText);
      if (result != 0)
      {
        return result;
      }
      result = StructuralComparison.CompareDouble(comp, longitude, other.longitude);
      if (result != 0)
      {
        return result;
      }
      result = StructuralComparison.CompareDouble(comp, latitude, other.latitude);
      if (result != 0)
      {
        return result;
      }
      return string.CompareOrdinal(manualAddress, other.manualAddress);
    }

    public int CompareTo(LocationGPSGeocodedWithManual obj)
    {
      if (obj == null)
      {
        // Null sorts before every instance.
        return 1;
      }
      return CompareFields(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
      return CompareTo((LocationGPSGeocodedWithManual)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // The cast runs before the null check, so a wrong-typed object throws instead of returning
      // 1.
      LocationGPSGeocodedWithManual other = (LocationGPSGeocodedWithManual)obj;
      if (other == null)
      {
        return 1;
      }
      return CompareFields(other, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;
      // The fold runs manualAddress, latitude, longitude and then locationText, the reverse of
      // field order. Null strings contribute 0.
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashString(manualAddress));
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashDouble(comp, latitude));
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashDouble(comp, longitude));
      hash = StructuralComparison.Combine(hash, StructuralComparison.HashString(locationText));
      return hash;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      LocationGPSGeocodedWithManual other = obj as LocationGPSGeocodedWithManual;
      if (other == null)
      {
        return false;
      }
      // All four fields must match. Strings use the static string.Equals, so nulls on both sides
      // match, while == rejects any NaN coordinate.
      return string.Equals(locationText, other.locationText)
        && longitude == other.longitude
        && latitude == other.latitude
        && string.Equals(manualAddress, other.manualAddress);
    }

    public bool Equals(LocationGPSGeocodedWithManual obj)
    {
      if (obj == null)
      {
        return false;
      }
      // double.Equals counts NaN as equal to NaN, so results can differ from the comparer
      // overload.
      return string.Equals(locationText, obj.locationText)
        && longitude.Equals(obj.longitude)
        && latitude.Equals(obj.latitude)
        && string.Equals(manualAddress, obj.manualAddress);
    }

    public override bool Equals(object obj)
    {
      // Returns false for null or for another type instead of throwing.
      LocationGPSGeocodedWithManual other = obj as LocationGPSGeocodedWithManual;
      if (other != null)
      {
        return Equals(other);
      }
      return false;
    }
  }
}
