// The stand-in phone's display: prints the top screen (its views with id name, type, text and
// state, list items, the open dialog and its buttons, the options menu, notifications) and finds
// a view by its Resource.Id name for the commands. Toasts shown since the last screen end it.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using StandIn.Host;

namespace Device
{
    public static class Screen
    {
        public static void Print(TextWriter output)
        {
            var activity = Phone.Top;
            if (activity == null)
            {
                output.WriteLine("== no activity");
                foreach (var toast in Phone.TakeToasts())
                    output.WriteLine("toast \"" + toast + "\"");
                return;
            }
            output.WriteLine("== " + activity.GetType().Name + (activity.Title != null ? " \"" + activity.Title + "\"" : ""));
            Views(output, activity.ContentRoot, 1);
            foreach (var dialog in Phone.VisibleDialogs)
            {
                output.WriteLine("== dialog" + (dialog.Title != null ? " \"" + dialog.Title + "\"" : "") + " (" + dialog.GetType().Name + ")");
                if (dialog.Message != null)
                    output.WriteLine("  message \"" + dialog.Message + "\"");
                Views(output, dialog.ContentRoot, 1);
                foreach (var button in dialog.Buttons)
                    output.WriteLine("  button " + button.Which.ToString().ToLowerInvariant() + " \"" + button.Text + "\"");
            }
            var menu = activity.OptionsMenu as Android.Views.Menu;
            if (menu != null && menu.Size() > 0)
                output.WriteLine("menu: " + string.Join(", ", menu.Items.Where(i => i.IsVisible)
                    .Select(i => (AppResources.GetName(i.ItemId, "id") ?? i.ItemId.ToString()) + " \"" + i.TitleFormatted + "\"" + (i.IsEnabled ? "" : " disabled"))));
            foreach (var notification in Phone.Notifications)
                output.WriteLine("notification " + notification.Key + ": " + notification.Value);
            foreach (var toast in Phone.TakeToasts())
                output.WriteLine("toast \"" + toast + "\"");
        }

        static void Views(TextWriter output, ViewGroup root, int depth)
        {
            foreach (var child in root.Children.ToList())
                View(output, child, depth);
        }

        static void View(TextWriter output, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var line = Describe(view);
            if (line != null)
                output.WriteLine(new string(' ', depth * 2) + line);
            int inner = line != null ? depth + 1 : depth;
            var list = view as AdapterView;
            if (list != null)
            {
                int index = 0;
                try
                {
                    foreach (var item in list.ItemViews())
                    {
                        output.WriteLine(new string(' ', inner * 2) + "[" + index++ + "]" + (item == null ? "" : " " + Summary(item)));
                        if (item is ViewGroup group)
                            Views(output, group, inner + 1);
                    }
                }
                catch (Exception e)
                {
                    output.WriteLine(new string(' ', inner * 2) + "(items fail: " + e.Message + ")");
                }
                return;
            }
            if (view is ViewGroup children)
                Views(output, children, inner);
        }

        static string Summary(View item)
        {
            return item is ViewGroup ? "" : Describe(item) ?? item.GetType().Name;
        }

        /// <summary>One line for a view worth showing: one with an id, a text, a state or items.</summary>
        static string Describe(View view)
        {
            var name = view.Id == 0 ? null : AppResources.GetName(view.Id, "id") ?? AppResources.GetName(view.Id);
            string detail = null;
            switch (view)
            {
                case CompoundButton check:
                    detail = (check.Checked ? "[x] " : "[ ] ") + Quote(check.Text);
                    break;
                case EditText edit:
                    detail = Quote(edit.Text) + (edit.Text.Length == 0 && edit.Hint != null ? " hint " + Quote(edit.Hint) : "") + (edit.Error != null ? " error " + Quote(edit.Error) : "");
                    break;
                case TextView text:
                    detail = text.Text.Length > 0 ? Quote(text.Text) : null;
                    break;
                case AbsSpinner spinner:
                    detail = "selected " + (spinner.SelectedItemPosition < 0 ? "none" : spinner.SelectedItemPosition + " " + Quote(spinner.SelectedItem?.ToString()));
                    break;
                case Android.Webkit.WebView web:
                    detail = "url " + Quote(web.Url);
                    break;
                case TimePicker time:
                    detail = time.Hour.ToString("00") + ":" + time.Minute.ToString("00");
                    break;
                case ProgressBar progress:
                    detail = progress.Indeterminate ? null : progress.Progress + "/" + progress.Max;
                    break;
            }
            if (name == null && detail == null && !(view is AdapterView))
                return null;
            return (name ?? "-") + " " + view.GetType().Name + (detail == null ? "" : " " + detail) + (view.Enabled ? "" : " disabled");
        }

        static string Quote(string text) { return "\"" + (text ?? "").Replace("\n", "\\n") + "\""; }

        /// <summary>The view of an id name: in the open dialog first, then in the top activity.</summary>
        public static View Find(string idName)
        {
            int id;
            if (!AppResources.TryGetId("id", idName, out id))
                throw new InvalidOperationException("no id named " + idName);
            var roots = Phone.VisibleDialogs.Reverse().Select(d => (View)d.ContentRoot).Concat(new View[] { Phone.Top?.ContentRoot });
            foreach (var root in roots.Where(r => r != null))
            {
                var view = root.Descendants().FirstOrDefault(v => v.Id == id && v.IsShown) ?? root.FindViewById(id);
                if (view != null)
                    return view;
            }
            throw new InvalidOperationException("no view " + idName + " on the screen");
        }

        /// <summary>The view of an id name inside that item of a shown list (a button on a list row), else null.</summary>
        public static View FindInItem(string idName, string item)
        {
            int id;
            if (!AppResources.TryGetId("id", idName, out id) || Phone.Top?.ContentRoot == null)
                return null;
            foreach (var list in Phone.Top.ContentRoot.Descendants().OfType<AdapterView>().Where(l => l.IsShown))
            {
                var views = list.ItemViews().Select(v => v?.FindViewById(id)).ToList();
                if (views.Any(v => v != null))
                    return views.ElementAtOrDefault(ItemPosition(list, item));
            }
            return null;
        }

        /// <summary>An item given by number or by (part of) its text.</summary>
        public static int ItemPosition(AdapterView list, string item)
        {
            int position;
            if (int.TryParse(item, out position))
                return position;
            var texts = list.ItemViews().Select(v => string.Join(" ", v.Descendants().OfType<TextView>().Select(t => t.Text))).ToList();
            return Match(texts, item, i => list.RawAdapter?.GetItem(i)?.ToString());
        }

        public static int ItemPosition(IListAdapter adapter, string item)
        {
            int position;
            if (int.TryParse(item, out position))
                return position;
            return Match(Enumerable.Range(0, adapter.Count).Select(i => adapter.GetItem(i)?.ToString()).ToList(), item, i => null);
        }

        static int Match(System.Collections.Generic.List<string> texts, string item, Func<int, string> itemText)
        {
            for (int i = 0; i < texts.Count; i++)
                if (texts[i] == item || itemText(i) == item)
                    return i;
            for (int i = 0; i < texts.Count; i++)
                if ((texts[i] ?? "").Contains(item) || (itemText(i) ?? "").Contains(item))
                    return i;
            throw new InvalidOperationException("no item " + item);
        }
    }
}
