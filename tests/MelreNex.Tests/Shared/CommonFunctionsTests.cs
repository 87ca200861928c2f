/*
 * Calls CommonFunctions and LocalisedDistance directly, without a device, to pin down the rules
 * the start and stop screens depend on. The tests cover the following. Durations are cut to the
 * minute and formatted. Times are compared to the minute or second and dates by day. NZ odometer
 * readings are converted and rounded. Attribute strings on a LogbookEntry are written and read
 * back.
 */
using System;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using Xunit;

namespace MelreNex.Tests.Shared
{
    /// <summary>
    /// The rules the start and stop screens apply through CommonFunctions.
    /// </summary>
    public class CommonFunctionsTests
    {
        readonly CommonFunctions _commonFunctions = new CommonFunctions();

        [Fact]
        public void RestDurationIsTakenToTheMinuteAndShownInDaysHoursAndMinutes()
        {
            // Finish work 17:00:40, start work 06:30:10 the next day: seconds are dropped first.
            var finish = new DateTime(2024, 3, 4, 17, 0, 40);
            var start = new DateTime(2024, 3, 5, 6, 30, 10);
            // CleanTime drops the seconds: 17:00:40 becomes 17:00 and 06:30:10 becomes 06:30,
            // giving 13 h 30 min = 48600 s. The raw difference would be 13:29:30.
            var duration = _commonFunctions.CleanTime(start).Subtract(_commonFunctions.CleanTime(finish)).TotalSeconds;

            Assert.Equal(13.5 * 3600, duration);
            // GetDurationInSeconds must give the same 48600, so it cuts the seconds the same way.
            Assert.Equal(duration, _commonFunctions.GetDurationInSeconds(finish, start));
            Assert.Equal("13h:30m", _commonFunctions.FormatDuration(duration));
            Assert.Equal("9h:05m", _commonFunctions.FormatDuration(9 * 3600 + 5 * 60));
            // 26 h = 93600 s shows a day part, and the hours are then padded to two digits, unlike
            // "9h:05m".
            Assert.Equal("1d:02h:00m", _commonFunctions.FormatDuration(26 * 3600));
            // Anything under a minute shows as "0m".
            Assert.Equal("0m", _commonFunctions.FormatDuration(59));
            Assert.Equal("13h:30m", _commonFunctions.FormatDurationToHoursMinutesFromSeconds(duration));
        }

        [Fact]
        public void TimesCompareToTheMinuteAndDatesByTheirDay()
        {
            var now = new DateTime(2024, 3, 4, 23, 59, 5);

            // A time picked within the current minute is not a manual (back-dated) entry.
            Assert.Equal(0, _commonFunctions.CompareDateTime(new DateTime(2024, 3, 4, 23, 59, 55), now));
            Assert.True(_commonFunctions.CompareDateTime(new DateTime(2024, 3, 4, 23, 58, 59), now) < 0);
            // Compared with seconds, 55 s is later than 05 s.
            Assert.True(_commonFunctions.CompareDateTimeWithSeconds(new DateTime(2024, 3, 4, 23, 59, 55), now) > 0);

            // The day boundary: any time on the same date is equal, midnight starts the next day.
            Assert.Equal(0, _commonFunctions.CompareDatePartOnly(new DateTime(2024, 3, 4, 0, 0, 0), now));
            Assert.True(_commonFunctions.CompareDatePartOnly(now, new DateTime(2024, 3, 5, 0, 0, 0)) < 0);
            // EndOfDay gives the last whole second of the same date.
            Assert.Equal(new DateTime(2024, 3, 4, 23, 59, 59), now.EndOfDay());
            // The default DateTime is not a valid date.
            Assert.False(_commonFunctions.ValidDate(default(DateTime)));
        }

        [Fact]
        public void OdometerReadingsAreKeptInKmAndShownToTwoPlaces()
        {
            var entered = LocalisedDistance.ConvertToKmFromUserInput(CountryCode.NZ, 123456.789);

            Assert.Equal("km", LocalisedDistance.GetDistanceUnit(CountryCode.NZ));
            // 123456.789 km reads back rounded to two places, 123456.79.
            Assert.Equal(123456.79, LocalisedDistance.ConvertKmForDisplayToUserLocale(CountryCode.NZ, entered));
            Assert.Equal("123456.79", _commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(CountryCode.NZ, entered)));
            Assert.Equal(123456.5, _commonFunctions.ParseOdometerReading("123456.5"));
            // Null input gives null, not zero.
            Assert.Null(_commonFunctions.ParseOdometerReading(null));
        }

        [Fact]
        public void ViolationTypeWrittenToAnEntryIsReadBack()
        {
            // VIOLATION_TYPE is added to an attribute string that already holds REST_STATUS. Its
            // value is the label text for the Driving type.
            var entry = new LogbookEntry
            {
                EventType = LogbookEventType.Violation,
                Attributes = _commonFunctions.SetAttributeValue("REST_STATUS=VALID;", "VIOLATION_TYPE", LabelUtil.GetViolationTypeText(LogbookViolationType.Driving))
            };

            // The label written for Driving reads back as ExceededDrivingTime.
            Assert.Equal(LogbookViolationType.ExceededDrivingTime, _commonFunctions.GetViolationTypeFromEntry(entry));
            // Adding VIOLATION_TYPE leaves the existing REST_STATUS value in place.
            Assert.Equal("VALID", _commonFunctions.GetAttributeValue(entry.Attributes, "REST_STATUS"));
            // A key that is absent reads as false.
            Assert.False(_commonFunctions.GetAttributeValueAsBool(entry.Attributes, "TAG"));
        }
    }
}
