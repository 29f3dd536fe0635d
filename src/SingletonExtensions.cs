/*
 * Wraps a creator so that it runs once and its result is returned on every later call.
 * SingletonResolver holds a state object. UnresolvedState calls the creator and replaces the
 * parent's state with a ResolvedState holding the instance. Later calls return that instance and
 * ignore the resolver passed in.
 */
using System;

namespace Legend.IoCo
{
    public static class SingletonExtensions
    {
        public static Func<IComponentResolver, T> Singleton<T>(this Func<IComponentResolver, T> creator)
        {
            // The method group binds GetInstance to this one resolver, so every key registered
            // with the returned delegate shares the cached instance.
            return new SingletonResolver<T>(creator).GetInstance;
        }

        class SingletonResolver<T>
        {
            private IState state;

            public SingletonResolver(Func<IComponentResolver, T> creator)
            {   
                state = new UnresolvedState(creator, this);
            }

            public T GetInstance(IComponentResolver resolver)
            {
                return state.GetInstance(resolver);
            }

            interface IState
            {
                T GetInstance(IComponentResolver resolver);
            }

            class UnresolvedState : IState
            {
                private Func<IComponentResolver, T> creator;
                private SingletonResolver<T> parent;

                public UnresolvedState(Func<IComponentResolver, T> creator, SingletonResolver<T> parent)
                {
                    this.creator = creator;
                    this.parent = parent;
                }

                public T GetInstance(IComponentResolver resolver)
                {
                    T instance = creator(resolver);
                    // This runs only after the creator returns, so if the creator throws, the
                    // state stays unresolved and the next call retries.
                    parent.state = new ResolvedState(instance);
                    return instance;
                }
            }

            class ResolvedState : IState
            {
                private T instance;

                public ResolvedState(T instance)
                {
                    this.instance = instance;
                }

                public T GetInstance(IComponentResolver resolver)
                {
                    return instance;
                }
            }
        }
    }
}
