// Stands in for Cirrious.CrossCore's Mvx static IoC container (MvvmCross 3).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cirrious.CrossCore
{
    public static class Mvx
    {
        static readonly object _lock = new object();
        static Dictionary<Type, Func<object>> _registry = new Dictionary<Type, Func<object>>();
        static Dictionary<Type, List<Action>> _callbacks = new Dictionary<Type, List<Action>>();

        public static void ResetIoC()
        {
            lock (_lock)
            {
                _registry = new Dictionary<Type, Func<object>>();
                _callbacks = new Dictionary<Type, List<Action>>();
            }
        }

        public static T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public static bool TryResolve<T>(out T resolved) where T : class
        {
            Func<object> factory;
            lock (_lock) _registry.TryGetValue(typeof(T), out factory);
            resolved = factory == null ? null : (T)factory();
            return factory != null;
        }

        public static bool CanResolve<T>() where T : class
        {
            lock (_lock) return _registry.ContainsKey(typeof(T));
        }

        public static void RegisterSingleton<T>(T instance) where T : class => Register(typeof(T), () => instance);

        public static void RegisterSingleton<T>(Func<T> constructor) where T : class
        {
            var lazy = new Lazy<T>(constructor);
            Register(typeof(T), () => lazy.Value);
        }

        public static void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
            => Register(typeof(TFrom), () => Construct(typeof(TTo)));

        public static void CallbackWhenRegistered<T>(Action action)
        {
            lock (_lock)
            {
                if (!_registry.ContainsKey(typeof(T)))
                {
                    if (!_callbacks.TryGetValue(typeof(T), out var list))
                        _callbacks[typeof(T)] = list = new List<Action>();
                    list.Add(action);
                    return;
                }
            }
            action();
        }

        internal static void Register(Type type, Func<object> factory)
        {
            List<Action> pending;
            lock (_lock)
            {
                _registry[type] = factory;
                if (_callbacks.TryGetValue(type, out pending))
                    _callbacks.Remove(type);
            }
            if (pending != null)
                foreach (var action in pending)
                    action();
        }

        internal static object Resolve(Type type)
        {
            Func<object> factory;
            lock (_lock) _registry.TryGetValue(type, out factory);
            // An unregistered type throws InvalidOperationException here, where MvvmCross throws
            // its own MvxIoCResolveException, so code that catches that type will not catch this
            // one.
            if (factory == null)
                throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            return factory();
        }

        // Builds a type through its widest public constructor, resolving each argument from the container.
        internal static object Construct(Type type)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var args = ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return ctor.Invoke(args);
        }
    }
}
