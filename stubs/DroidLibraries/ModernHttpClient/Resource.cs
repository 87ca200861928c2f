// Stand-in for the Resource class of the ModernHttpClient library: the resource ids that the
// app's Resource.UpdateIdValues assigns, as plain static fields.
namespace ModernHttpClient
{
    public class Resource
    {
        public class String
        {
            public static int library_name;
        }
    }
}
