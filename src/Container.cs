/*
 * Extension methods that add typed registration and throwing resolution on top of IContainer and
 * IComponentResolver. Registration wraps a typed creator into the object-returning delegate that
 * the container stores, and resolution turns a false result from TryResolve into a
 * ComponentResolveException.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Legend.IoCo
{
    public static class Container
    {
        public static void RegisterAs<T>(this IContainer container, Func<IComponentResolver, T> creator)
        {
            Type[] supportedTypes = new[]{ typeof(T)};
            // The lambda adapts the typed creator to Func<IComponentResolver, object>, boxing
            // value types where delegate covariance would not apply.
            container.Register(supportedTypes, c => creator(c));
        }

        public static T Resolve<T>(this IComponentResolver componentResolver)
        {
            return (T)Resolve(componentResolver, typeof(T));
        }

        public static object Resolve(this IComponentResolver componentResolver, Type componentType)
        {
            object result = null;
            if (!componentResolver.TryResolve(componentType, out result))
            {
                throw new ComponentResolveException("Unable to resolve component " + componentType.FullName);
            }
            return result;
        }

        public static void RegisterAs<T>(this IContainer container, IEnumerable<Type> additionallySupportedTypes, Func<IComponentResolver, T> creator)
        {
            Type[] supportedTypes = new[] { typeof(T) };
            // T is registered first, then the extra types, and all of them share one creator, so
            // wrapping that creator with Singleton makes every key yield one instance.
            container.Register(supportedTypes.Concat(additionallySupportedTypes), c => creator(c));
        }
    }
}
