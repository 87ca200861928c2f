// Stand-in for MvvmCross 3's binding contexts and fluent binding sets (Cirrious.MvvmCross.Binding.BindingContext,
// Cirrious.MvvmCross.Binding.Droid.BindingContext): a context holds the bindings of a view and hands
// them its data context (the view model); CreateBindingSet / Bind / For / To / WithConversion / TwoWay /
// Apply make those bindings; the Android context inflates layouts for its view.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Android.Content;
using Android.Views;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Bindings;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        event EventHandler DataContextChanged;
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<IMvxUpdateableBinding> bindings = new List<IMvxUpdateableBinding>();
        object dataContext;

        public MvxBindingContext(object dataContext = null) { this.dataContext = dataContext; }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get { return dataContext; }
            set
            {
                if (ReferenceEquals(dataContext, value))
                    return;
                dataContext = value;
                foreach (var binding in bindings.ToArray())
                    binding.DataContext = value;
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            bindings.Add(binding);
            binding.DataContext = dataContext;
        }

        public void ClearAllBindings()
        {
            foreach (var binding in bindings)
                binding.Dispose();
            bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget view)
            where TOwningTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(view);
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        readonly TOwningTarget owner;
        readonly List<IMvxFluentBindingDescription> descriptions = new List<IMvxFluentBindingDescription>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner) { this.owner = owner; }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(childTarget);
            descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in descriptions)
                description.Apply(owner.BindingContext);
            descriptions.Clear();
        }
    }

    public interface IMvxFluentBindingDescription
    {
        void Apply(IMvxBindingContext context);
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxFluentBindingDescription where TTarget : class
    {
        readonly TTarget target;
        string targetName;
        string sourcePath;
        IMvxValueConverter converter;
        object converterParameter;
        MvxBindingMode mode;

        public MvxFluentBindingDescription(TTarget target) { this.target = target; }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName) { targetName = targetPropertyName; return this; }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath) { return For(Path(targetPropertyPath.Body)); }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath) { sourcePath = sourcePropertyPath; return this; }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty) { return To(Path(sourceProperty.Body)); }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            return WithConversion(MvxValueConverters.Find(converterName), converterParameter);
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            this.converter = converter;
            this.converterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode) { this.mode = mode; return this; }

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() { return Mode(MvxBindingMode.TwoWay); }

        void IMvxFluentBindingDescription.Apply(IMvxBindingContext context)
        {
            if (target == null)
            {
                MvxBindingTrace.Trace("No target for the binding of " + sourcePath);
                return;
            }
            if (targetName == null)
                throw new InvalidOperationException("The binding of " + sourcePath + " names no target property (For)");
            var targetBinding = MvxTargetBinding.Create(target, targetName);
            context.RegisterBinding(target, new MvxFullBinding(sourcePath, targetBinding, converter, converterParameter, mode));
        }

        /// <summary>"A.B.C" from x => x.A.B.C.</summary>
        static string Path(Expression body)
        {
            var parts = new List<string>();
            while (body is UnaryExpression unary)
                body = unary.Operand;
            // Only member accesses are walked here, so an indexer or method call in the lambda
            // ends the path (x => x.Items[0].Name gives "Name"), while the MvvmCross property
            // expression parser also reads indexers.
            for (var member = body as MemberExpression; member != null; member = member.Expression as MemberExpression)
                parts.Insert(0, member.Member.Name);
            return string.Join(".", parts);
        }
    }
}

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId, ViewGroup viewGroup);
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        readonly Func<Context> context;

        public MvxAndroidBindingContext(Context context, object dataContext = null) : this(() => context, dataContext) { }

        internal MvxAndroidBindingContext(Func<Context> context, object dataContext = null) : base(dataContext) { this.context = context; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup) { return BindingInflate(resourceId, viewGroup, viewGroup != null); }

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent)
        {
            // The layout is inflated only through the platform LayoutInflater, so MvxBind
            // attributes in it create no bindings in this stub, unlike MvvmCross, whose binding
            // inflate also reads those attributes and binds the new views to this context.
            return LayoutInflater.From(context()).Inflate(resourceId, viewGroup, attachToParent);
        }
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
        }
    }
}
