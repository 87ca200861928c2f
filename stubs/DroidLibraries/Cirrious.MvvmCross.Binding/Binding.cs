// Stand-in for MvvmCross 3's binding core (Cirrious.MvvmCross.Binding, Cirrious.CrossCore.Converters):
// binding modes, the binding trace, value converters found by name, target bindings over a view's
// property and its change event (or an event that runs a command), and the binding that moves values
// between a source path, watched through INotifyPropertyChanged at each step, and its target.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using Cirrious.MvvmCross.Binding.Droid.Views;
using StandIn.Host;

namespace Cirrious.CrossCore.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    /// <summary>The "AndroidVisibility" converter: a true, non-null, non-zero or non-empty value is Visible, else Gone.</summary>
    public class AndroidVisibilityValueConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool shown = value is bool b ? b : value is string s ? s.Length > 0 : value is IConvertible c && !(value is Enum) ? System.Convert.ToDouble(c, culture) != 0 : value != null;
            return shown ? ViewStates.Visible : ViewStates.Gone;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ViewStates v && v == ViewStates.Visible;
        }
    }
}

namespace Cirrious.MvvmCross.Binding
{
    public enum MvxBindingMode { Default, TwoWay, OneWay, OneTime, OneWayToSource }

    public static class MvxBindingTrace
    {
        /// <summary>
        /// Every message goes to the phone log, with no trace level and no filtering. MvvmCross's
        /// MvxBindingTrace also takes a trace level and drops messages below the level it is set
        /// to.
        /// </summary>
        public static void Trace(string message, params object[] args)
        {
            Phone.WriteLog("[MvxBind] " + (args.Length == 0 ? message : string.Format(message, args)));
        }
    }

    /// <summary>Converters by name: a class named NAME + "ValueConverter" (or "Converter") in a loaded assembly.</summary>
    internal static class MvxValueConverters
    {
        static readonly Dictionary<string, IMvxValueConverter> found = new Dictionary<string, IMvxValueConverter>();

        /// <summary>
        /// Every loaded, non-dynamic assembly is scanned on the first request for a name, and the
        /// converter created for it is cached under that name. MvvmCross instead looks names up in
        /// a converter registry that the app's Setup fills. An unknown name throws here.
        /// </summary>
        public static IMvxValueConverter Find(string name)
        {
            lock (found)
            {
                IMvxValueConverter converter;
                if (found.TryGetValue(name, out converter))
                    return converter;
                var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
                    .FirstOrDefault(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                        && (t.Name == name + "ValueConverter" || t.Name == name + "Converter"));
                if (type == null)
                    throw new InvalidOperationException("No value converter named " + name);
                return found[name] = (IMvxValueConverter)Activator.CreateInstance(type);
            }
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }

    /// <summary>Turns a value into one the property type takes, as a binding does.</summary>
    internal static class MvxValueMaker
    {
        public static object MakeSafe(object value, Type type)
        {
            var plain = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
                return type.IsValueType && plain == type ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (plain == typeof(string))
                return System.Convert.ToString(value, CultureInfo.CurrentCulture);
            if (value is string text && text.Length == 0 && plain != type)
                return null;
            if (plain.IsEnum)
                return value is string name ? Enum.Parse(plain, name, true) : Enum.ToObject(plain, value);
            if (value is IConvertible)
                return System.Convert.ChangeType(value, plain, CultureInfo.CurrentCulture);
            return value;
        }
    }
}

namespace Cirrious.MvvmCross.Binding.Bindings
{
    /// <summary>A binding whose source follows the binding context's data context.</summary>
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { set; }
    }

    /// <summary>The source path of a binding, e.g. "A.B": watched at each step through INotifyPropertyChanged.</summary>
    internal sealed class MvxSourcePath : IDisposable
    {
        readonly string[] parts;
        readonly Action changed;
        readonly List<INotifyPropertyChanged> watched = new List<INotifyPropertyChanged>();
        object root;
        object leafOwner;

        public MvxSourcePath(string path, Action changed)
        {
            // The path is split only on dots, so an indexer step such as Items[0] is looked up as
            // a property of that literal name. Property then finds nothing, and TryGetValue
            // reports no value. MvvmCross parses indexed steps in a source path.
            parts = string.IsNullOrEmpty(path) ? new string[0] : path.Split('.');
            this.changed = changed;
        }

        public void SetRoot(object value)
        {
            root = value;
            Watch();
        }

        void Watch()
        {
            Unwatch();
            object current = root;
            leafOwner = null;
            for (int i = 0; i < parts.Length && current != null; i++)
            {
                if (current is INotifyPropertyChanged source)
                {
                    source.PropertyChanged += OnPropertyChanged;
                    watched.Add(source);
                }
                if (i == parts.Length - 1)
                    leafOwner = current;
                else
                    current = Property(current, parts[i])?.GetValue(current);
            }
        }

        void Unwatch()
        {
            foreach (var source in watched)
                source.PropertyChanged -= OnPropertyChanged;
            watched.Clear();
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            int index = watched.IndexOf((INotifyPropertyChanged)sender);
            if (index < 0 || (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != parts[index]))
                return;
            if (index < parts.Length - 1)
                Watch();
            changed();
        }

        static PropertyInfo Property(object owner, string name)
        {
            return owner.GetType().GetProperties().Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
                .OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault();
        }

        static int Depth(Type type) { int depth = 0; for (; type != null; type = type.BaseType) depth++; return depth; }

        public bool TryGetValue(out object value)
        {
            value = root;
            if (parts.Length == 0)
                return root != null;
            var property = leafOwner == null ? null : Property(leafOwner, parts[parts.Length - 1]);
            if (property == null)
                return false;
            value = property.GetValue(leafOwner);
            return true;
        }

        public Type ValueType
        {
            get { return leafOwner == null ? typeof(object) : Property(leafOwner, parts[parts.Length - 1])?.PropertyType ?? typeof(object); }
        }

        public bool TrySetValue(object value)
        {
            var property = leafOwner == null || parts.Length == 0 ? null : Property(leafOwner, parts[parts.Length - 1]);
            if (property == null || !property.CanWrite)
                return false;
            property.SetValue(leafOwner, MvxValueMaker.MakeSafe(value, property.PropertyType));
            return true;
        }

        public void Dispose() { Unwatch(); }
    }

    /// <summary>One binding of a binding set: source path, target binding, converter and mode.</summary>
    internal sealed class MvxFullBinding : IMvxUpdateableBinding
    {
        readonly MvxSourcePath source;
        readonly MvxTargetBinding target;
        readonly IMvxValueConverter converter;
        readonly object parameter;
        readonly MvxBindingMode mode;
        bool updatingTarget;

        public MvxFullBinding(string sourcePath, MvxTargetBinding target, IMvxValueConverter converter, object parameter, MvxBindingMode mode)
        {
            this.target = target;
            this.converter = converter;
            this.parameter = parameter;
            this.mode = mode == MvxBindingMode.Default ? target.DefaultMode : mode;
            source = new MvxSourcePath(sourcePath, () => { if (this.mode == MvxBindingMode.OneWay || this.mode == MvxBindingMode.TwoWay) UpdateTarget(); });
            if (this.mode == MvxBindingMode.TwoWay || this.mode == MvxBindingMode.OneWayToSource)
                target.ValueChanged += OnTargetChanged;
        }

        public object DataContext
        {
            set
            {
                source.SetRoot(value);
                if (mode != MvxBindingMode.OneWayToSource)
                    UpdateTarget();
            }
        }

        void UpdateTarget()
        {
            object value;
            if (!source.TryGetValue(out value))
                return;
            UiThread.Run(() =>
            {
                try
                {
                    if (converter != null)
                        value = converter.Convert(value, target.TargetType, parameter, CultureInfo.CurrentUICulture);
                    updatingTarget = true;
                    target.SetValue(value);
                }
                catch (Exception e)
                {
                    MvxBindingTrace.Trace("Problem seen during binding execution for {0} - {1}", target.GetType().Name, e.Message);
                }
                finally
                {
                    updatingTarget = false;
                }
            });
        }

        void OnTargetChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (updatingTarget)
                return;
            try
            {
                var value = converter == null ? e.Value : converter.ConvertBack(e.Value, source.ValueType, parameter, CultureInfo.CurrentUICulture);
                source.TrySetValue(value);
            }
            catch (Exception error)
            {
                MvxBindingTrace.Trace("SetValue failed for {0} - {1}", target.GetType().Name, error.Message);
            }
        }

        public void Dispose()
        {
            target.ValueChanged -= OnTargetChanged;
            source.Dispose();
            target.Dispose();
        }
    }
}

namespace Cirrious.MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value) { Value = value; }
        public object Value { get; }
    }

    public abstract class MvxTargetBinding : IDisposable
    {
        protected MvxTargetBinding(object target) { Target = target; }

        protected object Target { get; }

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode { get { return MvxBindingMode.OneWay; } }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public abstract void SetValue(object value);

        protected void FireValueChanged(object newValue) { ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue)); }

        public void Dispose() { Dispose(true); }

        protected virtual void Dispose(bool isDisposing) { }

        /// <summary>The target binding for a view and a property or event name: a class named TargetType + name +
        /// "TargetBinding" beside the view's class, else one of the views' own, else the property and its NAME+"Changed" event.</summary>
        internal static MvxTargetBinding Create(object target, string name)
        {
            // Custom target bindings are found by class name only among the types of the assembly
            // that declares the view's runtime type, walking up its base types. Such a class also
            // needs an existing property and an (object, PropertyInfo) constructor. MvvmCross
            // takes custom target bindings from a factory registry that the app's Setup fills.
            var property = target.GetType().GetProperties().Where(p => p.Name == name).OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault();
            var beside = property == null ? new Type[0] : target.GetType().Assembly.GetTypes();
            for (var type = target.GetType(); type != null && property != null; type = type.BaseType)
            {
                var custom = beside.FirstOrDefault(t => t.Name == type.Name + name + "TargetBinding" && typeof(MvxTargetBinding).IsAssignableFrom(t));
                if (custom != null)
                    return (MvxTargetBinding)Activator.CreateInstance(custom, target, property);
            }
            var view = MvxViewTargetBinding.Create(target, name);
            if (view != null)
                return view;
            var @event = target.GetType().GetEvent(name);
            if (@event != null && property == null)
                return new MvxEventCommandBinding(target, @event);
            if (property == null)
                throw new InvalidOperationException("No property or event " + name + " on " + target.GetType().Name);
            return new MvxPropertyInfoTargetBinding(target, property);
        }

        static int Depth(Type type) { int depth = 0; for (; type != null; type = type.BaseType) depth++; return depth; }
    }

    /// <summary>A property of the target; when the target has a NAME+"Changed" event, changes go back to the source.</summary>
    public class MvxPropertyInfoTargetBinding : MvxTargetBinding
    {
        readonly EventInfo changedEvent;
        readonly Delegate changedHandler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target)
        {
            TargetPropertyInfo = targetPropertyInfo;
            // Only this exact class subscribes to a NAME+"Changed" event and then defaults to
            // TwoWay; subclasses keep changedHandler null and default to OneWay unless they
            // override DefaultMode. In MvvmCross the plain MvxPropertyInfoTargetBinding stays
            // one-way, and listening to that event belongs to
            // MvxWithEventPropertyInfoTargetBinding.
            if (GetType() != typeof(MvxPropertyInfoTargetBinding))
                return;
            changedEvent = target.GetType().GetEvent(targetPropertyInfo.Name + "Changed");
            var invoke = changedEvent?.EventHandlerType.GetMethod("Invoke");
            if (invoke == null || invoke.GetParameters().Length != 2)
                return;
            changedHandler = Delegate.CreateDelegate(changedEvent.EventHandlerType, this,
                typeof(MvxPropertyInfoTargetBinding).GetMethod(nameof(OnChanged), BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(invoke.GetParameters()[1].ParameterType));
            changedEvent.AddEventHandler(target, changedHandler);
        }

        protected PropertyInfo TargetPropertyInfo { get; }

        public override Type TargetType { get { return TargetPropertyInfo.PropertyType; } }

        public override MvxBindingMode DefaultMode { get { return changedHandler != null ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay; } }

        public override void SetValue(object value)
        {
            TargetPropertyInfo.SetValue(Target, MvxValueMaker.MakeSafe(value, TargetPropertyInfo.PropertyType));
        }

        void OnChanged<TArgs>(object sender, TArgs args) { FireValueChanged(TargetPropertyInfo.GetValue(Target)); }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && changedHandler != null)
                changedEvent.RemoveEventHandler(Target, changedHandler);
        }
    }

    public class MvxPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding where TView : class
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo) { }

        protected TView View { get { return Target as TView; } }
    }

    /// <summary>An event of the target (Click, ItemClick, ...) that executes the bound command; a click target is
    /// enabled while the command can execute.</summary>
    internal sealed class MvxEventCommandBinding : MvxTargetBinding
    {
        readonly EventInfo @event;
        readonly Delegate handler;
        ICommand command;

        public MvxEventCommandBinding(object target, EventInfo @event) : base(target)
        {
            this.@event = @event;
            var args = @event.EventHandlerType.GetMethod("Invoke").GetParameters()[1].ParameterType;
            handler = Delegate.CreateDelegate(@event.EventHandlerType, this,
                typeof(MvxEventCommandBinding).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(args));
            @event.AddEventHandler(target, handler);
        }

        public override Type TargetType { get { return typeof(ICommand); } }

        public override void SetValue(object value)
        {
            if (command != null)
                command.CanExecuteChanged -= OnCanExecuteChanged;
            command = value as ICommand;
            if (command != null)
                command.CanExecuteChanged += OnCanExecuteChanged;
            OnCanExecuteChanged(null, EventArgs.Empty);
        }

        void OnCanExecuteChanged(object sender, EventArgs e)
        {
            if (@event.Name == "Click" && Target is View view)
                UiThread.Run(() => view.Enabled = command != null && command.CanExecute(null));
        }

        void OnEvent<TArgs>(object sender, TArgs args)
        {
            object parameter = null;
            if (args is AdapterView.ItemClickEventArgs item)
                parameter = item.Parent?.RawAdapter is MvxAdapter adapter ? adapter.GetRawItem(item.Position) : item.Parent?.GetItemAtPosition(item.Position);
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (!isDisposing)
                return;
            @event.RemoveEventHandler(Target, handler);
            if (command != null)
                command.CanExecuteChanged -= OnCanExecuteChanged;
        }
    }

    /// <summary>The views' own bindings: text, checked, error, a spinner's selected item.</summary>
    internal sealed class MvxViewTargetBinding : MvxTargetBinding
    {
        readonly Func<object> get;
        readonly Action<object> set;
        readonly Action<bool> listen;
        readonly Type type;
        readonly MvxBindingMode mode;

        MvxViewTargetBinding(object target, Type type, Func<object> get, Action<object> set, Func<Action, Action<bool>> listen, MvxBindingMode mode) : base(target)
        {
            this.type = type;
            this.get = get;
            this.set = set;
            this.mode = mode;
            if (listen != null)
            {
                this.listen = listen(() => FireValueChanged(get()));
                this.listen(true);
            }
        }

        public static MvxViewTargetBinding Create(object target, string name)
        {
            switch (target)
            {
                case TextView text when name == "Text":
                    EventHandler<Android.Text.TextChangedEventArgs> changed = null;
                    return new MvxViewTargetBinding(target, typeof(string), () => text.Text, v => { if (text.Text != (string)v) text.Text = (string)v; },
                        fire => on => { if (changed == null) changed = (s, e) => fire(); if (on) text.TextChanged += changed; else text.TextChanged -= changed; },
                        text is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay);
                case TextView text when name == "Error":
                    return new MvxViewTargetBinding(target, typeof(string), () => text.Error, v => text.SetError((string)v, null), null, MvxBindingMode.OneWay);
                case CompoundButton check when name == "Checked":
                    EventHandler<CompoundButton.CheckedChangeEventArgs> checkedChange = null;
                    return new MvxViewTargetBinding(target, typeof(bool), () => check.Checked, v => check.Checked = (bool)v,
                        fire => on => { if (checkedChange == null) checkedChange = (s, e) => fire(); if (on) check.CheckedChange += checkedChange; else check.CheckedChange -= checkedChange; },
                        MvxBindingMode.TwoWay);
                case MvxSpinner spinner when name == "SelectedItem":
                    EventHandler<AdapterView.ItemSelectedEventArgs> selected = null;
                    return new MvxViewTargetBinding(target, typeof(object), () => spinner.SelectedRawItem, v => spinner.SelectedRawItem = v,
                        fire => on => { if (selected == null) selected = (s, e) => fire(); if (on) spinner.ItemSelected += selected; else spinner.ItemSelected -= selected; },
                        MvxBindingMode.TwoWay);
                default:
                    return null;
            }
        }

        public override Type TargetType { get { return type; } }

        public override MvxBindingMode DefaultMode { get { return mode; } }

        public override void SetValue(object value) { set(MvxValueMaker.MakeSafe(value, type)); }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
                listen?.Invoke(false);
        }
    }
}

namespace Cirrious.MvvmCross.Binding.ExtensionMethods
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable items)
        {
            if (items is ICollection collection)
                return collection.Count;
            int count = 0;
            foreach (var item in items)
                count++;
            return count;
        }

        public static object ElementAt(this IEnumerable items, int position)
        {
            if (items is IList list)
                return list[position];
            foreach (var item in items)
                if (position-- == 0)
                    return item;
            throw new ArgumentOutOfRangeException(nameof(position));
        }

        public static int GetPosition(this IEnumerable items, object item)
        {
            int position = 0;
            foreach (var each in items)
            {
                if (Equals(each, item))
                    return position;
                position++;
            }
            return -1;
        }
    }
}
