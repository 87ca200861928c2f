// Stand-in for Mono.Android's Android.Widget: the widgets keep their state (text, checked, selection,
// adapter) so the device can print them and drive them (tap, type, check, select); layouts only hold
// their children.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using StandIn.Host;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// The duration is dropped in this stub, so a shown toast looks the same for Short and
        /// Long, unlike Android, which shows a Long toast for more time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public static Toast MakeText(Context context, int resId, ToastLength duration) { return new Toast(context.GetString(resId)); }
        public void Show() { Phone.ShowToast(text); }
        /// <summary>
        /// Cancel does nothing in this stub, unlike Android, which hides the toast if it is showing
        /// or keeps it from showing.
        /// </summary>
        public void Cancel() { }
    }

    public enum Orientation { Vertical = 1 }

    public enum LayoutRules { AlignParentTop = 10 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Orientation Orientation { get; set; }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected RelativeLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// The rule is ignored in this stub, unlike Android, which records it on the layout
            /// parameters so RelativeLayout positions the child by it.
            /// </summary>
            public void AddRule(LayoutRules verb) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Only ScrollY is set, at once; x is ignored and nothing is animated, unlike Android,
        /// which scrolls smoothly to both coordinates.
        /// </summary>
        public void SmoothScrollTo(int x, int y) { ScrollY = y; }
    }

    public class ViewAnimator : FrameLayout
    {
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Android.Views.Animations.Animation InAnimation { get; private set; } = new Android.Views.Animations.Animation();
        public Android.Views.Animations.Animation OutAnimation { get; private set; } = new Android.Views.Animations.Animation();
        /// <summary>
        /// The resource is ignored in this stub, so InAnimation and OutAnimation keep their default
        /// animations, unlike Android, which loads the animation from the resource.
        /// </summary>
        public void SetInAnimation(Context context, int resourceID) { }
        public void SetOutAnimation(Context context, int resourceID) { }

        /// <summary>Index of the one child shown.</summary>
        public int DisplayedChild
        {
            get { return Enumerable.Range(0, ChildCount).FirstOrDefault(i => GetChildAt(i).Visibility == ViewStates.Visible); }
            set { for (int i = 0; i < ChildCount; i++) GetChildAt(i).Visibility = i == value ? ViewStates.Visible : ViewStates.Gone; }
        }

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            if (ChildCount > 1)
                child.Visibility = ViewStates.Gone;
        }

        public void ShowNext() { if (ChildCount > 0) { DisplayedChild = (DisplayedChild + 1) % ChildCount; OutAnimation.Run(); InAnimation.Run(); } }
    }

    public class ViewFlipper : ViewAnimator
    {
        public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TextView : View
    {
        string text = "";
        WeakReference editorListener;

        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var set = attrs as XmlAttributeSet;
            if (set == null)
                return;
            text = AppResources.Resolve(set.Android("text")) ?? "";
            Hint = AppResources.Resolve(set.Android("hint"));
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<BeforeTextChangedEventArgs> BeforeTextChanged;

        public virtual string Text
        {
            get { return text; }
            set
            {
                var old = text;
                value = Filter(value ?? "", "");
                BeforeTextChanged?.Invoke(this, new BeforeTextChangedEventArgs(old, 0, old.Length, value.Length));
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(value)));
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return new Java.Lang.String(Text); }
            set { Text = value?.ToString(); }
        }

        public string Hint { get; set; }
        public string Error { get; private set; }
        public float TextSize { get; set; }
        public Android.Graphics.Typeface Typeface { get; set; }
        public GravityFlags Gravity { get; set; }
        public Android.Graphics.PaintFlags PaintFlags { get; set; }
        public IInputFilter[] Filters { get; private set; } = new IInputFilter[0];

        public void SetText(Java.Lang.ICharSequence value, BufferType type) { Text = value?.ToString(); }
        public void SetText(int resId) { Text = Context.GetString(resId); }
        public void Append(string value) { Text = Text + value; }
        public void Append(Java.Lang.ICharSequence value) { Text = Text + value; }
        /// <summary>
        /// Both overloads do nothing in this stub, unlike Android, which sets the text color.
        /// </summary>
        public void SetTextColor(Android.Graphics.Color color) { }
        public void SetTextColor(Android.Content.Res.ColorStateList colors) { }
        public void SetTypeface(Android.Graphics.Typeface typeface, Android.Graphics.TypefaceStyle style) { Typeface = typeface; }
        public void SetError(string error, Android.Graphics.Drawables.Drawable icon) { Error = error; }
        public void SetFilters(IInputFilter[] filters) { Filters = filters; }

        /// <summary>Runs the input filters over text going in after dest (null from a filter keeps the text).</summary>
        string Filter(string source, string dest)
        {
            foreach (var filter in Filters)
            {
                var kept = filter.FilterFormatted(new Java.Lang.String(source), 0, source.Length, new SpannableString(dest), dest.Length, dest.Length);
                if (kept != null)
                    source = kept.ToString();
            }
            return source;
        }

        /// <summary>Types the text a key at a time, as the device's keyboard does: each key goes through the input filters.</summary>
        public void TypeText(string value)
        {
            Text = "";
            foreach (var key in value)
                Text = text + Filter(key.ToString(), text);
        }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom) { }

        /// <summary>
        /// The listener is held only weakly and nothing here calls it, unlike Android, which keeps
        /// it and calls it when an editor action occurs on the field.
        /// </summary>
        public void SetOnEditorActionListener(IOnEditorActionListener listener) { editorListener = new WeakReference(listener); }

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, [GeneratedEnum] Android.Views.InputMethods.ImeAction actionId, KeyEvent e);
        }

        public enum BufferType { Spannable = 1 }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Clickable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { Clickable = true; }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }

        public IListAdapter Adapter { get; set; }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        /// <summary>Picks a suggestion: its text goes in the field, then ItemClick.</summary>
        public void PerformItemClick(int position)
        {
            Text = Adapter.GetItem(position)?.ToString();
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, this, position, position));
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            isChecked = (attrs as XmlAttributeSet)?.Android("checked") == "true";
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(this, value));
                if (value && Parent is RadioGroup group)
                    group.Checked(this);
            }
        }

        public virtual void Toggle() { Checked = !Checked; }

        public override bool PerformClick()
        {
            if (!Enabled)
                return false;
            Toggle();
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(CompoundButton buttonView, bool isChecked) { ButtonView = buttonView; IsChecked = isChecked; }
            public CompoundButton ButtonView { get; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        internal void Checked(CompoundButton button)
        {
            foreach (var other in Descendants().OfType<RadioButton>())
                if (other != button)
                    other.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        public new class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Drawable starts as a new AnimationDrawable, and SetImageResource leaves it unchanged,
        /// unlike Android, where it is null until an image is set and SetImageResource replaces it.
        /// </summary>
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; } = new Android.Graphics.Drawables.AnimationDrawable();
        public void SetImageResource(int resId) { }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; }
        public void SetAlpha(int alpha) { }
        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Progress is not clamped here, so values below zero or above Max are kept as given,
        /// unlike Android, which limits progress to the range from zero to Max.
        /// </summary>
        public virtual int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int KeyProgressIncrement { get; set; }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public override int Progress
        {
            get { return base.Progress; }
            set { if (base.Progress == value) return; base.Progress = value; ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, false)); }
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class TimePicker : FrameLayout
    {
        int hour = DateTime.Now.Hour;
        int minute = DateTime.Now.Minute;

        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<TimeChangedEventArgs> TimeChanged;

        public int Hour { get { return hour; } set { hour = value; Changed(); } }
        public int Minute { get { return minute; } set { minute = value; Changed(); } }
        public Java.Lang.Integer CurrentHour { get { return new Java.Lang.Integer(hour); } set { Hour = value.IntValue(); } }
        public Java.Lang.Integer CurrentMinute { get { return new Java.Lang.Integer(minute); } set { Minute = value.IntValue(); } }
        public bool Is24HourView { get; private set; }
        public void SetIs24HourView(bool is24HourView) { Is24HourView = is24HourView; }

        void Changed() { TimeChanged?.Invoke(this, new TimeChangedEventArgs(this, hour, minute)); }

        public class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }
            public TimePicker View { get; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    public class DatePicker : FrameLayout
    {
        IOnDateChangedListener listener;

        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int Year { get; private set; } = System.DateTime.Now.Year;
        public int Month { get; private set; } = System.DateTime.Now.Month - 1;
        public int DayOfMonth { get; private set; } = System.DateTime.Now.Day;

        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
        {
            Year = year; Month = monthOfYear; DayOfMonth = dayOfMonth;
            // The listener is stored but never called in this stub, unlike Android, which calls it
            // when the user changes the date.
            listener = onDateChangedListener;
        }

        public interface IOnDateChangedListener : IJavaObject
        {
            void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
        }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        internal event EventHandler Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool IsEnabled(int position) { return true; }
        public virtual int ViewTypeCount { get { return 1; } }
        public virtual int GetItemViewType(int position) { return 0; }
        public virtual void NotifyDataSetChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        public virtual void NotifyDataSetInvalidated() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { var item = this[position]; return item as Java.Lang.Object ?? new Java.Lang.Object.Boxed(item); }
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        int dropDownResource;
        protected readonly List<object> items;

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects)
        {
            this.context = context;
            this.resource = resource;
            items = objects?.Cast<object>().ToList() ?? new List<object>();
        }

        public override int Count { get { return items.Count; } }
        public override Java.Lang.Object GetItem(int position) { var item = items[position]; return item as Java.Lang.Object ?? new Java.Lang.Object.Boxed(item); }
        public override long GetItemId(int position) { return position; }
        public void SetDropDownViewResource(int resource) { dropDownResource = resource; }
        /// <summary>
        /// The flag is ignored in this stub, so AddAll and Clear always notify, unlike Android,
        /// where passing false stops those calls from notifying.
        /// </summary>
        public void SetNotifyOnChange(bool notifyOnChange) { }

        public override View GetView(int position, View convertView, ViewGroup parent) { return Make(resource, position, parent); }

        View Make(int layout, int position, ViewGroup parent)
        {
            View view;
            // A layout that cannot be found gives a plain TextView here, and the text goes in the
            // first TextView found beneath the root; Android instead throws when the layout is
            // missing or when the view for the text is not a TextView.
            try { view = LayoutInflater.From(context).Inflate(layout, parent, false); }
            catch (Android.Content.Res.Resources.NotFoundException) { view = new TextView(context); }
            var text = view as TextView ?? view.Descendants().OfType<TextView>().FirstOrDefault();
            if (text != null)
                text.Text = items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects?.ToList()) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects?.ToList()) { }

        public new T GetItem(int position) { return (T)items[position]; }
        public int GetPosition(T item) { return items.IndexOf(item); }
        public void AddAll(ICollection<T> collection) { items.AddRange(collection.Cast<object>()); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal event EventHandler Changed;
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual bool AreAllItemsEnabled() { return true; }
        public virtual void NotifyDataSetChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        public virtual void NotifyDataSetInvalidated() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>An adapter view: its items are the views its adapter makes (the device prints and taps them).</summary>
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public abstract IAdapter RawAdapter { get; }
        public int Count { get { return RawAdapter?.Count ?? 0; } }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        IOnItemClickListener itemClickListener;

        public int SelectedItemPosition { get; protected set; } = -1;
        public Java.Lang.Object SelectedItem { get { return SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null; } }
        public Java.Lang.Object GetItemAtPosition(int position) { return RawAdapter?.GetItem(position); }

        /// <summary>The views of the adapter's items, made afresh.</summary>
        public virtual IEnumerable<View> ItemViews()
        {
            var adapter = RawAdapter;
            for (int i = 0; i < (adapter?.Count ?? 0); i++)
                yield return adapter.GetView(i, null, this);
        }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            itemClickListener?.OnItemClick(this, view, position, id);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return ItemClick != null || itemClickListener != null;
        }

        int notified = -1;

        /// <summary>Moves the selection; ItemSelected follows on the UI thread when it changed, as after a layout pass.</summary>
        protected void Select(int position)
        {
            SelectedItemPosition = position;
            UiThread.Post(() =>
            {
                if (notified == SelectedItemPosition)
                    return;
                notified = SelectedItemPosition;
                if (notified < 0)
                    NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
                else
                    ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, notified, RawAdapter.GetItemId(notified)));
            });
        }

        protected void ResetSelection() { notified = -1; }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
    }

    public class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;

        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual T Adapter
        {
            get { return adapter; }
            set { adapter = value; AdapterChanged(); }
        }

        public override IAdapter RawAdapter { get { return adapter; } }

        protected virtual void AdapterChanged() { }
    }

    public class AbsListView : AdapterView<IListAdapter>
    {
        public AbsListView(Context context) : base(context) { }
        public AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// This does nothing in this stub, unlike Android, which scrolls the list until the item at
        /// that position is visible.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ExpandableListView : ListView
    {
        IExpandableListAdapter expandable;
        readonly HashSet<int> expanded = new HashSet<int>();

        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<ChildClickEventArgs> ChildClick;

        public void SetAdapter(IExpandableListAdapter adapter) { expandable = adapter; }
        public void SetGroupIndicator(Android.Graphics.Drawables.Drawable groupIndicator) { }
        public bool ExpandGroup(int groupPos) { return expanded.Add(groupPos); }

        public override IEnumerable<View> ItemViews()
        {
            if (expandable == null)
                yield break;
            for (int g = 0; g < expandable.GroupCount; g++)
            {
                yield return expandable.GetGroupView(g, expanded.Contains(g), null, this);
                if (expanded.Contains(g))
                    for (int c = 0, n = expandable.GetChildrenCount(g); c < n; c++)
                        yield return expandable.GetChildView(g, c, c == n - 1, null, this);
            }
        }

        /// <summary>A tap on the flat position: a group header toggles (unless handled), a child is clicked.</summary>
        public override bool PerformItemClick(View view, int position, long id)
        {
            if (expandable == null)
                return base.PerformItemClick(view, position, id);
            int flat = 0;
            for (int g = 0; g < expandable.GroupCount; g++, flat++)
            {
                if (flat == position)
                {
                    var args = new GroupClickEventArgs(false, this, view, g, g);
                    GroupClick?.Invoke(this, args);
                    if (!args.Handled && !expanded.Remove(g))
                        expanded.Add(g);
                    return true;
                }
                if (expanded.Contains(g))
                {
                    int n = expandable.GetChildrenCount(g);
                    if (position <= flat + n)
                    {
                        ChildClick?.Invoke(this, new ChildClickEventArgs(false, this, view, g, position - flat - 1, 0));
                        return true;
                    }
                    flat += n;
                }
            }
            return false;
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }
    }

    public class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        public AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override void AdapterChanged()
        {
            ResetSelection();
            Select(Count > 0 ? 0 : -1);
            if (Adapter is BaseAdapter adapter)
                adapter.Changed += (sender, e) => { if (sender == (object)Adapter && (SelectedItemPosition < 0 || SelectedItemPosition >= Count)) Select(Count > 0 ? 0 : -1); };
        }

        public void SetSelection(int position) { Select(position); }

    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
