// Stand-in for MvvmCross 3's Android views (Cirrious.MvvmCross.Droid.Views, .Fragging, .Fragging.Fragments,
// .FullFragging.Fragments): activities and fragments that own a binding context whose data context is
// their view model. An activity started without a view model makes the one its ViewModel property
// names: built through Mvx with constructor injection, then Init (with the parameters ShowViewModel
// gave) and Start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;

namespace Cirrious.MvvmCross.Droid.Views
{
    /// <summary>
    /// MvxActivity mirrors MvvmCross's activity, but on recreation it keeps nothing from a saved
    /// bundle (see OnCreate).
    /// </summary>
    public class MvxActivity : Activity, IMvxBindingContextOwner
    {
        public MvxActivity() { BindingContext = new MvxAndroidBindingContext(this); }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get { return BindingContext; } set { BindingContext = (IMvxAndroidBindingContext)value; } }

        public object DataContext { get { return BindingContext.DataContext; } set { BindingContext.DataContext = value; } }

        public object ViewModel { get { return DataContext; } set { DataContext = value; OnViewModelSet(); } }

        protected virtual void OnViewModelSet() { }

        /// <summary>
        /// The bundle is not used. A recreated activity with no view model gets a fresh one from
        /// Load and no saved state is handed back, whereas MvvmCross also reloads the view model's
        /// saved state from the bundle.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (ViewModel == null)
                ViewModel = MvxViewModelLoader.Load(GetType(), Intent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            BindingContext.ClearAllBindings();
        }
    }

    /// <summary>Makes the view model of a view: its type is the one of the view's (most derived) ViewModel property.</summary>
    internal static class MvxViewModelLoader
    {
        internal const string LaunchDataKey = "MvxLaunchData";
        /// <summary>
        /// Only the key goes into the intent; the parameter object stays in this process-wide
        /// dictionary, whereas MvvmCross serializes the request into the intent itself. Load
        /// removes the entry, so a second start from the same intent gets no parameters, and
        /// neither does a start after the process restarts.
        /// </summary>
        static readonly Dictionary<string, object> launchData = new Dictionary<string, object>();

        /// <summary>Keeps the parameters of a ShowViewModel request for the activity it starts.</summary>
        public static string Keep(object parameters)
        {
            var key = Guid.NewGuid().ToString("N");
            lock (launchData)
                launchData[key] = parameters;
            return key;
        }

        public static Type ViewModelType(Type viewType)
        {
            return viewType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == "ViewModel")
                .OrderByDescending(p => Depth(p.DeclaringType)).Select(p => p.PropertyType).FirstOrDefault();
        }

        static int Depth(Type type) { int depth = 0; for (; type != null; type = type.BaseType) depth++; return depth; }

        public static object Load(Type viewType, Intent intent)
        {
            var type = ViewModelType(viewType);
            if (type == null || type == typeof(object) || type.IsAbstract || type.IsInterface)
                return null;
            object parameters = null;
            var key = intent?.GetStringExtra(LaunchDataKey);
            if (key != null)
                lock (launchData)
                    launchData.Remove(key, out parameters);
            try
            {
                var viewModel = typeof(Mvx).GetMethod(nameof(Mvx.IocConstruct)).MakeGenericMethod(type).Invoke(null, null);
                var init = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == "Init");
                init?.Invoke(viewModel, init.GetParameters().Select(p => Argument(p, parameters)).ToArray());
                type.GetMethod("Start", Type.EmptyTypes)?.Invoke(viewModel, null);
                return viewModel;
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>An Init argument: the request's object itself, its property of the same name, or an object filled from its properties.</summary>
        static object Argument(ParameterInfo parameter, object parameters)
        {
            var type = parameter.ParameterType;
            if (parameters != null && type.IsInstanceOfType(parameters))
                return parameters;
            var plain = Nullable.GetUnderlyingType(type) ?? type;
            if (plain.IsPrimitive || plain.IsEnum || plain == typeof(string) || plain == typeof(decimal) || plain == typeof(DateTime) || plain == typeof(Guid))
            {
                var source = parameters?.GetType().GetProperty(parameter.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                return MvxValueMaker.MakeSafe(source != null ? source.GetValue(parameters) : parameter.HasDefaultValue ? parameter.DefaultValue : null, type);
            }
            if (type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            var made = Activator.CreateInstance(type);
            foreach (var property in parameters?.GetType().GetProperties() ?? new PropertyInfo[0])
            {
                var target = type.GetProperty(property.Name);
                if (target != null && target.CanWrite && property.CanRead && target.PropertyType.IsAssignableFrom(property.PropertyType))
                    target.SetValue(made, property.GetValue(parameters));
            }
            return made;
        }
    }
}

namespace Cirrious.MvvmCross.Droid.Fragging
{
    public class MvxFragmentActivity : Android.Support.V4.App.FragmentActivity, IMvxBindingContextOwner
    {
        public MvxFragmentActivity() { BindingContext = new MvxAndroidBindingContext(this); }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get { return BindingContext; } set { BindingContext = (IMvxAndroidBindingContext)value; } }

        public object DataContext { get { return BindingContext.DataContext; } set { BindingContext.DataContext = value; } }

        public object ViewModel { get { return DataContext; } set { DataContext = value; OnViewModelSet(); } }

        protected virtual void OnViewModelSet() { }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (ViewModel == null)
                ViewModel = Views.MvxViewModelLoader.Load(GetType(), Intent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            BindingContext.ClearAllBindings();
        }
    }
}

namespace Cirrious.MvvmCross.Droid.Fragging.Fragments
{
    public class MvxFragment : Android.Support.V4.App.Fragment, IMvxBindingContextOwner
    {
        IMvxAndroidBindingContext bindingContext;

        /// <summary>Made on first use, over the activity the fragment is in.</summary>
        public IMvxAndroidBindingContext BindingContext
        {
            get { return bindingContext ?? (bindingContext = new MvxAndroidBindingContext(() => HostActivity)); }
            set { bindingContext = value; }
        }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get { return BindingContext; } set { BindingContext = (IMvxAndroidBindingContext)value; } }

        public object DataContext { get { return BindingContext.DataContext; } set { BindingContext.DataContext = value; } }

        public object ViewModel { get { return DataContext; } set { DataContext = value; OnViewModelSet(); } }

        protected virtual void OnViewModelSet() { }

        public override void OnDestroy()
        {
            base.OnDestroy();
            BindingContext.ClearAllBindings();
        }
    }

    /// <summary>
    /// Unlike MvvmCross's dialog fragment, this stub has no DataContext or ViewModel property, so a
    /// view model is reached only through BindingContext.DataContext.
    /// </summary>
    public class MvxDialogFragment : Android.Support.V4.App.DialogFragment, IMvxBindingContextOwner
    {
        IMvxAndroidBindingContext bindingContext;

        public IMvxAndroidBindingContext BindingContext
        {
            get { return bindingContext ?? (bindingContext = new MvxAndroidBindingContext(() => HostActivity)); }
            set { bindingContext = value; }
        }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get { return BindingContext; } set { BindingContext = (IMvxAndroidBindingContext)value; } }

        public override void OnDestroy()
        {
            base.OnDestroy();
            BindingContext.ClearAllBindings();
        }
    }

    public static class MvxFragmentExtensions
    {
        /// <summary>Gives the fragment its binding context, its data context the fragment's view model.</summary>
        public static void EnsureBindingContextIsSet(this IMvxBindingContextOwner fragment, Bundle savedInstanceState)
        {
            if (fragment.BindingContext == null)
                fragment.BindingContext = new MvxAndroidBindingContext(Application.Context);
        }
    }
}

namespace Cirrious.MvvmCross.Droid.FullFragging.Fragments
{
    /// <summary>
    /// This one also has no DataContext or ViewModel property, unlike MvvmCross's class.
    /// </summary>
    public class MvxDialogFragment : Android.App.DialogFragment, IMvxBindingContextOwner
    {
        IMvxAndroidBindingContext bindingContext;

        public IMvxAndroidBindingContext BindingContext
        {
            get { return bindingContext ?? (bindingContext = new MvxAndroidBindingContext(() => HostActivity)); }
            set { bindingContext = value; }
        }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get { return BindingContext; } set { BindingContext = (IMvxAndroidBindingContext)value; } }

    }
}
