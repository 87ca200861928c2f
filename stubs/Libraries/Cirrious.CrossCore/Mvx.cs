// Stand-in for MvvmCross 3's Cirrious.CrossCore.Mvx: the IoC container the app resolves its services from
// (singletons, lazy singletons, types constructed on each resolve, constructor injection).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cirrious.CrossCore
{
    public static class Mvx
    {
        static readonly object gate = new object();
        static readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
        {
            Register(typeof(TInterface), () => instance);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Register(typeof(TInterface), Once(() => constructor()));
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            Register(typeof(TInterface), Once(() => IocConstruct(typeof(TType))));
        }

        public static void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Register(typeof(TInterface), () => constructor());
        }

        public static T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public static bool CanResolve<T>() where T : class
        {
            lock (gate)
                return factories.ContainsKey(typeof(T));
        }

        public static bool TryResolve<T>(out T resolved) where T : class
        {
            resolved = CanResolve<T>() ? Resolve<T>() : null;
            return resolved != null;
        }

        public static T IocConstruct<T>() where T : class
        {
            return (T)IocConstruct(typeof(T));
        }

        /// <summary>Forgets every registration (a new app start or test).</summary>
        public static void ClearAll()
        {
            lock (gate)
                factories.Clear();
        }

        static object Resolve(Type type)
        {
            Func<object> factory;
            lock (gate)
                factories.TryGetValue(type, out factory);
            if (factory == null)
                throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            return factory();
        }

        /// <summary>Builds a type through its public constructor with the most parameters it can resolve.</summary>
        static object IocConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                bool resolvable;
                lock (gate)
                    resolvable = parameters.All(p => factories.ContainsKey(p.ParameterType));
                if (resolvable)
                    return constructor.Invoke(parameters.Select(p => Resolve(p.ParameterType)).ToArray());
            }
            throw new InvalidOperationException("Failed to construct " + type.FullName + ": no constructor whose parameters are all registered");
        }

        static void Register(Type type, Func<object> factory)
        {
            lock (gate)
                factories[type] = factory;
        }

        static Func<object> Once(Func<object> constructor)
        {
            var lazy = new Lazy<object>(constructor, true);
            return () => lazy.Value;
        }
    }
}
