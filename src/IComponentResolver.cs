/*
 * Lookup contract that returns false, instead of throwing, when a type has no registration.
 */
using System;

namespace Legend.IoCo
{
    public interface IComponentResolver
    {
        bool TryResolve(Type typeToResolve, out object result);
    }
}
