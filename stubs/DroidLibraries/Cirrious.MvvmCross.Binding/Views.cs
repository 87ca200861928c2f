// Stand-in for MvvmCross 3's bindable Android lists (Cirrious.MvvmCross.Binding.Droid.Views): MvxAdapter over
// an ItemsSource (refreshed when the source collection changes), MvxListView and MvxSpinner with their
// ItemsSource and the spinner's selected item.
using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.ExtensionMethods;
using StandIn.Host;

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    public class MvxAdapter : BaseAdapter
    {
        IEnumerable itemsSource;

        public MvxAdapter(Context context) : this(context, new MvxAndroidBindingContext(context)) { }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
        }

        protected MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected Context Context { get; }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public virtual IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (ReferenceEquals(itemsSource, value))
                    return;
                if (itemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnCollectionChanged;
                itemsSource = value;
                if (itemsSource is INotifyCollectionChanged changing)
                    changing.CollectionChanged += OnCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) { UiThread.Run(NotifyDataSetChanged); }

        public override int Count { get { return itemsSource == null ? 0 : itemsSource.Count(); } }

        public virtual object GetRawItem(int position) { return itemsSource.ElementAt(position); }

        public virtual int GetPosition(object item) { return itemsSource == null ? -1 : itemsSource.GetPosition(item); }

        public override Java.Lang.Object GetItem(int position)
        {
            var item = GetRawItem(position);
            return item as Java.Lang.Object ?? new Java.Lang.Object.Boxed(item);
        }

        public override long GetItemId(int position) { return position; }

        /// <summary>Without a template of its own an item shows as its text.</summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // This stub has no ItemTemplateId, so every item shows as a TextView of its ToString
            // text, unlike MvvmCross, whose adapter inflates the item template and binds it to the
            // item.
            var view = convertView as TextView ?? new TextView(Context ?? parent?.Context);
            view.Text = GetRawItem(position)?.ToString();
            return view;
        }
    }

    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }

        public MvxListView(Context context, IAttributeSet attrs, MvxAdapter adapter) : base(context, attrs)
        {
            Adapter = adapter;
        }

        public IEnumerable ItemsSource
        {
            get { return (Adapter as MvxAdapter)?.ItemsSource; }
            set { ((MvxAdapter)Adapter).ItemsSource = value; }
        }
    }

    public class MvxSpinner : Spinner
    {
        public MvxSpinner(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }

        public MvxSpinner(Context context, IAttributeSet attrs, MvxAdapter adapter) : base(context, attrs)
        {
            Adapter = adapter;
        }

        public IEnumerable ItemsSource
        {
            get { return (Adapter as MvxAdapter)?.ItemsSource; }
            set
            {
                var adapter = (MvxAdapter)Adapter;
                adapter.ItemsSource = value;
                Adapter = adapter;
            }
        }

        /// <summary>The selected item itself (a binding's SelectedItem).</summary>
        public object SelectedRawItem
        {
            get { return SelectedItemPosition >= 0 && SelectedItemPosition < Count ? ((MvxAdapter)Adapter).GetRawItem(SelectedItemPosition) : null; }
            set
            {
                int position = ((MvxAdapter)Adapter).GetPosition(value);
                if (position >= 0 && position != SelectedItemPosition)
                    SetSelection(position);
            }
        }
    }
}
