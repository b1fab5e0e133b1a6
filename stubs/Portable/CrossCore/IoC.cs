// Stands in for Cirrious.CrossCore.IoC: the type-registration helpers MvxApplication.Initialize uses, and MvxPropertyInjector.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cirrious.CrossCore.IoC
{
    public class MvxTypeRegistration
    {
        public Type ImplementationType { get; set; }
        public Type[] ServiceTypes { get; set; }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string suffix)
            => types.Where(t => t.Name.EndsWith(suffix, StringComparison.Ordinal));

        public static IEnumerable<MvxTypeRegistration> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new MvxTypeRegistration { ImplementationType = t, ServiceTypes = t.GetInterfaces() });

        public static void RegisterAsLazySingleton(this IEnumerable<MvxTypeRegistration> registrations)
        {
            foreach (var registration in registrations)
            {
                var type = registration.ImplementationType;
                var lazy = new Lazy<object>(() => Mvx.Construct(type));
                foreach (var service in registration.ServiceTypes)
                    Mvx.Register(service, () => lazy.Value);
            }
        }
    }

    /// <summary>
    /// Empty here, so no properties are filled, unlike the MvvmCross class, which sets the
    /// resolvable interface properties of a new object.
    /// </summary>
    public class MvxPropertyInjector
    {
    }
}
