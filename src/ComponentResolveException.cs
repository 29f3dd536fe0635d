/*
 * Exception that the Resolve extension methods throw when a container has no registration for the
 * requested type.
 */
using System;
using System.Runtime.Serialization;

namespace Legend.IoCo
{
    [Serializable]
    public class ComponentResolveException : Exception
    {
        public ComponentResolveException()
        {
        }

        public ComponentResolveException(string message) : base(message)
        {
        }

        public ComponentResolveException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor that the runtime's serialization uses, enabled by the
        /// Serializable attribute.
        /// </summary>
        protected ComponentResolveException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
