// Stand-in for the Resource class of the MvvmCross FullFragging (Cirrious.MvvmCross.Droid.FullFragging) library: the resource ids that the
// app's Resource.UpdateIdValues assigns, as plain static fields.
namespace Cirrious.MvvmCross.Droid.FullFragging
{
    public class Resource
    {
        public class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
