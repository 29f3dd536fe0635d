/*
 * Dictionary-backed container that maps each registered type to its creator delegate. Register
 * checks both arguments and then adds one entry per type. TryResolve looks up the type and invokes
 * the creator with this container, so creators can resolve their own dependencies. Every resolve
 * calls the creator again, so each call returns a fresh instance unless the creator caches one.
 */
using System;
using System.Collections.Generic;

namespace Legend.IoCo
{
    public class IoCoDefaultContainer : IContainer
    {
        Dictionary<Type, Func<IComponentResolver, object>> registrations;

        public IoCoDefaultContainer()
        {
            registrations = new Dictionary<Type, Func<IComponentResolver, object>>();
        }

        public void Register(IEnumerable<Type> supportedTypes, Func<IComponentResolver, object> creator)
        {
            AssertTypesCollectionIsNotNull(supportedTypes);
            AssertThatCreatorIsNotNull(creator);

            foreach (Type type in supportedTypes)
            {
                // Dictionary.Add throws on a type that is already registered, and the types added
                // earlier in this call stay in place.
                registrations.Add(type, creator);
            }
        }

        public bool TryResolve(Type typeToResolve, out object result)
        {
            Func<IComponentResolver, object> creator = null;
            if (!registrations.TryGetValue(typeToResolve, out creator))
            {
                result = null;
                return false;
            }

            result = creator(this);
            return true;
        }

        private static void AssertThatCreatorIsNotNull(Func<IComponentResolver, object> creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }
        }

        private static void AssertTypesCollectionIsNotNull(IEnumerable<Type> supportedTypes)
        {
            if (supportedTypes == null)
            {
                throw new ArgumentNullException("supportedTypes");
            }
        }
    }
}
