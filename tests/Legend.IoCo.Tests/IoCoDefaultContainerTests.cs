/*
 * Checks the container through xUnit facts, using the small nested types as fixtures. Creators run
 * on every resolve and may resolve their own dependencies, and extra supported types share one
 * creator. Singleton caches per wrapper and retries after a throwing creator. Batch registrations
 * take effect, unregistered types fail with a named exception or a false TryResolve, and bad or
 * duplicate registrations are rejected.
 */
using System;
using Xunit;

namespace Legend.IoCo.Tests
{
    public class IoCoDefaultContainerTests
    {
        class Engine
        {
        }

        class Car
        {
            public Car(Engine engine)
            {
                Engine = engine;
            }

            public Engine Engine { get; }
        }

        interface IVehicle
        {
        }

        class Truck : IVehicle
        {
        }

        /// <summary>
        /// Registers two fixtures in one batch, one of them under the IVehicle interface rather
        /// than its concrete type.
        /// </summary>
        class Garage : BatchRegistration
        {
            public override void RegisterDependencies(IContainer container)
            {
                container.RegisterAs<Engine>(c => new Engine());
                container.RegisterAs<IVehicle>(c => new Truck());
            }
        }

        [Fact]
        public void CreatorResolvesItsDependencyAndRunsOnEachResolve()
        {
            IoCoDefaultContainer container = new IoCoDefaultContainer();
            container.RegisterAs<Engine>(c => new Engine());
            container.RegisterAs<Car>(c => new Car(c.Resolve<Engine>()));

            Car first = container.Resolve<Car>();
            Car second = container.Resolve<Car>();

            Assert.NotNull(first.Engine);
            // Without a Singleton wrapper the creators run on every resolve, so both the cars and
            // the engines they pulled through the resolver are distinct.
            Assert.NotSame(first, second);
            Assert.NotSame(first.Engine, second.Engine);
            // The non-generic overload reaches the same registration as Resolve<Car>.
            Assert.IsType<Car>(container.Resolve(typeof(Car)));
        }

        [Fact]
        public void AdditionallySupportedTypesResolveToTheCreatorsObject()
        {
            IoCoDefaultContainer container = new IoCoDefaultContainer();
            // The array adds IVehicle and object, and the asserts below show that Truck itself
            // also resolves, so the generic argument counts as a supported type.
            container.RegisterAs<Truck>(new[] { typeof(IVehicle), typeof(object) }, c => new Truck());

            Assert.IsType<Truck>(container.Resolve<Truck>());
            Assert.IsType<Truck>(container.Resolve<IVehicle>());
            Assert.IsType<Truck>(container.Resolve<object>());
        }

        [Fact]
        public void SingletonRunsItsCreatorOnceAndEachCallMakesItsOwnInstance()
        {
            int calls = 0;
            Func<IComponentResolver, Engine> creator = c =>
            {
                calls++;
                return new Engine();
            };
            IoCoDefaultContainer first = new IoCoDefaultContainer();
            IoCoDefaultContainer second = new IoCoDefaultContainer();
            // Each Singleton call wraps the shared creator separately, so the two containers cache
            // independently: calls is 1 after both resolves on the first container and 2 after the
            // first resolve on the second.
            first.RegisterAs<Engine>(creator.Singleton());
            second.RegisterAs<Engine>(creator.Singleton());

            Engine shared = first.Resolve<Engine>();
            Assert.Same(shared, first.Resolve<Engine>());
            Assert.Equal(1, calls);
            Assert.NotSame(shared, second.Resolve<Engine>());
            Assert.Equal(2, calls);
        }

        [Fact]
        public void SingletonTriesAgainAfterItsCreatorThrows()
        {
            int calls = 0;
            Func<IComponentResolver, Engine> creator = c =>
            {
                calls++;
                if (calls == 1)
                {
                    throw new InvalidOperationException("first call fails");
                }
                return new Engine();
            };
            IoCoDefaultContainer container = new IoCoDefaultContainer();
            container.RegisterAs<Engine>(creator.Singleton());

            // The failed first attempt leaves nothing cached, so the next resolve runs the creator
            // again (calls becomes 2) and that result is then reused.
            Assert.Throws<InvalidOperationException>(() => container.Resolve<Engine>());
            Assert.Same(container.Resolve<Engine>(), container.Resolve<Engine>());
            Assert.Equal(2, calls);
        }

        [Fact]
        public void BatchRegistrationMakesItsTypesResolvable()
        {
            IoCoDefaultContainer container = new IoCoDefaultContainer();
            new Garage().RegisterDependencies(container);

            Assert.IsType<Engine>(container.Resolve<Engine>());
            Assert.IsType<Truck>(container.Resolve<IVehicle>());
        }

        [Fact]
        public void UnregisteredTypeThrowsNamingItAndTryResolveReturnsFalse()
        {
            IoCoDefaultContainer container = new IoCoDefaultContainer();

            ComponentResolveException error = Assert.Throws<ComponentResolveException>(() => container.Resolve<Engine>());
            // The message names the type by its full name.
            Assert.Contains(typeof(Engine).FullName, error.Message);

            object result;
            // TryResolve reports the miss by returning false and setting the out value to null
            // instead of throwing.
            Assert.False(container.TryResolve(typeof(Engine), out result));
            Assert.Null(result);
        }

        [Fact]
        public void RegisterRejectsNullTypesAndNullCreator()
        {
            IoCoDefaultContainer container = new IoCoDefaultContainer();

            // The parameter names are checked too.
            Assert.Throws<ArgumentNullException>("supportedTypes", () => container.Register(null, c => new Engine()));
            Assert.Throws<ArgumentNullException>("creator", () => container.Register(new[] { typeof(Engine) }, null));
        }

        [Fact]
        public void RegisteringATypeTwiceThrowsAndKeepsTheFirstRegistration()
        {
            IoCoDefaultContainer container = new IoCoDefaultContainer();
            container.RegisterAs<object>(c => new Truck());

            // A duplicate type throws, and the first creator still serves resolves afterwards.
            Assert.Throws<ArgumentException>(() => container.RegisterAs<object>(c => new Engine()));
            Assert.IsType<Truck>(container.Resolve<object>());
        }
    }
}
