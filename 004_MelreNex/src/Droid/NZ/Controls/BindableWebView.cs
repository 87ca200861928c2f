/*
 * Web view whose page is driven by property assignment: setting Url loads it at once, and setting
 * AssestsUrl builds an asset path from it and routes that through Url.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;

namespace MelreNex.Droid.NZ.Controls
{
    public class BindableWebView : WebView
    {
        string _url;
        public string Url 
        {
            get { return _url; }
            set 
            {
                _url = value;
                // Each assignment reloads, even when the value has not changed.
                LoadUrl(Url);
            }
        }

        string _assestsUrl;
        public string AssestsUrl
        {
            get { return _assestsUrl; }
            set
            {
                _assestsUrl = value;
                // Prepend the asssets root path
                Url = "file:///android_asset/" + AssestsUrl;
            }
        }

        // Constructors

        public BindableWebView(Context context) : base(context)
        {
            
        }

        public BindableWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            
        }

        public BindableWebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            
        }

        

    }
}
