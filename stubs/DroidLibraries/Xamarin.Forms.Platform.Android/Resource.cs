// Stand-in for the Resource class of the Xamarin.Forms Platform.Android library: the resource ids that the
// app's Resource.UpdateIdValues assigns, as plain static fields.
namespace Xamarin.Forms.Platform.Android
{
    public class Resource
    {
        public class Attribute
        {
            public static int actionBarSize;
        }
    }
}
