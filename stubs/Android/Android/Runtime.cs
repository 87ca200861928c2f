// Stand-in for Mono.Android's Android.Runtime: the binding attributes, and a JNIEnv that keeps its
// "Java" objects in a table. A Java class that a binding drives is a managed class registered in
// JNIEnv.JavaClasses; method calls reach its public methods by Java name through reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>One JNI argument: a primitive, or the handle of an object.</summary>
    public struct JValue
    {
        /// <summary>
        /// These fields are separate, not the overlapping union of the library's JValue. A value
        /// set as one type is read as a copy or a truncation through another, and Arguments picks
        /// the field by parameter type.
        /// </summary>
        public readonly long J;
        public readonly double D;
        public readonly IntPtr L;

        public JValue(bool value) : this() { J = value ? 1 : 0; D = J; }
        public JValue(int value) : this() { J = value; D = value; }
        public JValue(float value) : this() { D = value; J = (long)value; }
        public JValue(IJavaObject value) : this() { L = JNIEnv.ToLocalJniHandle(value); }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged, whereas the library wraps it so managed exceptions are
        /// marshaled to Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) { return dlg; }
    }

    /// <summary>Refreshes the ids of the app's Resource class once (its static UpdateIdValues).</summary>
    public static class ResourceIdManager
    {
        static bool done;

        public static void UpdateIdValues()
        {
            if (done)
                return;
            done = true;
            var resource = StandIn.Host.AppResources.ResourceClass;
            var update = resource?.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static);
            try
            {
                update?.Invoke(null, null);
            }
            catch (TargetInvocationException) { }
        }
    }

    public static unsafe partial class JNIEnv
    {
        /// <summary>Managed classes that play Java classes, by Java name (a/b/C).</summary>
        public static readonly Dictionary<string, Type> JavaClasses = new Dictionary<string, Type>();

        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> peers = new Dictionary<IntPtr, object>();
        static readonly Dictionary<IntPtr, object> javaObjects = new Dictionary<IntPtr, object>();
        static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<IntPtr, string> classes = new Dictionary<IntPtr, string>();
        static readonly Dictionary<IntPtr, (string Name, string Signature)> members = new Dictionary<IntPtr, (string, string)>();
        static long next = 0x1000;

        static IntPtr NewHandle() { return new IntPtr(System.Threading.Interlocked.Increment(ref next)); }

        internal static void Bind(IntPtr handle, object peer)
        {
            lock (gate)
                peers[handle] = peer;
        }

        /// <summary>The managed peer of a handle, else the Java-side object itself.</summary>
        public static object Lookup(IntPtr handle)
        {
            lock (gate)
            {
                object value;
                if (peers.TryGetValue(handle, out value) || javaObjects.TryGetValue(handle, out value))
                    return value;
                return null;
            }
        }

        /// <summary>The Java-side object of a handle (the registered class's instance).</summary>
        public static object JavaObject(IntPtr handle)
        {
            lock (gate)
            {
                object value;
                return javaObjects.TryGetValue(handle, out value) ? value : Lookup(handle);
            }
        }

        /// <summary>The managed peer bound to the same handle as a Java-side object.</summary>
        public static object PeerOf(object javaObject)
        {
            lock (gate)
            {
                IntPtr handle;
                return handles.TryGetValue(javaObject, out handle) ? Lookup(handle) : null;
            }
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            if (value == null)
                return IntPtr.Zero;
            if (value.Handle != IntPtr.Zero)
                return value.Handle;
            lock (gate)
            {
                IntPtr handle;
                if (!handles.TryGetValue(value, out handle))
                {
                    handle = NewHandle();
                    handles[value] = handle;
                    javaObjects[handle] = value;
                }
                return handle;
            }
        }

        static IntPtr Register(object javaObject)
        {
            if (javaObject == null)
                return IntPtr.Zero;
            var java = javaObject as IJavaObject;
            if (java != null)
                return ToLocalJniHandle(java);
            lock (gate)
            {
                IntPtr handle;
                if (!handles.TryGetValue(javaObject, out handle))
                {
                    handle = NewHandle();
                    handles[javaObject] = handle;
                    javaObjects[handle] = javaObject;
                }
                return handle;
            }
        }

        public static IntPtr FindClass(string className)
        {
            lock (gate)
            {
                foreach (var pair in classes)
                    if (pair.Value == className)
                        return pair.Key;
                var handle = NewHandle();
                classes[handle] = className;
                return handle;
            }
        }

        public static IntPtr FindClass(string className, ref IntPtr cachedHandle)
        {
            if (cachedHandle == IntPtr.Zero)
                cachedHandle = FindClass(className);
            return cachedHandle;
        }

        static IntPtr Member(string name, string signature)
        {
            lock (gate)
            {
                var handle = NewHandle();
                members[handle] = (name, signature);
                return handle;
            }
        }

        /// <summary>
        /// Each call makes a new id without checking the class or the member. JNI returns the same
        /// id for a given method and fails when none exists; here a missing method throws only
        /// later, in Call.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr klass, string name, string signature) { return Member(name, signature); }

        public static IntPtr GetStaticFieldID(IntPtr klass, string name, string signature) { return Member(name, signature); }

        public static IntPtr GetStaticObjectField(IntPtr klass, IntPtr fieldId)
        {
            var type = ImplementationOf(ClassName(klass));
            var name = members[fieldId].Name;
            var field = type?.GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            var property = type?.GetProperty(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return Register(field != null ? field.GetValue(null) : property?.GetValue(null));
        }

        static string ClassName(IntPtr klass)
        {
            lock (gate)
            {
                string name;
                return classes.TryGetValue(klass, out name) ? name : null;
            }
        }

        static Type ImplementationOf(string className)
        {
            Type type;
            if (className == null || !JavaClasses.TryGetValue(className, out type))
                throw new InvalidOperationException("No stand-in for the Java class " + className + " (JNIEnv.JavaClasses).");
            return type;
        }

        static string JavaNameOf(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                var register = type.GetCustomAttribute<RegisterAttribute>(false);
                if (register != null && JavaClasses.ContainsKey(register.Name))
                    return register.Name;
            }
            return null;
        }

        static object[] Arguments(ParameterInfo[] parameters, JValue* args)
        {
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var type = parameters[i].ParameterType;
                if (type == typeof(bool)) values[i] = args[i].J != 0;
                else if (type == typeof(int)) values[i] = (int)args[i].J;
                else if (type == typeof(long)) values[i] = args[i].J;
                else if (type == typeof(float)) values[i] = (float)args[i].D;
                else if (type == typeof(double)) values[i] = args[i].D;
                else values[i] = JavaObject(args[i].L);
            }
            return values;
        }

        public static IntPtr StartCreateInstance(IntPtr klass, IntPtr constructorId, JValue* args)
        {
            return Create(ClassName(klass), members[constructorId].Signature, args);
        }

        public static IntPtr StartCreateInstance(Type type, string signature, JValue* args)
        {
            return Create(JavaNameOf(type), signature, args);
        }

        public static IntPtr StartCreateInstance(string className, string signature, params JValue[] args)
        {
            fixed (JValue* p = args)
                return Create(className, signature, p);
        }

        public static void FinishCreateInstance(IntPtr handle, string signature, params JValue[] args) { fixed (JValue* p = args) Construct(handle, signature, p); }
        public static void FinishCreateInstance(IntPtr handle, string signature, JValue* args) { Construct(handle, signature, args); }
        public static void FinishCreateInstance(IntPtr handle, IntPtr klass, IntPtr constructorId, JValue* args) { Construct(handle, members[constructorId].Signature, args); }

        static object Call(IntPtr handle, IntPtr methodId, JValue* args)
        {
            var target = JavaObject(handle);
            var (name, signature) = members[methodId];
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && Fits(m.GetParameters(), signature));
            if (method == null)
                throw new MissingMethodException(target.GetType().FullName, name + signature);
            return method.Invoke(target, Arguments(method.GetParameters(), args));
        }

        public static void CallVoidMethod(IntPtr handle, IntPtr methodId) { Call(handle, methodId, null); }
        public static void CallVoidMethod(IntPtr handle, IntPtr methodId, JValue* args) { Call(handle, methodId, args); }
        public static int CallIntMethod(IntPtr handle, IntPtr methodId) { return Convert.ToInt32(Call(handle, methodId, null)); }
        public static bool CallBooleanMethod(IntPtr handle, IntPtr methodId) { return (bool)Call(handle, methodId, null); }
        public static float CallFloatMethod(IntPtr handle, IntPtr methodId) { return Convert.ToSingle(Call(handle, methodId, null)); }
        public static IntPtr CallObjectMethod(IntPtr handle, IntPtr methodId) { return Register(Call(handle, methodId, null)); }

        /// <summary>
        /// The class is ignored, so the call dispatches to the target's runtime type like a virtual
        /// call, unlike JNI's nonvirtual calls.
        /// </summary>
        public static void CallNonvirtualVoidMethod(IntPtr handle, IntPtr klass, IntPtr methodId) { Call(handle, methodId, null); }
        public static void CallNonvirtualVoidMethod(IntPtr handle, IntPtr klass, IntPtr methodId, JValue* args) { Call(handle, methodId, args); }
        public static int CallNonvirtualIntMethod(IntPtr handle, IntPtr klass, IntPtr methodId) { return CallIntMethod(handle, methodId); }
        public static bool CallNonvirtualBooleanMethod(IntPtr handle, IntPtr klass, IntPtr methodId) { return CallBooleanMethod(handle, methodId); }
        public static float CallNonvirtualFloatMethod(IntPtr handle, IntPtr klass, IntPtr methodId) { return CallFloatMethod(handle, methodId); }
        public static IntPtr CallNonvirtualObjectMethod(IntPtr handle, IntPtr klass, IntPtr methodId) { return CallObjectMethod(handle, methodId); }

        public static IntPtr GetObjectClass(IntPtr handle)
        {
            var target = JavaObject(handle);
            var name = JavaClasses.FirstOrDefault(p => p.Value == target?.GetType()).Key;
            return FindClass(name ?? target?.GetType().FullName);
        }

        public static bool IsInstanceOf(IntPtr handle, IntPtr klass)
        {
            Type type;
            var target = JavaObject(handle);
            // A null object gives false here, whereas JNI's IsInstanceOf treats null as an
            // instance of any class.
            return target != null && JavaClasses.TryGetValue(ClassName(klass) ?? "", out type) && type.IsInstanceOfType(target);
        }

        public static string GetClassNameFromInstance(IntPtr handle) { return ClassName(GetObjectClass(handle)); }

        /// <summary>
        /// Returns the same handle, and the delete calls do nothing, so table entries are never
        /// freed.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) { return handle; }
        public static void DeleteGlobalRef(IntPtr handle) { }
        public static void DeleteLocalRef(IntPtr handle) { }
    }
}
