/*
 * Defines two immutable F# record types: VehicleResponseEntry carries an id, four descriptive
 * strings and one nested VehicleHubo. Both expose read-only properties over internal fields that
 * their constructors fill, and both implement generic, non-generic and structural equality,
 * comparison and hashing. VehicleResponseEntry works through its own fields and then hands the
 * last step to its nested VehicleHubo, forwarding whatever comparer it received, so the two types'
 * rules combine. VehicleHubo checks active, and in some paths created, itself and defers
 * everything else to VehicleHuboComparison.Instance.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core {
  /// <summary>
  /// Changing VehicleHuboComparison.Instance changes how instances of this record sort, match and
  /// hash, because most of those decisions are made there.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class VehicleHubo : IEquatable<VehicleHubo>, IStructuralEquatable, IComparable<VehicleHubo>, IComparable, IStructuralComparable {
    /// <summary>
    /// These fields are hidden from the debugger's variable view; the public properties below show
    /// the same values.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool active;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal DateTime created;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string huboType;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal long id;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal DateTime lastModified;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string machine;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string ownerName;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal double reading;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool ruchoRequired;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string serialNumber;

    /// <summary>
    /// The index in each CompilationMapping attribute, 0 to 9 here, gives the record field order
    /// and matches the constructor's parameter order, so keep the two aligned when adding or
    /// reordering fields.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public bool Active { get {
        return active;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public DateTime Created { get {
        return created;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string HuboType { get {
        return huboType;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public long Id { get {
        return id;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public DateTime LastModified { get {
        return lastModified;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public string Machine { get {
        return machine;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public string OwnerName { get {
        return ownerName;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public double Reading { get {
        return reading;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
    public bool RuchoRequired { get {
        return ruchoRequired;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
    public string SerialNumber { get {
        return serialNumber;
      }
    }

    /// <summary>
    /// Stores each argument as given with no validation, so null strings and any DateTime or double
    /// value are accepted.
    /// </summary>
    public VehicleHubo(bool active, DateTime created, string huboType, long id, DateTime lastModified, string machine, string ownerName, double reading, bool ruchoRequired, string serialNumber) {
      this.active = active;
      this.created = created;
      this.huboType = huboType;
      this.id = id;
      this.lastModified = lastModified;
      this.machine = machine;
      this.ownerName = ownerName;
      this.reading = reading;
      this.ruchoRequired = ruchoRequired;
      this.serialNumber = serialNumber;
    }

    /// <summary>
    /// Renders the record through F# structured formatting with "%+A", which lists each field by
    /// name.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<VehicleHubo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<VehicleHubo, string>, global::Microsoft.FSharp.Core.Unit, string, string, VehicleHubo>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Ordering goes by active first (bool.CompareTo puts false before true), then by created. Only
    /// when both tie does the result of VehicleHuboComparison.Instance.Compare decide.
    /// </summary>
    public int CompareTo(VehicleHubo obj) {
      // A null argument sorts before any instance: a non-null instance against null returns 1, and
      // null against null returns 0.
      if (this != null) {
        if (obj != null) {
          int num = active.CompareTo(obj.active);
          if (num != 0) {
            return num;
          }
          // created is compared through LanguagePrimitives.GenericComparer here, whereas the
          // overload taking an IComparer uses the caller's comparer instead.
          num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTime>(LanguagePrimitives.GenericComparer, created, obj.created);
          if (num != 0) {
            return num;
          }

          return VehicleHuboComparison.Instance.Compare(this, obj, null);
        }
        return 1;
      }
      if (obj != null) {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// A null argument casts to null and yields 1, while an argument of any other type throws
    /// InvalidCastException at the cast.
    /// </summary>
    public int CompareTo(object obj) {
      return CompareTo((VehicleHubo)obj);
    }

    /// <summary>
    /// Same steps as the typed overload, but comp is used for created and passed on to CompareWith,
    /// so structural comparison of an enclosing record reaches this nested data.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      VehicleHubo other = (VehicleHubo)obj;
      if (this != null) {
        if (other != null) {
          int num = active.CompareTo(other.active);
          if (num != 0) {
            return num;
          }
          num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTime>(comp, created, other.created);
          if (num != 0) {
            return num;
          }

          return VehicleHuboComparison.Instance.CompareWith(comp, this, other, null);
        }
        return 1;
      }
      if (other != null) {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// Hashing is delegated wholly to HashWith with the given comparer; no field is hashed in this
    /// method.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        return VehicleHuboComparison.Instance.HashWith(comp, this, null);
      }
      return 0;
    }

    /// <summary>
    /// Uses the F# generic equality comparer, the same one that VehicleResponseEntry's
    /// parameterless GetHashCode ends up passing to a nested hubo.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      if (this != null) {
        var vehicleHubo = obj as VehicleHubo;
        if (vehicleHubo != null) {
          // active is compared first, so records that differ there return false without reaching
          // VehicleHuboComparison.Instance.EqualsWith.
          if (active == vehicleHubo.active) {
            return VehicleHuboComparison.Instance.EqualsWith(this, vehicleHubo, comp, null);
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Unlike the comparer overload, this checks both active and created before EqualsRest and
    /// passes no comparer.
    /// </summary>
    public bool Equals(VehicleHubo obj) {
      if (this != null) {
        if (obj != null) {
          if (active == obj.active) {
            // created must also match before VehicleHuboComparison.Instance.EqualsRest is consulted.
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime>(created, obj.created)) {
              return VehicleHuboComparison.Instance.EqualsRest(this, obj, null);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Delegates to the typed Equals, so null or an object of another type gives false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      var vehicleHubo = obj as VehicleHubo;
      if (vehicleHubo != null) {
        return Equals(vehicleHubo);
      }
      return false;
    }
  }

  /// <summary>
  /// Immutable record for one vehicle: an id, four strings and a nested VehicleHubo. Ordering and
  /// equality walk these fields in declaration order and end with hubo.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class VehicleResponseEntry : IEquatable<VehicleResponseEntry>, IStructuralEquatable, IComparable<VehicleResponseEntry>, IComparable, IStructuralComparable {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal long id;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string registrationPlate;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string displayName;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string make;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string model;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal VehicleHubo hubo;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public long Id { get {
        return id;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string RegistrationPlate { get {
        return registrationPlate;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string DisplayName { get {
        return displayName;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public string Make { get {
        return make;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public string Model { get {
        return model;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public VehicleHubo Hubo { get {
        return hubo;
      }
    }

    /// <summary>
    /// No checks are made, so hubo may be stored as null. Hashing always calls into it, and
    /// comparison or equality does once the earlier fields tie, so a null hubo then throws
    /// NullReferenceException.
    /// </summary>
    public VehicleResponseEntry(long id, string registrationPlate, string displayName, string make, string model, VehicleHubo hubo) {
      this.id = id;
      this.registrationPlate = registrationPlate;
      this.displayName = displayName;
      this.make = make;
      this.model = model;
      this.hubo = hubo;
    }

    /// <summary>
    /// Structured "%+A" formatting also prints the nested hubo record field by field.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<VehicleResponseEntry, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<VehicleResponseEntry, string>, global::Microsoft.FSharp.Core.Unit, string, string, VehicleResponseEntry>("%+A")).Invoke(this);
    }

    public int CompareTo(VehicleResponseEntry obj) {
      if (this != null) {
        if (obj != null) {
          // The keys are id, then registrationPlate, displayName, make and model, then hubo; the
          // first non-zero result decides.
          int num = id.CompareTo(obj.id);
          if (num != 0) {
            return num;
          }
          // CompareOrdinal orders by UTF-16 code units and puts null before any string, so "Zed"
          // sorts before "abc" because 'Z' (90) is below 'a' (97).
          num = string.CompareOrdinal(registrationPlate, obj.registrationPlate);
          if (num != 0) {
            return num;
          }
          num = string.CompareOrdinal(displayName, obj.displayName);
          if (num != 0) {
            return num;
          }
          num = string.CompareOrdinal(make, obj.make);
          if (num != 0) {
            return num;
          }
          num = string.CompareOrdinal(model, obj.model);
          if (num != 0) {
            return num;
          }
          // The nested hubo is compared with GenericComparer through VehicleHubo's
          // CompareTo(object, IComparer), not through its typed overload.
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          return hubo.CompareTo((object)obj.hubo, genericComparer);
        }
        return 1;
      }
      if (obj != null) {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj) {
      return CompareTo((VehicleResponseEntry)obj);
    }

    /// <summary>
    /// Mirrors the typed overload except that comp, not GenericComparer, is forwarded to hubo; the
    /// id and string keys ignore comp.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      VehicleResponseEntry other = (VehicleResponseEntry)obj;
      if (this != null) {
        if (other != null) {
          int num = id.CompareTo(other.id);
          if (num != 0) {
            return num;
          }
          num = string.CompareOrdinal(registrationPlate, other.registrationPlate);
          if (num != 0) {
            return num;
          }
          num = string.CompareOrdinal(displayName, other.displayName);
          if (num != 0) {
            return num;
          }
          num = string.CompareOrdinal(make, other.make);
          if (num != 0) {
            return num;
          }
          num = string.CompareOrdinal(model, other.model);
          if (num != 0) {
            return num;
          }
          return hubo.CompareTo((object)other.hubo, comp);
        }
        return 1;
      }
      if (other != null) {
        return -1;
      }
      return 0;
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        // Starts from 0 and folds in the fields in reverse order, hubo first and id last. Each
        // step adds -1640531527, the field's hash, and the running value shifted left 6 plus
        // shifted right 2. With num at 0 and a hubo hash h, the first step gives -1640531527 + h.
        int num = 0;
        num = -1640531527 + (hubo.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        // Strings use their own GetHashCode rather than comp, and a null string contributes 0.
        num = -1640531527 + ((model is null) ? 0 : model.GetHashCode()) + ((num << 6) + (num >> 2));
        num = -1640531527 + ((make is null) ? 0 : make.GetHashCode()) + ((num << 6) + (num >> 2));
        num = -1640531527 + ((displayName is null) ? 0 : displayName.GetHashCode()) + ((num << 6) + (num >> 2));
        num = -1640531527 + ((registrationPlate is null) ? 0 : registrationPlate.GetHashCode()) + ((num << 6) + (num >> 2));
        // The 64-bit id is folded to 32 bits by XOR of its halves. For example, id 5 gives 5 ^ 0 =
        // 5, while id 4294967296 (2^32) gives 0 ^ 1 = 1.
        num = -1640531527 + ((int)id ^ (int)(id >> 32)) + ((num << 6) + (num >> 2));
        return num;
      }
      return 0;
    }

    /// <summary>
    /// Passes the F# generic equality comparer, which reaches hubo through the comparer overload
    /// above.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Fields are checked in the same order as comparison and the check stops at the first
    /// mismatch. The strings use ordinal string.Equals, under which two nulls are equal, and only
    /// hubo receives comp.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if (this != null) {
        var vehicleResponseEntry = obj as VehicleResponseEntry;
        if (vehicleResponseEntry != null) {
          if (id == vehicleResponseEntry.id) {
            if (string.Equals(registrationPlate, vehicleResponseEntry.registrationPlate)) {
              if (string.Equals(displayName, vehicleResponseEntry.displayName)) {
                if (string.Equals(make, vehicleResponseEntry.make)) {
                  if (string.Equals(model, vehicleResponseEntry.model)) {
                    // hubo must be non-null at this point; its comparer overload checks active and
                    // then hands off to EqualsWith.
                    return hubo.Equals((object)vehicleResponseEntry.hubo, comp);
                  }
                  return false;
                }
                return false;
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Same field checks without a comparer. The final hubo.Equals uses VehicleHubo's typed
    /// overload, which also checks created before EqualsRest.
    /// </summary>
    public bool Equals(VehicleResponseEntry obj) {
      if (this != null) {
        if (obj != null) {
          if (id == obj.id) {
            if (string.Equals(registrationPlate, obj.registrationPlate)) {
              if (string.Equals(displayName, obj.displayName)) {
                if (string.Equals(make, obj.make)) {
                  if (string.Equals(model, obj.model)) {
                    return hubo.Equals(obj.hubo);
                  }
                  return false;
                }
                return false;
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Returns false for null or any object that is not a VehicleResponseEntry before reaching the
    /// typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj) {
      var vehicleResponseEntry = obj as VehicleResponseEntry;
      if (vehicleResponseEntry != null) {
        return Equals(vehicleResponseEntry);
      }
      return false;
    }
  }
}
