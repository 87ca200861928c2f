/*
 * Wraps any .NET value, optionally with a second tag value, in a Java.Lang.Object so it can be
 * passed where a Java object is expected.
 */
namespace MelreNex.Droid.NZ.ViewControllers
{

    public class JavaObjectWrapper<T> : Java.Lang.Object
    {
        public T Data { get; set; }

        public JavaObjectWrapper(T data)
        {
            Data = data;
        }
    }

    public class TaggableJavaObjectWrapper<K, V> : JavaObjectWrapper<K>
    {
        public V Tag { get; set; }

        public TaggableJavaObjectWrapper(K data, V tag) : base(data)
        {
            Tag = tag;
        }
    }
}
