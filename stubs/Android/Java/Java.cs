// Stand-in for Mono.Android's Java.* types (Java.Lang, Java.Util, Java.Text, Java.IO, Java.Interop):
// plain managed objects; a Java handle is only a key in the stand-in JNIEnv's table.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        IntPtr handle;

        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer) { SetHandle(handle, transfer); }

        public IntPtr Handle { get { return handle; } }

        protected virtual IntPtr ThresholdClass { get { return IntPtr.Zero; } }

        protected virtual Type ThresholdType { get { return GetType(); } }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
                JNIEnv.Bind(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JNIEnv.Lookup(handle) as T;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JNIEnv.Lookup(handle) as T;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Empty here, so disposing releases nothing and Handle stays set, whereas Mono.Android's
        /// Dispose releases the object's JNI reference and clears its handle.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(string value) { return value == null ? null : new String(value); }
        public static implicit operator Object(bool value) { return new Boxed(value); }
        public static implicit operator Object(int value) { return new Boxed(value); }
        public static implicit operator Object(long value) { return new Boxed(value); }
        public static implicit operator Object(double value) { return new Boxed(value); }
        public static explicit operator string(Object value) { return value?.ToString(); }
        public static explicit operator bool(Object value) { return (bool)((Boxed)value).Value; }
        public static explicit operator int(Object value) { return (int)((Boxed)value).Value; }
        public static explicit operator long(Object value) { return (long)((Boxed)value).Value; }
        public static explicit operator double(Object value) { return (double)((Boxed)value).Value; }

        /// <summary>Wraps a managed value the way Java boxes it.</summary>
        public class Boxed : Object
        {
            public Boxed(object value) { Value = value; }
            public object Value { get; }
            public override string ToString() { return Convert.ToString(Value, CultureInfo.InvariantCulture); }
        }
    }

    public interface ICharSequence
    {
        int Length();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        /// <summary>
        /// A null value gives an empty string here, whereas Java's new String(null) throws
        /// NullPointerException.
        /// </summary>
        public String(string value) { this.value = value ?? ""; }
        public int Length() { return value.Length; }
        public override string ToString() { return value; }
    }

    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() { return value; }
        public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    }

    public sealed class StringBuilder : Object, ICharSequence
    {
        readonly System.Text.StringBuilder text;
        public StringBuilder(ICharSequence seq) { text = new System.Text.StringBuilder(seq?.ToString()); }
        /// <summary>
        /// An end past the length makes Remove throw here, whereas Java's StringBuilder.replace
        /// clamps end to the length.
        /// </summary>
        public StringBuilder Replace(int start, int end, string str) { text.Remove(start, end - start).Insert(start, str); return this; }
        public int Length() { return text.Length; }
        public override string ToString() { return text.ToString(); }
    }

    public static class Character
    {
    }

    public class Class : Object
    {
        Class(Type type) { Type = type; }
        public Type Type { get; }
        public static Class FromType(Type type) { return new Class(type); }
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long time) { Time = time; }
        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long Time { get; set; }
        public bool Before(Date other) { return Time < other.Time; }
        public bool After(Date other) { return Time > other.Time; }
        public int CompareTo(Date other) { return Time.CompareTo(other.Time); }
        internal DateTime Local { get { return DateTimeOffset.FromUnixTimeMilliseconds(Time).LocalDateTime; } }
        internal static Date FromLocal(DateTime local) { return new Date(new DateTimeOffset(local).ToUnixTimeMilliseconds()); }
        /// <summary>
        /// Leaves out the time zone that Java's Date.toString puts before the year.
        /// </summary>
        public override string ToString() { return Local.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture); }
    }

    public enum CalendarField
    {
        Year = 1, Month = 2, DayOfMonth = 5, DayOfYear = 6, DayOfWeek = 7, HourOfDay = 11, Hour = 10,
        Minute = 12, Second = 13, Millisecond = 14
    }

    public class Calendar : Java.Lang.Object
    {
        DateTime local = DateTime.Now;

        public static Calendar Instance { get { return new Calendar(); } }

        public Date Time { get { return Date.FromLocal(local); } set { local = value.Local; } }

        public long TimeInMillis { get { return Time.Time; } set { Time = new Date(value); } }

        public bool Before(Java.Lang.Object when) { return when is Calendar other && TimeInMillis < other.TimeInMillis; }

        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return local.Year;
                case CalendarField.Month: return local.Month - 1;
                case CalendarField.DayOfMonth: return local.Day;
                case CalendarField.DayOfYear: return local.DayOfYear;
                case CalendarField.DayOfWeek: return (int)local.DayOfWeek + 1;
                case CalendarField.HourOfDay: return local.Hour;
                case CalendarField.Hour: return local.Hour % 12;
                case CalendarField.Minute: return local.Minute;
                case CalendarField.Second: return local.Second;
                default: return local.Millisecond;
            }
        }

        /// <summary>
        /// Shifts the time by the difference, so setting Month to 1 (February) on 31 January gives
        /// 0 - 1 = +1 month and AddMonths clamps to the last day of February, whereas a lenient
        /// Java Calendar rolls over into March.
        /// </summary>
        public void Set(CalendarField field, int value)
        {
            Add(field, value - Get(field));
        }

        public void Add(CalendarField field, int amount)
        {
            switch (field)
            {
                case CalendarField.Year: local = local.AddYears(amount); break;
                case CalendarField.Month: local = local.AddMonths(amount); break;
                case CalendarField.DayOfMonth:
                case CalendarField.DayOfYear:
                case CalendarField.DayOfWeek: local = local.AddDays(amount); break;
                case CalendarField.HourOfDay:
                case CalendarField.Hour: local = local.AddHours(amount); break;
                case CalendarField.Minute: local = local.AddMinutes(amount); break;
                case CalendarField.Second: local = local.AddSeconds(amount); break;
                default: local = local.AddMilliseconds(amount); break;
            }
        }
    }

    public class TimeZone : Java.Lang.Object
    {
    }

    public class Locale : Java.Lang.Object
    {
        public static Locale Default { get { return new Locale(); } }
        public string DisplayCountry { get { return RegionInfo.CurrentRegion.EnglishName; } }
    }
}

namespace Java.Text
{
    public class ParseException : Java.Lang.Exception
    {
        public ParseException(string message) : base(message) { }
    }

    /// <summary>Java date patterns read through .NET's formatting (y, M, d, H, h, m, s, S, E, a).</summary>
    public class SimpleDateFormat : Java.Lang.Object
    {
        readonly string pattern;

        public SimpleDateFormat(string javaPattern) { pattern = ToDotNet(javaPattern); }

        public string Format(Java.Util.Date date) { return date.Local.ToString(pattern, CultureInfo.InvariantCulture); }

        public Java.Util.Date Parse(string text)
        {
            DateTime value;
            if (!DateTime.TryParseExact(text, pattern, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out value))
                throw new ParseException("Unparseable date: \"" + text + "\"");
            return Java.Util.Date.FromLocal(value);
        }

        static string ToDotNet(string java)
        {
            var result = new System.Text.StringBuilder();
            for (int i = 0; i < java.Length; i++)
            {
                char c = java[i];
                int run = 1;
                while (i + run < java.Length && java[i + run] == c) run++;
                string part = new string(c, run);
                switch (c)
                {
                    case 'E': part = run >= 4 ? "dddd" : "ddd"; break;
                    case 'a': part = "tt"; break;
                    case 'S': part = new string('f', run); break;
                    // Java's u is the day number of the week (1 for Monday), but here it becomes
                    // the abbreviated day name.
                    case 'u': part = "ddd"; break;
                    // Each quote becomes one .NET quote, so Java's '' for a literal apostrophe
                    // becomes an empty .NET quoted literal and the apostrophe is lost.
                    case '\'': part = "'"; run = 1; break;
                }
                result.Append(part);
                i += run - 1;
            }
            return result.ToString();
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
        public bool Exists() { return System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath); }
        /// <summary>
        /// Ignores both arguments and changes no permission, returning only whether the path
        /// exists, whereas Java's setReadable sets the read permission and reports whether that
        /// succeeded.
        /// </summary>
        public bool SetReadable(bool readable, bool ownerOnly = true) { return Exists(); }
        /// <summary>
        /// Gives the absolute path even when a relative one was passed, whereas Java's
        /// File.toString gives the path as it was passed.
        /// </summary>
        public override string ToString() { return AbsolutePath; }
    }
}

namespace Java.Interop
{
    /// <summary>Adds and removes a managed event handler on the listener the implementor feeds.</summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor,
            Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = null;
            if (implementor == null || (impl = implementor.Target as TImplementor) == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor,
            Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null)
                return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(default(TInterface));
                implementor = null;
            }
        }
    }
}
