/*
 * Declares the core enums: legacy event codes, Segment event names tagged with display text and
 * property counts, and log, device, orientation and update-status values, several of which have
 * alias names.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Driver.Core;
using Driver.Core.Http;

namespace Driver.Core {
  /// <summary>
  /// Values are explicit and jump from 14 to 100 for Error, so a new member needs an unused number,
  /// or it becomes an alias.
  /// </summary>
  public enum LegacyEventType {
      StartWorkDay = 0,
      StartWork = 1,
      Work = 2,
      Drive = 3,
      Rest = 4,
      FinishWork = 5,
      ChangeVehicle = 6,
      Snapshot = 7,
      Login = 8,
      Logout = 9,
      Violation = 10,
      StartRest = 11,
      SnapshotEmail = 12,
      ChangeDutyPeriod = 13,
      Certified = 14,
      Error = 100
  }

  /// <summary>
  /// Description gives each event's display name and TotalProperties gives a count; the members
  /// take implicit values from 0 in declaration order, so reordering them changes their numbers.
  /// </summary>
  public enum SegmentEventNameEnum {
    [Description("General")]
    [TotalProperties(1)]
    General,
    [Description("Retrieved GPS")]
    [TotalProperties(10)]
    RetrievedGps,
    [Description("Changed State")]
    [TotalProperties(5)]
    DriverChangedState,
    [Description("Logged Out")]
    [TotalProperties(2)]
    DriverLoggedOut,
    [Description("Logged In")]
    [TotalProperties(2)]
    DriverLoggedIn,
    [Description("Edited An Entry")]
    [TotalProperties(3)]
    DriverManualEntry,
    [Description("Updated HOS Rules")]
    [TotalProperties(1)]
    UpdateHosRules,
    [Description("Submitted Inspection Checklist")]
    [TotalProperties(5)]
    SubmittedInspectionChecklist,
    [Description("EZ Message Delivered")]
    [TotalProperties(3)]
    EzMessageDelivered,
    [Description("GMS Version Prompt Result")]
    [TotalProperties(1)]
    GMSVersionPromptResult,
    [Description("Period Closed During Sync")]
    [TotalProperties(2)]
    PeriodClosedDuringSync,
  }

  /// <summary>
  /// Alias names share the value of a main level; for example, Verbose and Default both equal Debug
  /// (1). ToString on a shared value may return any of its names.
  /// </summary>
  public enum LogLevel { Development, Debug, Info, Warn, Error, Trace = Development, Full = Development, Verbose = Debug, Default = Debug, Information = Info, Minimal = Info, Warning = Warn, ERROR = Error }

  public enum DeviceType { Unknown, Tablet, Phone, Mobile = Phone }

  public enum Orientation { Landscape, Portrait }

  public enum UpdateStatus { Supported, Deprecated, Unsupported, None = Supported, UnSupported = Unsupported }
}
