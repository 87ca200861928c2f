// Stand-in device runtime: the fragment machinery shared by Android.App.Fragment and the support
// library's Fragment (lifecycle following the host activity, transactions, back stack).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace StandIn.Host
{
    /// <summary>What both fragment classes share: their lifecycle methods and their state on the device.</summary>
    public abstract class HostedFragment : Java.Lang.Object
    {
        internal FragmentManagerCore Core;
        internal ActivityState State;
        internal int ContainerId;
        internal ViewGroup Container;
        internal bool Hidden;

        public Activity HostActivity { get { return Core?.Activity; } }
        public string Tag { get; internal set; }
        public Bundle Arguments { get; set; }
        public View View { get; private set; }
        public bool IsAdded { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool IsDetached { get; internal set; }
        /// <summary>
        /// Here a fragment counts as visible only once it is started, whereas Android instead
        /// checks that the view is attached to a window.
        /// </summary>
        public bool IsVisible { get { return IsAdded && !Hidden && View != null && View.Visibility == ViewStates.Visible && State >= ActivityState.Started; } }
        bool hasOptionsMenu;
        /// <summary>Setting it remakes the activity's options menu, as Android does.</summary>
        public bool HasOptionsMenu { get { return hasOptionsMenu; } set { hasOptionsMenu = value; HostActivity?.InvalidateOptionsMenu(); } }
        public Android.Content.Res.Resources Resources { get { return Android.Content.Res.Resources.App; } }

        public string GetString(int resId) { return Resources.GetString(resId); }

        public virtual void OnAttach(Activity activity) { }
        public virtual void OnAttach(Context context) { var activity = context as Activity; if (activity != null) OnAttach(activity); }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        public void StartActivity(Intent intent) { HostActivity.StartActivity(intent); }
        public void StartActivityForResult(Intent intent, int requestCode) { Phone.StartActivity(HostActivity, intent, requestCode, this); }

        internal abstract void DeliverResult(int requestCode, Result resultCode, Intent data);
        internal virtual void CreateDialogFor(Bundle state) { }
        internal virtual void ShowDialogFor(bool show) { }
        internal virtual bool HostsViewInDialog { get { return false; } }

        /// <summary>Moves the fragment one step at a time to the state given (up or down).</summary>
        internal void MoveTo(ActivityState target)
        {
            if (target == ActivityState.Destroyed)
                target = ActivityState.Initialized;
            while (State != target)
            {
                if (State < target)
                {
                    switch (State)
                    {
                        case ActivityState.Initialized:
                            OnAttach((Context)HostActivity);
                            // Every lifecycle call here gets a null saved state, so OnCreate,
                            // OnCreateView, OnViewCreated and OnActivityCreated never receive a
                            // Bundle, unlike Android, which passes the saved state when a fragment
                            // is recreated.
                            OnCreate(null);
                            State = ActivityState.Created;
                            var inflater = LayoutInflater.From(HostActivity);
                            if (View == null)
                            {
                                View = OnCreateView(inflater, HostsViewInDialog ? null : Container, null);
                                if (View != null)
                                {
                                    if (Container != null && !HostsViewInDialog && View.Parent == null)
                                        Container.AddView(View);
                                    if (Hidden) View.Visibility = ViewStates.Gone;
                                    OnViewCreated(View, null);
                                }
                            }
                            CreateDialogFor(null);
                            OnActivityCreated(null);
                            break;
                        case ActivityState.Created:
                            OnStart();
                            State = ActivityState.Started;
                            ShowDialogFor(true);
                            break;
                        case ActivityState.Started:
                            OnResume();
                            State = ActivityState.Resumed;
                            break;
                        default:
                            return;
                    }
                }
                else
                {
                    switch (State)
                    {
                        case ActivityState.Resumed:
                            OnPause();
                            State = ActivityState.Started;
                            break;
                        case ActivityState.Started:
                            OnStop();
                            State = ActivityState.Created;
                            break;
                        case ActivityState.Created:
                            if (View != null)
                            {
                                OnDestroyView();
                                (View.Parent as ViewGroup)?.RemoveView(View);
                                View = null;
                            }
                            OnDestroy();
                            OnDetach();
                            State = ActivityState.Initialized;
                            break;
                        default:
                            State = ActivityState.Initialized;
                            break;
                    }
                }
            }
        }

    }

    /// <summary>The fragments of one activity (or one parent fragment) and their transactions.</summary>
    public sealed class FragmentManagerCore
    {
        readonly List<HostedFragment> fragments = new List<HostedFragment>();
        readonly List<Transaction> pending = new List<Transaction>();
        readonly Stack<Transaction> backStack = new Stack<Transaction>();
        ActivityState state;
        int commits;

        public FragmentManagerCore(Activity activity, HostedFragment parent = null)
        {
            Activity = activity;
            Parent = parent;
            state = parent != null ? parent.State : activity.State == ActivityState.Destroyed ? ActivityState.Initialized : activity.State;
        }

        public Activity Activity { get; }
        public HostedFragment Parent { get; }
        public int BackStackCount { get { return backStack.Count; } }

        public HostedFragment FindByTag(string tag) { return fragments.LastOrDefault(f => f.Tag == tag); }

        public HostedFragment FindById(int id) { return fragments.LastOrDefault(f => f.ContainerId == id); }

        public Transaction Begin() { return new Transaction(this); }

        ActivityState Limit(ActivityState target) { return target == ActivityState.Destroyed ? ActivityState.Initialized : target; }

        public void MoveTo(ActivityState target)
        {
            state = Limit(target);
            if (target != ActivityState.Initialized && target != ActivityState.Destroyed)
                ExecutePending();
            foreach (var fragment in fragments.ToList())
                fragment.MoveTo(state);
            if (target == ActivityState.Destroyed)
                fragments.Clear();
        }

        public bool ExecutePending()
        {
            if (pending.Count == 0)
                return false;
            foreach (var transaction in pending.ToList())
            {
                pending.Remove(transaction);
                transaction.Run(false);
            }
            return true;
        }

        public bool PopBackStack()
        {
            // The pop runs at once, as Android's popBackStackImmediate does, not queued as
            // Android's popBackStack is.
            ExecutePending();
            if (backStack.Count == 0)
                return false;
            backStack.Pop().Run(true);
            return true;
        }

        public void RemoveNow(HostedFragment fragment)
        {
            if (!fragments.Contains(fragment))
                return;
            // A removed fragment is taken down through OnDestroy and OnDetach even when its
            // transaction went on the back stack, where Android stops after OnDestroyView; popping
            // such a transaction therefore runs OnAttach and OnCreate again.
            fragment.IsRemoving = true;
            fragment.ShowDialogFor(false);
            fragment.MoveTo(ActivityState.Destroyed);
            fragments.Remove(fragment);
            fragment.IsAdded = false;
            fragment.IsRemoving = false;
            if (fragment.HasOptionsMenu)
                Activity?.InvalidateOptionsMenu();
        }

        /// <summary>Adds a fragment that a layout's &lt;fragment&gt; element names; returns its view.</summary>
        public View AddFromLayout(HostedFragment fragment, int id, string tag, ViewGroup parent)
        {
            fragment.Core = this;
            fragment.ContainerId = id;
            fragment.Tag = tag;
            fragment.IsAdded = true;
            fragments.Add(fragment);
            fragment.MoveTo(ActivityState.Created);
            fragment.Container = parent;
            if (state > ActivityState.Created)
                UiThread.Post(() => { if (fragment.IsAdded) fragment.MoveTo(state); });
            return fragment.View;
        }

        void Add(int containerId, HostedFragment fragment, string tag)
        {
            fragment.Core = this;
            fragment.ContainerId = containerId;
            if (tag != null)
                fragment.Tag = tag;
            fragment.Container = containerId == 0 ? null
                : (Parent?.View as ViewGroup)?.FindViewById(containerId) as ViewGroup ?? Activity.FindViewById(containerId) as ViewGroup;
            // Android reports a missing container view with IllegalArgumentException; this stub
            // throws IllegalStateException.
            if (containerId != 0 && fragment.Container == null)
                throw new Java.Lang.IllegalStateException("No view found for id " + (AppResources.GetName(containerId) ?? containerId.ToString()) + " for fragment " + fragment.GetType().Name);
            fragment.IsAdded = true;
            fragment.IsRemoving = false;
            fragments.Add(fragment);
            fragment.MoveTo(state);
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (var fragment in fragments.ToList())
                if (fragment.HasOptionsMenu && !fragment.Hidden && fragment.OnOptionsItemSelected(item))
                    return true;
            return false;
        }

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var fragment in fragments.ToList())
                if (fragment.HasOptionsMenu && !fragment.Hidden)
                    fragment.OnCreateOptionsMenu(menu, inflater);
        }

        public sealed class Transaction
        {
            readonly FragmentManagerCore core;
            readonly List<(string Op, int Container, HostedFragment Fragment, string Tag)> ops = new List<(string, int, HostedFragment, string)>();
            readonly List<(HostedFragment Fragment, bool Added)> done = new List<(HostedFragment, bool)>();
            bool addToBackStack;
            bool committed;

            internal Transaction(FragmentManagerCore core) { this.core = core; }

            public void Add(int container, HostedFragment fragment, string tag) { ops.Add(("add", container, fragment, tag)); }
            public void Replace(int container, HostedFragment fragment, string tag) { ops.Add(("replace", container, fragment, tag)); }
            public void Remove(HostedFragment fragment) { ops.Add(("remove", 0, fragment, null)); }

            public int Commit()
            {
                // No check is made for a commit after the activity has saved its state, a case in
                // which Android throws IllegalStateException.
                if (committed)
                    throw new Java.Lang.IllegalStateException("commit already called");
                committed = true;
                core.pending.Add(this);
                UiThread.Post(() =>
                {
                    if (core.state != ActivityState.Initialized || core.Activity.State == ActivityState.Initialized)
                        core.ExecutePending();
                });
                // The number returned counts every commit, whether or not the transaction goes on
                // the back stack, whereas Android returns the back stack entry's id, or a negative
                // number when there is none.
                return ++core.commits;
            }

            void SetHidden(HostedFragment fragment, bool hidden)
            {
                fragment.Hidden = hidden;
                if (fragment.View != null)
                    fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
                fragment.ShowDialogFor(!hidden && fragment.State >= ActivityState.Started);
                fragment.OnHiddenChanged(hidden);
            }

            internal void Run(bool reverse)
            {
                if (!reverse)
                {
                    foreach (var op in ops)
                    {
                        switch (op.Op)
                        {
                            case "add":
                                core.Add(op.Container, op.Fragment, op.Tag);
                                done.Add((op.Fragment, true));
                                break;
                            case "replace":
                                foreach (var old in core.fragments.Where(f => f.ContainerId == op.Container && f != op.Fragment).ToList())
                                {
                                    core.RemoveNow(old);
                                    done.Add((old, false));
                                }
                                core.Add(op.Container, op.Fragment, op.Tag);
                                done.Add((op.Fragment, true));
                                break;
                            case "remove":
                                core.RemoveNow(op.Fragment);
                                done.Add((op.Fragment, false));
                                break;
                            default:
                                SetHidden(op.Fragment, op.Op == "hide");
                                break;
                        }
                    }
                    if (addToBackStack)
                        core.backStack.Push(this);
                }
                else
                {
                    for (int i = done.Count - 1; i >= 0; i--)
                    {
                        if (done[i].Added)
                            core.RemoveNow(done[i].Fragment);
                        else
                            core.Add(done[i].Fragment.ContainerId, done[i].Fragment, done[i].Fragment.Tag);
                    }
                    foreach (var op in ops.Where(o => o.Op == "hide" || o.Op == "show"))
                        SetHidden(op.Fragment, op.Op == "show");
                }
            }
        }
    }
}
