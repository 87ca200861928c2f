// Stand-in for Mono.Android's JNIEnv (with Android/Runtime.cs): how a binding's Java objects are made
// and which managed member a Java method signature reaches. A Java object is made in two steps as over
// JNI: StartCreateInstance allocates it, the binding binds its peer to the handle, and
// FinishCreateInstance runs the constructor of that signature. A mono/ class is the Java half of a C#
// class (a callable wrapper): only a handle, and a Java call on it reaches the C# peer's method.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
    public static unsafe partial class JNIEnv
    {
        static JNIEnv()
        {
            JavaClasses["com/pribevo/slidingmenu/lib/SlidingMenu"] = typeof(StandIn.SlidingMenuJava.SlidingMenu);
        }

        static IntPtr Create(string className, string signature, JValue* args)
        {
            if (className != null && className.StartsWith("mono/") && !JavaClasses.ContainsKey(className))
                return NewHandle();
            return Register(RuntimeHelpers.GetUninitializedObject(ImplementationOf(className)));
        }

        static void Construct(IntPtr handle, string signature, JValue* args)
        {
            object target;
            lock (gate)
                if (!javaObjects.TryGetValue(handle, out target))
                    return;
            var ctor = target.GetType().GetConstructors().First(c => Fits(c.GetParameters(), signature));
            ctor.Invoke(target, Arguments(ctor.GetParameters(), args));
        }

        /// <summary>Whether the parameters take the arguments of a JNI signature such as (Landroid/view/View;I)V, one by one.</summary>
        static bool Fits(ParameterInfo[] parameters, string signature)
        {
            int count = 0;
            for (int i = 1; signature[i] != ')'; i++, count++)
            {
                char kind = signature[i];
                while (signature[i] == '[') i++;
                if (signature[i] == 'L') i = signature.IndexOf(';', i);
                if (count >= parameters.Length)
                    return false;
                var type = parameters[count].ParameterType;
                if (kind == 'L' || kind == '[' ? type.IsPrimitive : type != Primitive(kind))
                    return false;
            }
            return count == parameters.Length;
        }

        static Type Primitive(char kind)
        {
            switch (kind)
            {
                case 'Z': return typeof(bool);
                case 'I': return typeof(int);
                case 'J': return typeof(long);
                case 'F': return typeof(float);
                case 'D': return typeof(double);
                default: return null;
            }
        }
    }
}
