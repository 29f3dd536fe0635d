/*
 * Container contract that adds registering one creator under several types to resolution.
 */
using System;
using System.Collections.Generic;

namespace Legend.IoCo
{
    public interface IContainer : IComponentResolver
    {
        void Register(IEnumerable<Type> supportedTypes, Func<IComponentResolver, object> creator);
    }
}
