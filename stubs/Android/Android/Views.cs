// Stand-in for Mono.Android's Android.Views: the view tree the device walks and prints, layout
// inflation from the app's Resources/layout XML, menus, windows and input events. Drawing and
// animation do nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using StandIn.Host;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2, StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48
    }

    public enum WindowFeatures { NoTitle = 1 }

    [Flags]
    public enum GravityFlags { Left = 3, Center = 17 }

    public enum Keycode { Enter = 66 }

    public enum KeyEventActions { Down = 0 }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
        /// <summary>
        /// Always 0 here, unlike Android, where it gives the event's Y coordinate.
        /// </summary>
        public float GetY() { return 0; }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object, IViewParent
    {
        ViewStates visibility;
        bool enabled = true;
        bool focused;
        EventHandler click;
        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        IOnKeyListener keyListener;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            var set = attrs as XmlAttributeSet;
            if (set == null)
                return;
            var id = set.Android("id");
            if (id != null)
                Id = XmlAttributeSet.IdOf(id);
            var shown = set.Android("visibility");
            if (shown != null)
                visibility = shown == "gone" ? ViewStates.Gone : shown == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (set.Android("enabled") == "false")
                enabled = false;
            var tag = set.Android("tag");
            if (tag != null)
                Tag = AppResources.Resolve(tag);
            if (set.Android("clickable") == "true")
                Clickable = true;
            var background = set.Android("background");
            if (background != null && background.StartsWith("@drawable/"))
                Background = context.Resources.GetDrawable(AppResources.GetId("drawable", background.Substring("@drawable/".Length)));
        }

        public View(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

        protected View(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context Context { get; }
        public int Id { get; set; }
        public IViewParent Parent { get; internal set; }
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Android.Content.Res.Resources Resources { get { return Android.Content.Res.Resources.App; } }
        public virtual bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool IsFocused { get { return focused; } }
        public float Alpha { get; set; } = 1f;
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public int MeasuredWidth { get { return Width; } }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int ScrollY { get; protected set; }
        public bool DrawingCacheEnabled { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; }
        public bool ScrollbarFadingEnabled { get; set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; } = new Android.Graphics.Drawables.Drawable();
        /// <summary>
        /// Always null here, unlike Android, which gives a token while the view is attached to a
        /// window.
        /// </summary>
        public Android.OS.IBinder WindowToken { get { return null; } }
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();
        public View RootView { get { View view = this; while (view.Parent is View parent) view = parent; return view; } }
        public bool IsShown { get { for (var v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return true; } }

        public virtual ViewStates Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public event EventHandler Click
        {
            add { click += value; Clickable = true; }
            remove { click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnClickListener(IOnClickListener listener) { clickListener = listener; Clickable = true; }
        public void SetOnTouchListener(IOnTouchListener listener) { touchListener = listener; }
        public void SetOnKeyListener(IOnKeyListener listener) { keyListener = listener; }

        /// <summary>A click as the device's `tap` gives it: listener and Click handlers, when enabled.</summary>
        public virtual bool PerformClick()
        {
            // A disabled view returns false and calls no handler here, unlike Android, whose
            // performClick calls the click listener whether or not the view is enabled.
            if (!Enabled)
                return false;
            bool handled = clickListener != null || click != null;
            clickListener?.OnClick(this);
            click?.Invoke(this, EventArgs.Empty);
            return handled;
        }

        public bool DispatchTouch(MotionEvent e)
        {
            if (touchListener != null && touchListener.OnTouch(this, e))
                return true;
            if (Touch == null)
                return false;
            Touch(this, new TouchEventArgs(true, e));
            return true;
        }

        /// <summary>
        /// Focus is always taken and true returned here, unlike Android, which refuses focus to a
        /// view that isn't focusable or visible.
        /// </summary>
        public bool RequestFocus()
        {
            foreach (var other in RootView.Descendants())
                if (other != this && other.focused)
                    other.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public void ClearFocus() { SetFocused(false); }

        void SetFocused(bool value)
        {
            if (focused == value)
                return;
            focused = value;
            OnFocusChanged(value);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, value));
        }

        protected virtual void OnFocusChanged(bool gainFocus) { }

        /// <summary>This view and every view under it, depth first.</summary>
        public IEnumerable<View> Descendants()
        {
            yield return this;
            var group = this as ViewGroup;
            if (group != null)
                foreach (var child in group.Children.ToList())
                    foreach (var view in child.Descendants())
                        yield return view;
        }

        public View FindViewById(int id)
        {
            if (id == 0)
                return null;
            return Descendants().FirstOrDefault(v => v.Id == id);
        }

        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

        public View FindViewWithTag(Java.Lang.Object tag)
        {
            var text = tag?.ToString();
            // A tag also matches here when its ToString text is the same, unlike Android, which
            // uses equals only.
            return Descendants().FirstOrDefault(v => v.Tag != null && (Equals(v.Tag, tag) || v.Tag.ToString() == text));
        }

        public bool PostDelayed(Action action, long delayMillis) { UiThread.PostDelayed(action, delayMillis, this); return true; }

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetX(float x) { X = x; }
        public void SetY(float y) { Y = y; }
        public float GetX() { return X; }
        public float GetY() { return Y; }
        public float X { get; set; }
        public float Y { get; set; }
        /// <summary>
        /// Ignored here, unlike Android, which keeps the minimum height for measuring.
        /// </summary>
        public void SetMinimumHeight(int minHeight) { }
        public void SetBackgroundResource(int resid)
        {
            // Only an anim animation-list resource changes the background here; for any other
            // resource it stays as it was, unlike Android, which sets the resource's drawable.
            if (AppResources.GetName(resid, "anim") != null && AppResources.LoadXml(resid, "anim").Name.LocalName == "animation-list")
                Background = new Android.Graphics.Drawables.AnimationDrawable();
        }
        /// <summary>
        /// Ignored here, unlike Android, which sets a color drawable as the background.
        /// </summary>
        public void SetBackgroundColor(Android.Graphics.Color color) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { Background = drawable; }
        public void Invalidate() { }
        public void StartAnimation(Android.Views.Animations.Animation animation) { animation?.Run(); }
        public ViewPropertyAnimator Animate() { return new ViewPropertyAnimator(); }
        /// <summary>
        /// Only this view's own X and Y are written here, unlike Android, which adds its parents'
        /// and window's offsets on screen.
        /// </summary>
        public void GetLocationOnScreen(int[] location) { location[0] = (int)X; location[1] = (int)Y; }
        public void GetWindowVisibleDisplayFrame(Android.Graphics.Rect rect) { rect.Set(0, 0, Display.Default.Width, Display.Default.Height); }
        public virtual void Draw(Android.Graphics.Canvas canvas) { OnDraw(canvas); }
        protected virtual void OnDraw(Android.Graphics.Canvas canvas) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }

        internal void Attached() { OnAttachedToWindow(); }
        internal void Detached() { OnDetachedFromWindow(); }

        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnKeyListener : IJavaObject { bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e); }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; }
            public bool Handled { get; set; }
            public bool HasFocus { get; }
        }

        public class BaseSavedState : Java.Lang.Object, Android.OS.IParcelable
        {
            protected BaseSavedState(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        }
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        /// <summary>
        /// Returns without changing the view here, unlike Android, which animates its alpha to the
        /// value.
        /// </summary>
        public ViewPropertyAnimator Alpha(float value) { return this; }
        public ViewPropertyAnimator SetDuration(long duration) { return this; }
        public ViewPropertyAnimator SetInterpolator(Android.Views.Animations.IInterpolator interpolator) { return this; }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        /// <summary>
        /// Listeners are kept nowhere and never called here, unlike Android, which calls them
        /// before each draw.
        /// </summary>
        public void AddOnPreDrawListener(IOnPreDrawListener listener) { }
        public void RemoveOnPreDrawListener(IOnPreDrawListener listener) { }
        public interface IOnPreDrawListener : IJavaObject { bool OnPreDraw(); }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>The child views in order.</summary>
        public IReadOnlyList<View> Children { get { return children; } }

        public int ChildCount { get { return children.Count; } }
        public void SetClipChildren(bool clipChildren) { }
        public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }

        public virtual void AddView(View child) { AddView(child, -1); }

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.Parent = this;
            if (index < 0 || index > children.Count)
                children.Add(child);
            else
                children.Insert(index, child);
            child.Attached();
        }

        public virtual void AddView(View child, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child, -1); }

        public virtual void RemoveView(View view)
        {
            if (view != null && children.Remove(view))
            {
                view.Parent = null;
                view.Detached();
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children.ToList())
                RemoveView(child);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
        }
    }

    /// <summary>Builds views from the app's Resources/layout XML.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        /// <summary>Extra ways to find the view class of a layout element name (the MvvmCross stand-in adds its own).</summary>
        public static readonly List<Func<string, Type>> TypeResolvers = new List<Func<string, Type>>();

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        protected LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>Hears each view this inflater makes, with its layout attributes (the binding stand-ins read MvxBind there).</summary>
        public Action<View, IAttributeSet> ViewInflated { get; set; }

        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = AppResources.LoadXml(resource, "layout");
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(element, root);
                return root;
            }
            // The root here only decides attaching; Android would also give the unattached view
            // layout parameters from the root, which this leaves unset.
            var view = Create(element, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        void AddChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                if (name == "requestFocus")
                    continue;
                if (name == "include")
                {
                    var layout = (string)child.Attribute("layout");
                    var id = AppResources.GetId("layout", layout.Substring(layout.IndexOf('/') + 1));
                    var included = Inflate(id, parent, false);
                    if (included != parent)
                    {
                        var includeId = (string)child.Attribute(AppResources.AndroidNs + "id");
                        if (includeId != null)
                            included.Id = XmlAttributeSet.IdOf(includeId);
                        parent.AddView(included);
                    }
                    continue;
                }
                var view = Create(child, parent);
                if (view != null)
                    parent.AddView(view);
            }
        }

        View Create(XElement element, ViewGroup parent)
        {
            var attrs = new XmlAttributeSet(element);
            var name = element.Name.LocalName;
            if (name == "fragment")
                return CreateFragment(attrs, parent);
            if (name == "view")
                name = (string)element.Attribute("class");
            var type = FindType(name);
            if (type == null)
                throw new InflateException("Binary XML file: Error inflating class " + name);
            View view;
            try
            {
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                view = ctor != null ? (View)ctor.Invoke(new object[] { Context, attrs })
                    : (View)Activator.CreateInstance(type, Context);
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException("Binary XML file: Error inflating class " + name + ": " + e.InnerException.Message);
            }
            var group = view as ViewGroup;
            if (group != null)
                AddChildren(element, group);
            ViewInflated?.Invoke(view, attrs);
            return view;
        }

        View CreateFragment(XmlAttributeSet attrs, ViewGroup parent)
        {
            var className = attrs.Android("name") ?? attrs.Get("class");
            var type = FindType(className);
            var activity = Context as Android.App.Activity;
            if (type == null || activity == null)
                throw new InflateException("Binary XML file: Error inflating class fragment " + className);
            var fragment = (HostedFragment)Activator.CreateInstance(type);
            var support = activity as Android.Support.V4.App.FragmentActivity;
            var core = fragment is Android.App.Fragment || support == null ? activity.FragmentManager.Core : support.SupportFragmentManager.Core;
            var id = attrs.Android("id");
            var view = core.AddFromLayout(fragment, id == null ? 0 : XmlAttributeSet.IdOf(id), attrs.Android("tag"), parent);
            if (view != null && id != null)
                view.Id = XmlAttributeSet.IdOf(id);
            return view;
        }

        /// <summary>The view class of an element name: a full name (any case), a plain Android widget name, or a resolver's answer.</summary>
        public static Type FindType(string name)
        {
            lock (types)
            {
                Type type;
                if (types.TryGetValue(name, out type))
                    return type;
                type = TypeResolvers.Select(r => r(name)).FirstOrDefault(t => t != null);
                if (type == null)
                {
                    var candidates = name.Contains('.')
                        ? new[] { name }
                        : new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name };
                    var app = AppResources.AppAssembly;
                    if (app != null)
                        foreach (var reference in app.GetReferencedAssemblies())
                            try { Assembly.Load(reference); } catch (System.IO.IOException) { }
                    var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
                    type = candidates.SelectMany(c => assemblies.Select(a => a.GetType(c, false, true))).FirstOrDefault(t => t != null);
                    if (type == null && name.Contains('.'))
                    {
                        var simple = name.Substring(name.LastIndexOf('.') + 1);
                        type = assemblies.SelectMany(a => { try { return a.GetExportedTypes(); } catch { return new Type[0]; } })
                            .FirstOrDefault(t => string.Equals(t.Name, simple, StringComparison.OrdinalIgnoreCase)
                                && (typeof(View).IsAssignableFrom(t) || typeof(HostedFragment).IsAssignableFrom(t)));
                    }
                }
                types[name] = type;
                return type;
            }
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    public sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int id, string title) { ItemId = id; TitleFormatted = title; }
        public int ItemId { get; }
        public string TitleFormatted { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
    }

    public sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> items = new List<MenuItem>();
        public Menu(Context context) { }
        public IEnumerable<IMenuItem> Items { get { return items; } }
        public int Size() { return items.Count; }
        public IMenuItem FindItem(int id) { return items.FirstOrDefault(i => i.ItemId == id); }
        /// <summary>
        /// Group and order are ignored and items keep the order they were added in, unlike Android,
        /// which sorts them by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var item = new MenuItem(itemId, title); items.Add(item); return item; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }

        /// <summary>Adds the items of Resources/menu/NAME.xml (nested menus flattened).</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in AppResources.LoadXml(menuRes, "menu").Descendants("item"))
            {
                var id = (string)item.Attribute(AppResources.AndroidNs + "id");
                var added = menu.Add(0, id == null ? 0 : XmlAttributeSet.IdOf(id), 0, AppResources.Resolve((string)item.Attribute(AppResources.AndroidNs + "title")));
                if ((string)item.Attribute(AppResources.AndroidNs + "visible") == "false") added.SetVisible(false);
                if ((string)item.Attribute(AppResources.AndroidNs + "enabled") == "false") added.SetEnabled(false);
            }
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Android.App.Activity activity, View decor) { DecorView = decor; }
        public View DecorView { get; }
        /// <summary>
        /// The mode is ignored here, and RequestFeature always returns true, whereas Android
        /// applies the mode and reports whether the feature is supported.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
        public bool RequestFeature(WindowFeatures featureId) { return true; }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();
        public Display DefaultDisplay { get { return Display.Default; } }
    }

    public class Display : Java.Lang.Object
    {
        internal static readonly Display Default = new Display();
        /// <summary>
        /// Fixed at 720 by 1280 pixels here, unlike Android, which gives the actual display's size.
        /// </summary>
        public int Width { get { return 720; } }
        public int Height { get { return 1280; } }
        /// <summary>
        /// The metrics are left unchanged here, unlike Android, which fills them in from the
        /// display.
        /// </summary>
        public void GetMetrics(DisplayMetrics metrics) { }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }

        /// <summary>A press and release in place (the device's tap on a view that only takes touches) is a single tap.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
                return listener.OnDown(e);
            return e.Action == MotionEventActions.Up && listener.OnSingleTapUp(e);
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Done = 6 }

    [Flags]
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();
        /// <summary>
        /// Always true here, with nothing hidden, unlike Android, which reports whether the
        /// keyboard was hidden for that window.
        /// </summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { return true; }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : IJavaObject { }

    public class BaseInterpolator : Java.Lang.Object, IInterpolator { }
    public class AccelerateInterpolator : BaseInterpolator { }
    public class AccelerateDecelerateInterpolator : BaseInterpolator { }

    /// <summary>An animation ends as soon as it starts: its listener hears start, then end.</summary>
    public class Animation : Java.Lang.Object
    {
        IAnimationListener listener;
        public void SetAnimationListener(IAnimationListener listener) { this.listener = listener; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run()
        {
            listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            StandIn.Host.UiThread.Post(() =>
            {
                listener?.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            });
        }

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The id is ignored and a plain animation returned here, unlike Android, which loads the
        /// animation the resource describes.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) { return new Animation(); }
    }
}
