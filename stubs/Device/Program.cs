// The stand-in phone: starts the app's Application class and its launcher activity on the Android
// stand-in, then reads commands from standard input and prints what the top screen shows.
//   dotnet run --project stubs/Device [-- --app App.dll] [--resources FOLDER]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using StandIn;
using StandIn.Host;

namespace Device
{
    public static class Program
    {
        const int IdleTimeout = 15000;

        public static int Main(string[] args)
        {
            var options = Options(args);
            Phone.Out = Console.Out;
            UiThread.Crashed += e => Phone.Say("[crash] " + Describe(e));
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Phone.Say("[crash] " + Describe((Exception)e.ExceptionObject));
            if (options.ContainsKey("log"))
                Phone.LogOut = Console.Out;

            string path;
            var app = options.TryGetValue("app", out path) ? Assembly.LoadFrom(Path.GetFullPath(path)) : Assembly.Load(new AssemblyName("MelreNex.Droid.NZ"));
            AppResources.AppAssembly = app;
            if (options.TryGetValue("resources", out path))
                AppResources.Folder = Path.GetFullPath(path);
            else if (!Directory.Exists(AppResources.Folder))
                AppResources.Folder = Path.Combine(Path.GetDirectoryName(app.Location), "Resources");

            var types = Types(app);
            var applicationType = types.FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null && typeof(Application).IsAssignableFrom(t))
                ?? types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
            var launcher = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);
            if (launcher == null)
            {
                Console.Error.WriteLine("The app " + app.GetName().Name + " has no [Activity(MainLauncher = true)] activity.");
                return 1;
            }
            try
            {
                if (applicationType != null)
                    Phone.StartApplication(applicationType);
                else
                    Phone.UseDefaultApplication();
            }
            catch (Exception e)
            {
                Phone.Say("[crash] " + Describe(e));
                Phone.UseDefaultApplication();
            }
            Phone.StartActivity(Phone.App, new Intent(Phone.App, launcher).SetAction(Intent.ActionMain), -1);
            UiThread.WaitIdle(IdleTimeout);
            UiThread.Invoke(() => Screen.Print(Console.Out));

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                if (line == "quit")
                    break;
                try
                {
                    Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[error] " + Describe(e));
                }
                Console.Out.Flush();
            }
            return 0;
        }

        static Dictionary<string, string> Options(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
                if (args[i].StartsWith("--"))
                    options[args[i].Substring(2)] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "";
            return options;
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static string Describe(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            var where = e.StackTrace?.Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0);
            return e.GetType().Name + ": " + e.Message + (where == null ? "" : " (" + where + ")");
        }

        static void Run(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var rest = words.Length > 2 ? line.Substring(line.IndexOf(words[1], words[0].Length) + words[1].Length).Trim() : null;
            switch (words[0])
            {
                case "screen":
                    UiThread.Invoke(() => Screen.Print(Console.Out));
                    return;
                case "tap":
                    UiThread.Invoke(() => { var inItem = rest == null ? null : Screen.FindInItem(words[1], rest); Tap(inItem ?? Screen.Find(words[1]), inItem == null ? rest : null); });
                    break;
                case "type":
                    UiThread.Invoke(() =>
                    {
                        var view = Screen.Find(words[1]);
                        var text = view as TextView ?? (view as ViewGroup)?.Descendants().OfType<EditText>().FirstOrDefault(e => e.IsShown) ?? throw new InvalidOperationException(words[1] + " takes no text");
                        text.RequestFocus();
                        text.TypeText(rest ?? "");
                    });
                    break;
                case "check":
                    UiThread.Invoke(() => (Screen.Find(words[1]) as CompoundButton ?? throw new InvalidOperationException(words[1] + " is no check box")).PerformClick());
                    break;
                case "select":
                    UiThread.Invoke(() => Select(Screen.Find(words[1]), rest));
                    break;
                case "menu":
                    UiThread.Invoke(() => Menu(words[1]));
                    break;
                case "back":
                    UiThread.Invoke(Phone.Back);
                    break;
                case "button":
                    UiThread.Invoke(() => Button(words[1]));
                    break;
                case "gps":
                    DeviceState.SetPosition(Number(words[1]), Number(words[2]), words.Length > 3 ? Number(words[3]) : 0, words.Length > 4 ? DateTimeOffset.Parse(words[4], System.Globalization.CultureInfo.InvariantCulture) : (DateTimeOffset?)null);
                    break;
                case "network":
                    UiThread.Invoke(() => Phone.SetNetwork(words[1] == "on"));
                    break;
                case "push":
                    Push(words.Skip(1));
                    break;
                case "notification":
                    UiThread.Invoke(() => (Phone.Notifications.TryGetValue(int.Parse(words[1]), out var shown) ? shown.ContentIntent : throw new InvalidOperationException("no notification " + words[1]))?.Send());
                    break;
                case "wait":
                    if (words.Length > 1)
                        System.Threading.Thread.Sleep(int.Parse(words[1]));
                    break;
                default:
                    Console.WriteLine("[error] unknown command " + words[0] + " (screen, tap, type, check, select, menu, back, button, gps, network, push, notification, wait, quit)");
                    return;
            }
            if (!UiThread.WaitIdle(IdleTimeout))
                Console.WriteLine("[busy] the app is still working");
        }

        static double Number(string text) { return double.Parse(text, System.Globalization.CultureInfo.InvariantCulture); }

        static void Tap(View view, string item)
        {
            if (item != null)
            {
                var list = view as AdapterView;
                if (list != null)
                {
                    int position = Screen.ItemPosition(list, item);
                    list.PerformItemClick(list.ItemViews().ElementAtOrDefault(position), position, list.RawAdapter?.GetItemId(position) ?? position);
                    return;
                }
                var shown = (view as ViewGroup)?.Descendants().OfType<TextView>().FirstOrDefault(t => t.IsShown && t.Text == item);
                if (shown != null)
                {
                    Tap(shown, null);
                    return;
                }
                var auto = view as AutoCompleteTextView ?? throw new InvalidOperationException("the view has no items");
                auto.PerformItemClick(Screen.ItemPosition(auto.Adapter, item));
                return;
            }
            if (!view.IsShown)
                throw new InvalidOperationException("the view is not shown");
            if (!view.Enabled)
                throw new InvalidOperationException("the view is disabled");
            if (view is TextView text)
                text.RequestFocus();
            if (!(view.Clickable && view.PerformClick()) && !(view.DispatchTouch(new MotionEvent { Action = MotionEventActions.Down }) & view.DispatchTouch(new MotionEvent { Action = MotionEventActions.Up })))
                Console.WriteLine("[tap] nothing answers a tap there");
        }

        static void Select(View view, string item)
        {
            if (view is AbsSpinner spinner)
                spinner.SetSelection(Screen.ItemPosition(spinner, item));
            else if (view is AutoCompleteTextView auto)
                auto.PerformItemClick(Screen.ItemPosition(auto.Adapter, item));
            else if (view is AdapterView list)
                Tap(list, item);
            else if (view is SeekBar bar)
                bar.Progress = int.Parse(item);
            else if (view is TimePicker time)
            {
                time.Hour = int.Parse(item.Split(':')[0]);
                time.Minute = int.Parse(item.Split(':')[1]);
            }
            else
                throw new InvalidOperationException("the view has no items");
        }

        static void Menu(string id)
        {
            var activity = Phone.Top ?? throw new InvalidOperationException("no activity");
            var menu = activity.EnsureOptionsMenu();
            int value = id == "home" ? Android.Resource.Id.Home : AppResources.TryGetId("id", id, out var found) ? found : throw new InvalidOperationException("no id " + id);
            var item = menu.FindItem(value) ?? (value == Android.Resource.Id.Home ? new Android.Views.Menu(activity).Add(0, value, 0, "Up")
                : throw new InvalidOperationException("the menu has no item " + id));
            if (!item.IsEnabled)
                throw new InvalidOperationException("the menu item is disabled");
            activity.OnMenuItemSelected(0, item);
        }

        static void Button(string which)
        {
            var dialog = Phone.VisibleDialogs.LastOrDefault() ?? throw new InvalidOperationException("no dialog is open");
            var button = which == "positive" ? DialogButtonType.Positive : which == "negative" ? DialogButtonType.Negative : DialogButtonType.Neutral;
            if (!dialog.Press(button))
                throw new InvalidOperationException("the dialog has no " + which + " button");
        }

        static void Push(IEnumerable<string> pairs)
        {
            var data = pairs.Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            var handler = Phone.PushHandler;
            if (handler == null)
            {
                Console.WriteLine("[push] no messaging service takes the message");
                return;
            }
            UiThread.BeginWork();
            System.Threading.Tasks.Task.Run(() =>
            {
                try { handler(data); }
                catch (Exception e) { UiThread.Report(e); }
                finally { UiThread.EndWork(); }
            });
        }
    }
}
