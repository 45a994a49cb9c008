// Stands in for MvvmCross IoC: a small container that resolves registered singletons, types and constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.IoC
{
    /// <summary>
    /// Unlike MvvmCross, whose Resolve throws for a type that has no registration, Resolve below
    /// builds any unregistered concrete type by constructor injection, so a missing registration
    /// surfaces only for interfaces and abstract types.
    /// </summary>
    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool CanResolve<T>() where T : class;
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType(Type tFrom, Type tTo);
        void LazyConstructAndRegisterSingleton<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
        T ConstructAndTrackDisposable<T>() where T : class, IDisposable;
    }

    public class MvxIoCProvider : IMvxIoCProvider
    {
        private static MvxIoCProvider _instance;
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly List<IDisposable> _tracked = new List<IDisposable>();

        public static IMvxIoCProvider Instance => _instance ?? (_instance = new MvxIoCProvider());

        public static void ClearAllSingletons() => _instance = null;

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_resolvers)
                _resolvers.TryGetValue(type, out resolver);
            if (resolver != null)
                return resolver();
            if (type.IsGenericType)
            {
                lock (_resolvers)
                    _resolvers.TryGetValue(type.GetGenericTypeDefinition(), out resolver);
                if (resolver != null)
                    return IoCConstruct(((Type)resolver()).MakeGenericType(type.GetGenericArguments()));
            }
            if (!type.IsInterface && !type.IsAbstract)
                return IoCConstruct(type);
            throw new InvalidOperationException("No IoC registration for " + type.FullName);
        }

        public bool CanResolve<T>() where T : class
        {
            lock (_resolvers)
                return _resolvers.ContainsKey(typeof(T));
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            lock (_resolvers)
                _resolvers[typeof(TInterface)] = () => theObject;
        }

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            var lazy = new Lazy<TInterface>(theConstructor);
            lock (_resolvers)
                _resolvers[typeof(TInterface)] = () => lazy.Value;
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            lock (_resolvers)
                _resolvers[typeof(TFrom)] = () => IoCConstruct(typeof(TTo));
        }

        /// <summary>Registers a type, or an open generic type whose closed forms are built on demand.</summary>
        public void RegisterType(Type tFrom, Type tTo)
        {
            lock (_resolvers)
                _resolvers[tFrom] = tFrom.IsGenericTypeDefinition ? (() => tTo) : () => IoCConstruct(tTo);
        }

        public void LazyConstructAndRegisterSingleton<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
            => RegisterSingleton<TFrom>(() => (TFrom)IoCConstruct(typeof(TTo)));

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        public object IoCConstruct(Type type)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var args = ctor.GetParameters().Select(p => p.HasDefaultValue && !CanResolveType(p.ParameterType) ? p.DefaultValue : Resolve(p.ParameterType)).ToArray();
            return ctor.Invoke(args);
        }

        private bool CanResolveType(Type type)
        {
            lock (_resolvers)
                return _resolvers.ContainsKey(type);
        }

        public T ConstructAndTrackDisposable<T>() where T : class, IDisposable
        {
            var obj = IoCConstruct<T>();
            lock (_tracked)
                _tracked.Add(obj);
            return obj;
        }
    }
}

namespace MvvmCross
{
    using MvvmCross.IoC;

    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider => MvxIoCProvider.Instance;
    }
}
