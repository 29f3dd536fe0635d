/*
 * Registers a shared logger and a greeter whose creator resolves that logger. It then resolves the
 * greeter to write a greeting, prints whether two logger resolves give one object, and prints the
 * error for a type never registered.
 */
using System;

namespace Legend.IoCo.Example
{
    class Logger
    {
        public void Write(string line)
        {
            Console.WriteLine("log: " + line);
        }
    }

    class Greeter
    {
        private Logger logger;

        public Greeter(Logger logger)
        {
            this.logger = logger;
        }

        public void Greet(string name)
        {
            logger.Write("Hello, " + name);
        }
    }

    class GreetingRegistration : BatchRegistration
    {
        public override void RegisterDependencies(IContainer container)
        {
            // The lambda runs on each resolve and pulls Logger from the resolver it is handed.
            container.RegisterAs<Greeter>(c => new Greeter(c.Resolve<Logger>()));
        }
    }

    static class Program
    {
        static void Main()
        {
            IoCoDefaultContainer container = new IoCoDefaultContainer();
            Func<IComponentResolver, Logger> logger = c => new Logger();
            // The Singleton wrapper makes repeated Logger resolves return one instance, which the
            // comparison below prints.
            container.RegisterAs<Logger>(logger.Singleton());
            new GreetingRegistration().RegisterDependencies(container);

            container.Resolve<Greeter>().Greet("world");
            Console.WriteLine("one logger shared: " + (container.Resolve<Logger>() == container.Resolve<Logger>()));

            try
            {
                // Uri has no registration here, so this throws.
                container.Resolve<Uri>();
            }
            catch (ComponentResolveException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
