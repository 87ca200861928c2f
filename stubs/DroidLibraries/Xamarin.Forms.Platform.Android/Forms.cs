// Stand-in for the Android half of Xamarin.Forms (Xamarin.Forms.Platform.Android): Forms.Init gives the
// served Xamarin.Forms core its platform services over the stand-in device (its UI thread, timers,
// assemblies) and registers the app's exported renderers, EntryRenderer shows an Entry as an EditText,
// and a ContentPage's fragment shows its layout, images, entries (through the registered renderer) and
// buttons as Android views.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using StandIn.Host;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Both arguments are ignored here, and only platform services and renderers are set up;
        /// Xamarin.Forms keeps the context for later platform calls and sets up more than this.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new DevicePlatformServices();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        sealed class DevicePlatformServices : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();

            public bool IsInvokeRequired { get { return !UiThread.IsCurrent; } }
            /// <summary>
            /// Always Light here; Xamarin.Forms on Android reads the device's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme { get { return OSAppTheme.Light; } }
            public string RuntimePlatform { get { return Device.Android; } }
            public void BeginInvokeOnMainThread(Action action) { UiThread.Post(action); }
            public Ticker CreateTicker() { return new DeviceTicker(); }
            public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }
            public string GetHash(string input) { return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant(); }
            public string GetMD5Hash(string input) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant(); }
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) { return size == NamedSize.Micro ? 10 : size == NamedSize.Small ? 14 : size == NamedSize.Large ? 22 : size == NamedSize.Title ? 24 : 18; }
            /// <summary>
            /// Every name gives Color.Default here, where Xamarin.Forms on Android maps names to
            /// platform colors.
            /// </summary>
            public Color GetNamedColor(string name) { return Color.Default; }
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { return http.GetStreamAsync(uri, cancellationToken); }
            /// <summary>
            /// Throws here; Xamarin.Forms on Android hands out the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() { throw new NotSupportedException("No isolated storage on the stand-in device"); }
            /// <summary>
            /// Only reports the URI here; Xamarin.Forms on Android starts a view intent for it.
            /// </summary>
            public void OpenUriAction(Uri uri) { Phone.Say("[intent] view " + uri); }
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                UiThread.PostDelayed(() => { if (callback()) StartTimer(interval, callback); }, (long)interval.TotalMilliseconds);
            }
            public void QuitApplication() { Phone.FinishAll(); }
            /// <summary>
            /// Returns the constraints unmeasured; Xamarin.Forms measures the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) { return new SizeRequest(new Size(widthConstraint, heightConstraint)); }
        }

        sealed class DeviceTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer() { timer = new Timer(_ => UiThread.Post(() => SendSignals()), null, 16, 16); }

            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }
    }
}

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class PageExtensions
    {
        public static global::Android.App.Fragment CreateFragment(this ContentPage view, global::Android.Content.Context context) { return new EmbeddedFragment(view); }

        sealed class EmbeddedFragment : global::Android.App.Fragment
        {
            readonly ContentPage page;

            public EmbeddedFragment(ContentPage page) { this.page = page; }

            public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
            {
                return NativeView(page.Content, inflater.Context);
            }

            static global::Android.Views.View NativeView(View element, global::Android.Content.Context context)
            {
                switch (element)
                {
                    case ContentView content:
                        return NativeView(content.Content, context);
                    // Children go into a horizontal LinearLayout and are not sized or placed by
                    // the Forms layout, as they are in Xamarin.Forms.
                    case Layout<View> layout:
                        var group = new global::Android.Widget.LinearLayout(context);
                        foreach (var child in layout.Children)
                            group.AddView(NativeView(child, context));
                        return group;
                    case Entry entry:
                        var renderer = (EntryRenderer)Activator.CreateInstance(Registrar.Registered.GetHandlerType(typeof(Entry)), context);
                        renderer.SetElement(entry);
                        return renderer;
                    case Button button:
                        var native = new global::Android.Widget.Button(context) { Text = button.Text };
                        native.Click += (sender, e) => ((IButtonController)button).SendClicked();
                        return native;
                    // Any other element, labels included, becomes an empty ImageView instead of
                    // its renderer's view.
                    default:
                        return new global::Android.Widget.ImageView(context);
                }
            }
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class EntryRenderer : global::Android.Widget.FrameLayout
    {
        public EntryRenderer(global::Android.Content.Context context) : base(context) { }

        public Entry Element { get; private set; }

        /// <summary>Shows the entry, and its text as the app changes it.</summary>
        public void SetElement(Entry element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<Entry>(old, element));
            element.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == Entry.TextProperty.PropertyName)
                    UiThread.Run(() => { if (Control.Text != Element.Text) Control.Text = Element.Text; });
            };
        }

        protected global::Android.Widget.EditText Control { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            if (e.NewElement == null)
                return;
            if (Control == null)
            {
                Control = new global::Android.Widget.EditText(Context);
                Control.TextChanged += (sender, args) => Element.Text = Control.Text;
                AddView(Control);
            }
            Control.Text = e.NewElement.Text;
            Control.Hint = e.NewElement.Placeholder;
        }
    }
}
