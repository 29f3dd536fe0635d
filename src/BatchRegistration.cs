/*
 * Base class for grouping several registrations against one IContainer in a single call.
 */
namespace Legend.IoCo
{
    public abstract class BatchRegistration
    {
        public abstract void RegisterDependencies(IContainer container);
    }
}
